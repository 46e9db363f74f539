/*
 * Proposes losing the next match in exchange for a share of the bets, on the match recap page when
 * no gamble key exists. Yes stores generic_gamble and the EventMatchCheat key. A lost last match
 * then leads to EventMatchCheatWin or EventMatchCheatCaught, and a won one to EventMatchCheatLost.
 */
using System;
using FootballManagement;

namespace LifeEvents
{
	public class EventMatchCheat : SoccerLifeEvent 
	{
		const string eventId = "EventMatchCheat";

		const LifeEventStyle eventStyle = LifeEventStyle.Default;
		const SoccerEventType eventType = SoccerEventType.Default;
		const SoccerEventChoice eventChoice = SoccerEventChoice.Double;

		public EventMatchCheat() : base(eventId, eventStyle, eventType, eventChoice) 
		{		
		}
		
		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("Proposta", "Perdi la prossima partita e ti daro' meta' delle scommesse, accetti?");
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
			// generic_gamble is shared with EventMatchBet, so accepting here also keeps a bet from
			// being offered until an outcome event removes the key.
			choiceInfo.CreateCacheKey("generic_gamble", null);
			choiceInfo.CreateCacheKey(EventMatchCheat.eventId, null);			

			choiceInfo.DisableAfterMatchEvents();
			choiceInfo.DisableRandomEvents();		}
		
		protected override void SetNo(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo) 
		{
			choiceInfo.DisableRandomEvents();
		}	
		
	}	
}
