/*
 * Story event for tutorial step4 when the match outcome is valid; TutorialIntroEventStep4_0 covers
 * the other case. It is created as AutoDisable and shows two pages, both spoken by
 * character_goalkeeper.
 */
using FootballManagement;

namespace TutorialIntroEvents
{
	public class TutorialIntroEventStep4_1 : LifeEvents.SoccerLifeEvent
	{
		private const string eventId = "TutorialIntroEventStep4_1";

		private const LifeEvents.LifeEventStyle eventStyle = LifeEvents.LifeEventStyle.Story;

		private const LifeEvents.SoccerLifeEvent.SoccerEventType eventType = LifeEvents.SoccerLifeEvent.SoccerEventType.AutoDisable;

		private const LifeEvents.SoccerLifeEvent.SoccerEventChoice eventChoice = LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single;

		public TutorialIntroEventStep4_1()
			: base("TutorialIntroEventStep4_1", LifeEvents.LifeEventStyle.Story, LifeEvents.SoccerLifeEvent.SoccerEventType.AutoDisable, LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single)
		{
		}

		protected override void SetCustomization(ref LifeEvents.EventCustomization customization)
		{
			customization.SetPage("TutorialIntroEvent_title", "TutorialIntroEventStep4_1_page_1", "character_goalkeeper");
			// The second SetPage call adds a further page under the same title; it does not
			// overwrite the first.
			customization.SetPage("TutorialIntroEvent_title", "TutorialIntroEventStep4_1_page_2", "character_goalkeeper");
		}

		protected override void SetRequirements(ref LifeEvents.LifeEventDefaultRequirements requirements)
		{
			requirements.TutorialMatchTag = "step4";
			// This event and TutorialIntroEventStep4_0 differ only in this flag, so each step4
			// outcome selects one of the two events.
			requirements.TutorialMatchValidOutcome = true;
		}
	}
}
