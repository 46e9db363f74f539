/*
 * Pays out an active bet after a won match. It requires the EventMatchBet cache key and
 * WonLastMatch, adds 100000 money and clears both gamble keys. EventMatchBetCaught sets the same
 * won-match and key requirements, plus a 0.9 chance.
 */
using System;
using FootballManagement;

namespace LifeEvents
{
	public class EventMatchBetWin : SoccerLifeEvent 
	{
		const string eventId = "EventMatchBetWin";

		const LifeEventStyle eventStyle = LifeEventStyle.Default;
		const SoccerEventType eventType = SoccerEventType.Default;
		const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

		public EventMatchBetWin() : base(eventId, eventStyle, eventType, eventChoice) 
		{		
		}
		
		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("Scommessa", "Complimenti, hai vinto la scommessa. Ecco i tuoi soldi.");
		}

		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			LifeEventsUtils.SetStreetBaseRequirements(ref requirements);

			requirements.ContentId = "PageContinueMenuStadiumContent".GetHashCode();			
			requirements.WonLastMatch = true;
			requirements.CacheKeyExists = "EventMatchBet";

			requirements.CheckPlayedMatch();
		}
		
		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{			
			choiceInfo.Money = 100000;			
			
			// Removing generic_gamble reopens the bet and cheat offers, which require that key to
			// be absent.
			choiceInfo.RemoveCacheKey("generic_gamble");
			choiceInfo.RemoveCacheKey("EventMatchBet");
		}
	}	
}
