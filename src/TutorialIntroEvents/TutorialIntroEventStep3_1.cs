/*
 * Story event for tutorial step3 when the match outcome is valid; TutorialIntroEventStep3_0 covers
 * the other case. It is created as AutoDisable and shows three pages under one title.
 */
using FootballManagement;

namespace TutorialIntroEvents
{
	public class TutorialIntroEventStep3_1 : LifeEvents.SoccerLifeEvent
	{
		private const string eventId = "TutorialIntroEventStep3_1";

		private const LifeEvents.LifeEventStyle eventStyle = LifeEvents.LifeEventStyle.Story;

		private const LifeEvents.SoccerLifeEvent.SoccerEventType eventType = LifeEvents.SoccerLifeEvent.SoccerEventType.AutoDisable;

		private const LifeEvents.SoccerLifeEvent.SoccerEventChoice eventChoice = LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single;

		public TutorialIntroEventStep3_1()
			: base("TutorialIntroEventStep3_1", LifeEvents.LifeEventStyle.Story, LifeEvents.SoccerLifeEvent.SoccerEventType.AutoDisable, LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single)
		{
		}

		protected override void SetCustomization(ref LifeEvents.EventCustomization customization)
		{
			customization.SetPage("TutorialIntroEvent_title", "TutorialIntroEventStep3_1_page_1", "character_boy");
			// The speaker changes here: the first page uses character_boy, and this page and the
			// next use character_goalkeeper.
			customization.SetPage("TutorialIntroEvent_title", "TutorialIntroEventStep3_1_page_2", "character_goalkeeper");
			customization.SetPage("TutorialIntroEvent_title", "TutorialIntroEventStep3_1_page_3", "character_goalkeeper");
		}

		protected override void SetRequirements(ref LifeEvents.LifeEventDefaultRequirements requirements)
		{
			requirements.TutorialMatchTag = "step3";
			// TutorialIntroEventActionEffectTap also requires step3 with a true outcome flag, so
			// both events share this condition.
			requirements.TutorialMatchValidOutcome = true;
		}
	}
}
