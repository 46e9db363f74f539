/*
 * Story tutorial for the first match, shown on the match selector page. It uses the shared favelas
 * base requirements, with local pref "tutorial_first_match" required to be absent. Confirming
 * records the involved team's id in the choice along with that pref key.
 */
using UnityEngine;
using FootballManagement;

namespace LifeEvents
{
	public class EventTutorialFirstMatch : SoccerLifeEvent
	{
		private const string eventId = "EventTutorialFirstMatch";
		
		private const LifeEventStyle eventStyle = LifeEventStyle.Story;
		
		private const SoccerEventType eventType = SoccerEventType.AutoDisable;
		
		private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;
		
		public EventTutorialFirstMatch()
			: base(eventId, eventStyle, eventType, eventChoice)
		{

		}

		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("eventTutorialFirstMatchTitle", "eventTutorialFirstMatchPage", "character_girl");
		}
		
		
		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			// Called first, so the field assignments that follow take precedence over any value
			// the helper sets on the same fields.
			LifeEventsUtils.SetFavelasBaseRequirements(ref requirements);
			requirements.LocalPrefNotExists = "tutorial_first_match";
			requirements.ContentId = "PageMatchSelectorContent".GetHashCode();
		}
		
		protected override void SetEnablingRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.LocalPrefNotExists = "tutorial_first_match";
		}
		

		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			// Reads the inherited requirements field, not a parameter. This takes the team
			// involved when the event matched and copies its CompleteId into the choice.
			choiceInfo.AffectedTeamId = requirements.InvolvedTeam.Data.CompleteId;
			choiceInfo.CreateLocalPref = "tutorial_first_match";
		}
	}
}
