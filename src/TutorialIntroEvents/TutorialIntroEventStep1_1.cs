/*
 * Story event for tutorial step1 when the match outcome is valid; TutorialIntroEventStep1_0 covers
 * the opposite case. It is created as AutoDisable with a single choice and shows one page spoken
 * by character_boy.
 */
using FootballManagement;

namespace TutorialIntroEvents
{
	public class TutorialIntroEventStep1_1 : LifeEvents.SoccerLifeEvent
	{
		private const string eventId = "TutorialIntroEventStep1_1";

		private const LifeEvents.LifeEventStyle eventStyle = LifeEvents.LifeEventStyle.Story;

		private const LifeEvents.SoccerLifeEvent.SoccerEventType eventType = LifeEvents.SoccerLifeEvent.SoccerEventType.AutoDisable;

		private const LifeEvents.SoccerLifeEvent.SoccerEventChoice eventChoice = LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single;

		public TutorialIntroEventStep1_1()
			: base("TutorialIntroEventStep1_1", LifeEvents.LifeEventStyle.Story, LifeEvents.SoccerLifeEvent.SoccerEventType.AutoDisable, LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single)
		{
		}

		protected override void SetCustomization(ref LifeEvents.EventCustomization customization)
		{
			customization.SetPage("TutorialIntroEvent_title", "TutorialIntroEventStep1_1_page_1", "character_boy");
		}

		protected override void SetRequirements(ref LifeEvents.LifeEventDefaultRequirements requirements)
		{
			requirements.TutorialMatchTag = "step1";
			// The requirements of this event and TutorialIntroEventStep1_0 differ only in this
			// flag, so the outcome selects between the two events.
			requirements.TutorialMatchValidOutcome = true;
		}
	}
}
