/*
 * Opens the intro tutorial with a single story page spoken by character_boy. SetRequirements gates
 * the event on the FSM being in tutorial_start, the storyline_tutorial_intro progress being at 1,
 * and pre-match events being available. SetEnablingRequirements repeats only the storyline check.
 * Accepting disables the pre-match events.
 */
namespace TutorialIntroEvents
{
	public class TutorialIntroEvent_Begin : LifeEvents.SoccerLifeEvent
	{
		private const string eventId = "TutorialIntroEvent_Begin";

		private const LifeEvents.LifeEventStyle eventStyle = LifeEvents.LifeEventStyle.Story;

		private const LifeEvents.SoccerLifeEvent.SoccerEventType eventType = LifeEvents.SoccerLifeEvent.SoccerEventType.AutoDisable;

		private const LifeEvents.SoccerLifeEvent.SoccerEventChoice eventChoice = LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single;

		public TutorialIntroEvent_Begin()
			: base("TutorialIntroEvent_Begin", LifeEvents.LifeEventStyle.Story, LifeEvents.SoccerLifeEvent.SoccerEventType.AutoDisable, LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single)
		{
		}

		protected override void SetCustomization(ref LifeEvents.EventCustomization customization)
		{
			customization.SetPage("TutorialIntroEvent_title", "TutorialIntroEvent_Begin_page_1", "character_boy");
		}

		protected override void SetRequirements(ref LifeEvents.LifeEventDefaultRequirements requirements)
		{
			// The three checks apply together: FSM state, storyline progress and pre-match
			// availability.
			requirements.CheckFsmState("tutorial_start");
			requirements.CheckStorylineProgressAt("storyline_tutorial_intro", 1);
			requirements.CheckPreMatchEventsAvailables();
		}

		protected override void SetEnablingRequirements(ref LifeEvents.LifeEventDefaultRequirements requirements)
		{
			// Only the storyline check is repeated here; the FSM state and pre-match checks are
			// left to SetRequirements.
			requirements.CheckStorylineProgressAt("storyline_tutorial_intro", 1);
		}

		protected override void SetOk(ref LifeEvents.EventCustomization customization, ref LifeEvents.LifeEventChoiceInfo choiceInfo)
		{
			// Accepting turns off the pre-match events, the same group that the
			// CheckPreMatchEventsAvailables call in SetRequirements looks at.
			choiceInfo.DisablePreMatchEvents();
		}
	}
}
