/*
 * Offers a bet on the match recap page when no gamble is running. Yes stores the generic_gamble
 * key, which blocks this offer and EventMatchCheat. It also stores the EventMatchBet key, which
 * the bet outcome events require and then remove together with generic_gamble.
 */
using System;
using FootballManagement;

namespace LifeEvents
{
	public class EventMatchBet : SoccerLifeEvent 
	{
		const string eventId = "EventMatchBet";

		const LifeEventStyle eventStyle = LifeEventStyle.Default;
		const SoccerEventType eventType = SoccerEventType.Default;
		const SoccerEventChoice eventChoice = SoccerEventChoice.Double;

		public EventMatchBet() : base(eventId, eventStyle, eventType, eventChoice) 
		{		
		}
		
		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("Proposta", "Vuoi scommettere?");
		}

		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			LifeEventsUtils.SetStreetBaseRequirements(ref requirements);

			requirements.ContentId = "PageMatchRecapContent".GetHashCode();
			requirements.CacheKeyNotExists = "generic_gamble";
			
			requirements.CheckRandomEventsAvailables();
		}
		
		protected override void SetYes(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			// Both keys carry no value. The outcome events only test whether they are present.
			choiceInfo.CreateCacheKey("generic_gamble", null);
			choiceInfo.CreateCacheKey(EventMatchBet.eventId, null);			

			choiceInfo.DisableAfterMatchEvents();
			choiceInfo.DisableRandomEvents();
		}
		
		protected override void SetNo(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo) 
		{
			choiceInfo.DisableRandomEvents();
		}		
	}	
}
