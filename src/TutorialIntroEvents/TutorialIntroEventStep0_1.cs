/*
 * Story event for tutorial step0 when the match outcome is valid. It shows two pages, both spoken
 * by character_boy, and is created as AutoDisable with a single choice.
 */
using FootballManagement;

namespace TutorialIntroEvents
{
	public class TutorialIntroEventStep0_1 : LifeEvents.SoccerLifeEvent
	{
		private const string eventId = "TutorialIntroEventStep0_1";

		private const LifeEvents.LifeEventStyle eventStyle = LifeEvents.LifeEventStyle.Story;

		private const LifeEvents.SoccerLifeEvent.SoccerEventType eventType = LifeEvents.SoccerLifeEvent.SoccerEventType.AutoDisable;

		private const LifeEvents.SoccerLifeEvent.SoccerEventChoice eventChoice = LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single;

		public TutorialIntroEventStep0_1()
			: base("TutorialIntroEventStep0_1", LifeEvents.LifeEventStyle.Story, LifeEvents.SoccerLifeEvent.SoccerEventType.AutoDisable, LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single)
		{
		}

		protected override void SetCustomization(ref LifeEvents.EventCustomization customization)
		{
			customization.SetPage("TutorialIntroEvent_title", "TutorialIntroEventStep0_1_page_1", "character_boy");
			// The second SetPage call adds another page under the same title; it does not replace
			// the first.
			customization.SetPage("TutorialIntroEvent_title", "TutorialIntroEventStep0_1_page_2", "character_boy");
		}

		protected override void SetRequirements(ref LifeEvents.LifeEventDefaultRequirements requirements)
		{
			requirements.TutorialMatchTag = "step0";
			// No match id is set, unlike the action tips, so only the step tag and the outcome
			// flag constrain this event.
			requirements.TutorialMatchValidOutcome = true;
		}
	}
}
