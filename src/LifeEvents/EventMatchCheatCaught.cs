/*
 * Punishes an accepted fix after the player lost as agreed. It needs the EventMatchCheat key, a
 * lost last match and a 0.9 chance. OK applies -100 to coach, team and fan relation for the
 * involved team and clears both gamble keys.
 */
using System;
using FootballManagement;

namespace LifeEvents
{
	public class EventMatchCheatCaught : SoccerLifeEvent 
	{
		const string eventId = "EventMatchCheatCaught";

		const LifeEventStyle eventStyle = LifeEventStyle.Default;
		const SoccerEventType eventType = SoccerEventType.Default;
		const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

		public EventMatchCheatCaught() : base(eventId, eventStyle, eventType, eventChoice) 
		{		
		}
		
		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("Scommessa", "Sei stato beccato a scommettere! Le tue relazioni sono scese a 0.");
		}

		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			LifeEventsUtils.SetStreetBaseRequirements(ref requirements);

			requirements.ContentId = "PageContinueMenuStadiumContent".GetHashCode();			
			requirements.WonLastMatch = false;
			requirements.CacheKeyExists = "EventMatchCheat";

			// Apart from this chance, the requirements match EventMatchCheatWin's, so both events
			// can match the same lost match.
			requirements.Chance = 0.9f;

			requirements.CheckPlayedMatch();
		}
		
		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			choiceInfo.AffectedTeamId = this.requirements.InvolvedTeam.Data.CompleteId;
			
			choiceInfo.CoachRel = -100;
			choiceInfo.TeamRel = -100;
			choiceInfo.FanRel = -100;
			
			choiceInfo.RemoveCacheKey("generic_gamble");
			choiceInfo.RemoveCacheKey("EventMatchCheat");
		}	
	}	
}
