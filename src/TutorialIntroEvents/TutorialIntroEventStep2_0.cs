/*
 * Story event for tutorial step2 when the match outcome is not valid; TutorialIntroEventStep2_1
 * covers the valid case. Like the other _0 steps, it uses SoccerEventType.Default rather than
 * AutoDisable. It shows one page spoken by character_boy.
 */
using FootballManagement;

namespace TutorialIntroEvents
{
	public class TutorialIntroEventStep2_0 : LifeEvents.SoccerLifeEvent
	{
		private const string eventId = "TutorialIntroEventStep2_0";

		private const LifeEvents.LifeEventStyle eventStyle = LifeEvents.LifeEventStyle.Story;

		private const LifeEvents.SoccerLifeEvent.SoccerEventType eventType = LifeEvents.SoccerLifeEvent.SoccerEventType.Default;

		private const LifeEvents.SoccerLifeEvent.SoccerEventChoice eventChoice = LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single;

		public TutorialIntroEventStep2_0()
			: base("TutorialIntroEventStep2_0", LifeEvents.LifeEventStyle.Story, LifeEvents.SoccerLifeEvent.SoccerEventType.Default, LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single)
		{
		}

		protected override void SetCustomization(ref LifeEvents.EventCustomization customization)
		{
			customization.SetPage("TutorialIntroEvent_title", "TutorialIntroEventStep2_0_page_1", "character_boy");
		}

		protected override void SetRequirements(ref LifeEvents.LifeEventDefaultRequirements requirements)
		{
			requirements.TutorialMatchTag = "step2";
			// This event and TutorialIntroEventStep2_1 differ only in this flag, so each step2
			// outcome selects one of the two events.
			requirements.TutorialMatchValidOutcome = false;
		}
	}
}
