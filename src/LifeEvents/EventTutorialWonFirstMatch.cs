/*
 * Story tutorial shown on the stadium continue-menu page after a first match that was won. It
 * mirrors EventTutorialLostFirstMatch with the same pref key and base requirements, but requires
 * WonLastMatch to be true. Confirming records the involved team's id and the pref.
 */
using UnityEngine;
using FootballManagement;

namespace LifeEvents
{
	public class EventTutorialWonFirstMatch : SoccerLifeEvent
	{
		private const string eventId = "EventTutorialWonFirstMatch";
		
		private const LifeEventStyle eventStyle = LifeEventStyle.Story;
		
		private const SoccerEventType eventType = SoccerEventType.AutoDisable;
		
		private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;
		
		public EventTutorialWonFirstMatch()
			: base(eventId, eventStyle, eventType, eventChoice)
		{

		}


		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("eventTutorialWonFirstTitle", "eventTutorialWonFirstPage", "character_boy");
		}
		
		
		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			// Run before the specific fields so those assignments take precedence over the
			// helper's.
			LifeEventsUtils.SetFavelasBaseRequirements(ref requirements);
			// Paired with the lost variant, which requires false. Both check
			// "tutorial_first_match_result".
			requirements.WonLastMatch = true;
			requirements.LocalPrefNotExists = "tutorial_first_match_result";
			requirements.ContentId = "PageContinueMenuStadiumContent".GetHashCode();
		}
		
		protected override void SetEnablingRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.LocalPrefNotExists = "tutorial_first_match_result";
		}
		

		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			// The team id comes from the inherited requirements field, not from a parameter.
			choiceInfo.AffectedTeamId = requirements.InvolvedTeam.Data.CompleteId;
			choiceInfo.CreateLocalPref = "tutorial_first_match_result";
		}
	}

}
