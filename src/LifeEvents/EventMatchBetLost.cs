/*
 * Settles an active bet after a lost match. It needs the EventMatchBet cache key and a last match
 * that was not won. It takes 100000 from the player's money and removes both gamble keys, so a new
 * bet or cheat offer can appear.
 */
using System;
using FootballManagement;

namespace LifeEvents
{
	public class EventMatchBetLost : SoccerLifeEvent 
	{
		const string eventId = "EventMatchBetLost";
		
		const LifeEventStyle eventStyle = LifeEventStyle.Default;
		const SoccerEventType eventType = SoccerEventType.Default;
		const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

		public EventMatchBetLost() : base(eventId, eventStyle, eventType, eventChoice) 
		{		
		}
		
		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("Scommessa", "Peccato, hai perso la scommessa, dammi i miei soldi!");
		}

		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			LifeEventsUtils.SetStreetBaseRequirements(ref requirements);

			requirements.ContentId = "PageContinueMenuStadiumContent".GetHashCode();
			// This is the opposite of EventMatchBetWin's WonLastMatch requirement, so only one of
			// the two can match a given last match.
			requirements.WonLastMatch = false;
			requirements.CacheKeyExists = "EventMatchBet";

			requirements.CheckPlayedMatch();
		}
		
		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			choiceInfo.Money = -100000;
			
			choiceInfo.RemoveCacheKey("generic_gamble");
			choiceInfo.RemoveCacheKey("EventMatchBet");
		}
	}	
}
