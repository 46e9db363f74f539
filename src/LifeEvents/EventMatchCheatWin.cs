/*
 * Pays the player's share after a fix was honoured. It needs the EventMatchCheat key and a lost
 * last match, adds 200000 money and clears both gamble keys. Its requirements match
 * EventMatchCheatCaught's except for that event's 0.9 chance.
 */
using System;
using FootballManagement;

namespace LifeEvents
{
	public class EventMatchCheatWin : SoccerLifeEvent 
	{
		const string eventId = "EventMatchCheatWin";

		const LifeEventStyle eventStyle = LifeEventStyle.Default;
		const SoccerEventType eventType = SoccerEventType.Default;
		const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

		public EventMatchCheatWin() : base(eventId, eventStyle, eventType, eventChoice) 
		{		
		}
		
		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("Scommessa", "Gli accordi sono stati rispettati. Ecco la tua parte di soldi.");
		}

		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			LifeEventsUtils.SetStreetBaseRequirements(ref requirements);

			requirements.ContentId = "PageContinueMenuStadiumContent".GetHashCode();			
			// Here losing is the success case, the reverse of EventMatchBetWin.
			requirements.WonLastMatch = false;
			requirements.CacheKeyExists = "EventMatchCheat";

			requirements.CheckPlayedMatch();
		}
		
		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{			
			choiceInfo.Money = 200000;			
			
			choiceInfo.RemoveCacheKey("generic_gamble");
			choiceInfo.RemoveCacheKey("EventMatchCheat");
		}
	}	
}
