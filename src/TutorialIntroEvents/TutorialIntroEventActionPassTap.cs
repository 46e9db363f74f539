/*
 * Shows the pass tip pages in tutorial match 0 at step1, using the same tag and page keys as
 * TutorialIntroEventActionPass. This event sets no enabling condition and writes no local pref.
 * SetOk only clears enabled, so accepting it records nothing that could stop it from being offered
 * again.
 */
using FootballManagement;
using System;
using UnityEngine;

namespace TutorialIntroEvents
{
	public class TutorialIntroEventActionPassTap : LifeEvents.SoccerLifeEvent
	{
		private const string eventId = "TutorialIntroEventActionPassTap";

		private const LifeEvents.LifeEventStyle eventStyle = LifeEvents.LifeEventStyle.Default;

		private const LifeEvents.SoccerLifeEvent.SoccerEventType eventType = LifeEvents.SoccerLifeEvent.SoccerEventType.AutoDisable;

		private const LifeEvents.SoccerLifeEvent.SoccerEventChoice eventChoice = LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single;

		public TutorialIntroEventActionPassTap()
			: base("TutorialIntroEventActionPassTap", LifeEvents.LifeEventStyle.Default, LifeEvents.SoccerLifeEvent.SoccerEventType.AutoDisable, LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single)
		{
		}

		protected override void SetCustomization(ref LifeEvents.EventCustomization customization)
		{
			// These keys are reused from TutorialIntroEventActionPass, so both events display the
			// same title and page.
			customization.SetPage("TutorialIntroEventActionPass_title", "TutorialIntroEventActionPass_page_1");
		}

		protected override void SetRequirements(ref LifeEvents.LifeEventDefaultRequirements requirements)
		{
			requirements.TutorialMatchId = 0;
			requirements.TutorialMatchTag = "step1";
		}

		protected override void SetEnablingRequirements(ref LifeEvents.LifeEventDefaultRequirements requirements)
		{
		}

		protected override void SetOk(ref LifeEvents.EventCustomization customization, ref LifeEvents.LifeEventChoiceInfo choiceInfo)
		{
			enabled = false;
		}
	}
}
