/*
 * Story event for tutorial step1 when the match outcome is not valid; TutorialIntroEventStep1_1
 * covers the valid case. Unlike that counterpart, it is created with SoccerEventType.Default
 * rather than AutoDisable. It shows one page spoken by character_boy.
 */
using FootballManagement;

namespace TutorialIntroEvents
{
	public class TutorialIntroEventStep1_0 : LifeEvents.SoccerLifeEvent
	{
		private const string eventId = "TutorialIntroEventStep1_0";

		private const LifeEvents.LifeEventStyle eventStyle = LifeEvents.LifeEventStyle.Story;

		private const LifeEvents.SoccerLifeEvent.SoccerEventType eventType = LifeEvents.SoccerLifeEvent.SoccerEventType.Default;

		private const LifeEvents.SoccerLifeEvent.SoccerEventChoice eventChoice = LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single;

		public TutorialIntroEventStep1_0()
			: base("TutorialIntroEventStep1_0", LifeEvents.LifeEventStyle.Story, LifeEvents.SoccerLifeEvent.SoccerEventType.Default, LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single)
		{
		}

		protected override void SetCustomization(ref LifeEvents.EventCustomization customization)
		{
			customization.SetPage("TutorialIntroEvent_title", "TutorialIntroEventStep1_0_page_1", "character_boy");
		}

		protected override void SetRequirements(ref LifeEvents.LifeEventDefaultRequirements requirements)
		{
			requirements.TutorialMatchTag = "step1";
			// The requirement sets of this event and TutorialIntroEventStep1_1 differ only in this
			// flag, so the outcome decides which story page applies.
			requirements.TutorialMatchValidOutcome = false;
		}
	}
}
