/*
 * Story event for tutorial step2 when the match outcome is valid; TutorialIntroEventStep2_0
 * handles the other case. It is created as AutoDisable with a single choice and shows one page
 * spoken by character_boy.
 */
using FootballManagement;

namespace TutorialIntroEvents
{
	public class TutorialIntroEventStep2_1 : LifeEvents.SoccerLifeEvent
	{
		private const string eventId = "TutorialIntroEventStep2_1";

		private const LifeEvents.LifeEventStyle eventStyle = LifeEvents.LifeEventStyle.Story;

		private const LifeEvents.SoccerLifeEvent.SoccerEventType eventType = LifeEvents.SoccerLifeEvent.SoccerEventType.AutoDisable;

		private const LifeEvents.SoccerLifeEvent.SoccerEventChoice eventChoice = LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single;

		public TutorialIntroEventStep2_1()
			: base("TutorialIntroEventStep2_1", LifeEvents.LifeEventStyle.Story, LifeEvents.SoccerLifeEvent.SoccerEventType.AutoDisable, LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single)
		{
		}

		protected override void SetCustomization(ref LifeEvents.EventCustomization customization)
		{
			customization.SetPage("TutorialIntroEvent_title", "TutorialIntroEventStep2_1_page_1", "character_boy");
		}

		protected override void SetRequirements(ref LifeEvents.LifeEventDefaultRequirements requirements)
		{
			requirements.TutorialMatchTag = "step2";
			// This event and TutorialIntroEventStep2_0 differ only in this flag, so the step2
			// outcome decides which one applies.
			requirements.TutorialMatchValidOutcome = true;
		}
	}
}
