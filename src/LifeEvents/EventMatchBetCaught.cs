using System;
using FootballManagement;

namespace LifeEvents
{
	/// <summary>
	/// After a won match with an active bet, this event sets all three relations to -100 with
	/// the involved team.
	/// </summary>
	public class EventMatchBetCaught : SoccerLifeEvent 
	{
		const string eventId = "EventMatchBetCaught";

		const LifeEventStyle eventStyle = LifeEventStyle.Default;
		const SoccerEventType eventType = SoccerEventType.Default;
		const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

		public EventMatchBetCaught() : base(eventId, eventStyle, eventType, eventChoice) 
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
			requirements.WonLastMatch = true;
			// This keys on the bet id, as EventMatchBetWin does, so a fix never fires it.
			requirements.CacheKeyExists = "EventMatchBet";
			
			// The chance is 0.9, which makes this outcome likely whenever it competes with
			// EventMatchBetWin.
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
			// Only the bet key is removed here. A fix key, if set, stays until a cheat outcome
			// clears it.
			choiceInfo.RemoveCacheKey("EventMatchBet");			
		}
	}	
}
