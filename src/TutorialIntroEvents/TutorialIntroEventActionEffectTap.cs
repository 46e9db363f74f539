/*
 * Shows a one-page tutorial tip in tutorial match 0, at step3, when the match outcome is valid.
 * Unlike the tips that record a local pref, SetEnablingRequirements here adds no condition, and
 * SetOk only clears enabled. Nothing in this class therefore stores the fact that the tip was
 * seen.
 */
using FootballManagement;
using System;
using UnityEngine;

namespace TutorialIntroEvents
{
	public class TutorialIntroEventActionEffectTap : LifeEvents.SoccerLifeEvent
	{
		private const string eventId = "TutorialIntroEventActionEffectTap";

		private const LifeEvents.LifeEventStyle eventStyle = LifeEvents.LifeEventStyle.Default;

		private const LifeEvents.SoccerLifeEvent.SoccerEventType eventType = LifeEvents.SoccerLifeEvent.SoccerEventType.AutoDisable;

		private const LifeEvents.SoccerLifeEvent.SoccerEventChoice eventChoice = LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single;

		public TutorialIntroEventActionEffectTap()
			: base("TutorialIntroEventActionEffectTap", LifeEvents.LifeEventStyle.Default, LifeEvents.SoccerLifeEvent.SoccerEventType.AutoDisable, LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single)
		{
		}

		protected override void SetCustomization(ref LifeEvents.EventCustomization customization)
		{
			customization.SetPage("TutorialIntroEventActionEffectTap_title", "TutorialIntroEventActionEffectTap_page_1");
		}

		protected override void SetRequirements(ref LifeEvents.LifeEventDefaultRequirements requirements)
		{
			requirements.TutorialMatchId = 0;
			requirements.TutorialMatchTag = "step3";
			// A true outcome flag matches the one on TutorialIntroEventStep3_1, so both are
			// required at the same step3 result.
			requirements.TutorialMatchValidOutcome = true;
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
