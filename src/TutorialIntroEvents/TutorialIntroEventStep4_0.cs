/*
 * Story event for tutorial step4 when the match outcome is not valid; TutorialIntroEventStep4_1
 * covers the valid case. It uses SoccerEventType.Default and shows one page spoken by
 * character_goalkeeper.
 */
using FootballManagement;

namespace TutorialIntroEvents
{
	public class TutorialIntroEventStep4_0 : LifeEvents.SoccerLifeEvent
	{
		private const string eventId = "TutorialIntroEventStep4_0";

		private const LifeEvents.LifeEventStyle eventStyle = LifeEvents.LifeEventStyle.Story;

		private const LifeEvents.SoccerLifeEvent.SoccerEventType eventType = LifeEvents.SoccerLifeEvent.SoccerEventType.Default;

		private const LifeEvents.SoccerLifeEvent.SoccerEventChoice eventChoice = LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single;

		public TutorialIntroEventStep4_0()
			: base("TutorialIntroEventStep4_0", LifeEvents.LifeEventStyle.Story, LifeEvents.SoccerLifeEvent.SoccerEventType.Default, LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single)
		{
		}

		protected override void SetCustomization(ref LifeEvents.EventCustomization customization)
		{
			customization.SetPage("TutorialIntroEvent_title", "TutorialIntroEventStep4_0_page_1", "character_goalkeeper");
		}

		public override bool IsAvailable()
		{
			return base.IsAvailable();
		}

		protected override void SetRequirements(ref LifeEvents.LifeEventDefaultRequirements requirements)
		{
			requirements.TutorialMatchTag = "step4";
			// This event and TutorialIntroEventStep4_1 differ only in this flag, so the step4
			// outcome decides which one applies.
			requirements.TutorialMatchValidOutcome = false;
		}
	}
}
