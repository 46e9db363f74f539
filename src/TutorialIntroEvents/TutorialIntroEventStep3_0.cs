/*
 * Story event for tutorial step3 when the match outcome is not valid; TutorialIntroEventStep3_1
 * covers the valid case. It uses SoccerEventType.Default rather than AutoDisable and shows one
 * page spoken by character_boy.
 */
using FootballManagement;

namespace TutorialIntroEvents
{
	public class TutorialIntroEventStep3_0 : LifeEvents.SoccerLifeEvent
	{
		private const string eventId = "TutorialIntroEventStep3_0";

		private const LifeEvents.LifeEventStyle eventStyle = LifeEvents.LifeEventStyle.Story;

		private const LifeEvents.SoccerLifeEvent.SoccerEventType eventType = LifeEvents.SoccerLifeEvent.SoccerEventType.Default;

		private const LifeEvents.SoccerLifeEvent.SoccerEventChoice eventChoice = LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single;

		public TutorialIntroEventStep3_0()
			: base("TutorialIntroEventStep3_0", LifeEvents.LifeEventStyle.Story, LifeEvents.SoccerLifeEvent.SoccerEventType.Default, LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single)
		{
		}

		protected override void SetCustomization(ref LifeEvents.EventCustomization customization)
		{
			customization.SetPage("TutorialIntroEvent_title", "TutorialIntroEventStep3_0_page_1", "character_boy");
		}

		protected override void SetRequirements(ref LifeEvents.LifeEventDefaultRequirements requirements)
		{
			requirements.TutorialMatchTag = "step3";
			// This event and TutorialIntroEventStep3_1 differ only in this flag, so each step3
			// outcome selects exactly one of the two.
			requirements.TutorialMatchValidOutcome = false;
		}
	}
}
