/*
 * Handles a fix that was not honoured: after a won match while the EventMatchCheat key exists, the
 * player must either pay 200000 or take -100 energy and an injury of 10. Both choices remove the
 * two gamble keys, so either one ends the agreement.
 */
using System;
using FootballManagement;

namespace LifeEvents
{
	public class EventMatchCheatLost : SoccerLifeEvent 
	{
		const string eventId = "EventMatchCheatLost";

		const LifeEventStyle eventStyle = LifeEventStyle.Default;
		const SoccerEventType eventType = SoccerEventType.Default;
		const SoccerEventChoice eventChoice = SoccerEventChoice.Double;

		public EventMatchCheatLost() : base(eventId, eventStyle, eventType, eventChoice) 
		{		
		}
		
		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("Scommessa", "Non hai rispettato gli accordi! Con noi non si scherza!");
			customization.SetPage("Scommessa", "Pagaci i soldi che abbiamo perso, altrimenti ti spezziamo le gambe!");
			customization.SetChoice(Choices.Yes, "Paga");
			customization.SetChoice(Choices.No, "Spezza gambe");
		}

		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			LifeEventsUtils.SetStreetBaseRequirements(ref requirements);

			requirements.ContentId = "PageContinueMenuStadiumContent".GetHashCode();
			// A won last match breaks the agreement made in EventMatchCheat, which asked for a
			// loss.
			requirements.WonLastMatch = true;
			requirements.CacheKeyExists = "EventMatchCheat";

			requirements.CheckPlayedMatch();
		}
		
		protected override void SetYes(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			choiceInfo.Money = -200000;
			
			choiceInfo.RemoveCacheKey("generic_gamble");
			choiceInfo.RemoveCacheKey("EventMatchCheat");
		}	
		
		protected override void SetNo(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			// Refusing to pay replaces the money loss with -100 energy and an injury value of 10.
			choiceInfo.Energy = -100;
			choiceInfo.Injury = 10;
			
			choiceInfo.RemoveCacheKey("generic_gamble");
			choiceInfo.RemoveCacheKey("EventMatchCheat");
		}	
	}	
}
