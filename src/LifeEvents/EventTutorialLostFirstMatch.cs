/*
 * Story tutorial shown on the stadium continue-menu page after a first match that was lost. It
 * builds on the favelas base requirements. It shares local pref "tutorial_first_match_result" with
 * EventTutorialWonFirstMatch, and confirming records that key and the involved team's id.
 */
using UnityEngine;
using FootballManagement;

namespace LifeEvents
{
	public class EventTutorialLostFirstMatch : SoccerLifeEvent
	{
		private const string eventId = "EventTutorialLostFirstMatch";
		
		private const LifeEventStyle eventStyle = LifeEventStyle.Story;
		
		private const SoccerEventType eventType = SoccerEventType.AutoDisable;
		
		private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;
		
		public EventTutorialLostFirstMatch()
			: base(eventId, eventStyle, eventType, eventChoice)
		{

		}

		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("eventTutorialLostFirstTitle", "eventTutorialLostFirstPage", "character_boy");
		}
		
		
		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			// Applied first so the WonLastMatch, pref and content assignments below take
			// precedence.
			LifeEventsUtils.SetFavelasBaseRequirements(ref requirements);
			// The only difference in requirements from EventTutorialWonFirstMatch, which needs
			// true and checks the same pref key.
			requirements.WonLastMatch = false;
			requirements.LocalPrefNotExists = "tutorial_first_match_result";
			requirements.ContentId = "PageContinueMenuStadiumContent".GetHashCode();
		}
		
		protected override void SetEnablingRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.LocalPrefNotExists = "tutorial_first_match_result";
		}
		

		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			// Takes the team from the inherited requirements field filled during matching.
			choiceInfo.AffectedTeamId = requirements.InvolvedTeam.Data.CompleteId;
			choiceInfo.CreateLocalPref = "tutorial_first_match_result";
		}
	}
}
