/*
 * Shows a one-page long-pass tip in tutorial match 0 at step2 and retires it after the player
 * accepts it. SetOk writes the tutorial_long_pass local pref and clears enabled.
 * SetEnablingRequirements asks for that pref to be absent, so after one acceptance the enabling
 * check stops matching.
 */
using FootballManagement;
using System;
using UnityEngine;

namespace TutorialIntroEvents
{
	public class TutorialIntroEventActionLongPass : LifeEvents.SoccerLifeEvent
	{
		private const string eventId = "TutorialIntroEventActionLongPass";

		private const LifeEvents.LifeEventStyle eventStyle = LifeEvents.LifeEventStyle.Default;

		private const LifeEvents.SoccerLifeEvent.SoccerEventType eventType = LifeEvents.SoccerLifeEvent.SoccerEventType.AutoDisable;

		private const LifeEvents.SoccerLifeEvent.SoccerEventChoice eventChoice = LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single;

		public TutorialIntroEventActionLongPass()
			: base("TutorialIntroEventActionLongPass", LifeEvents.LifeEventStyle.Default, LifeEvents.SoccerLifeEvent.SoccerEventType.AutoDisable, LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single)
		{
		}

		protected override void SetCustomization(ref LifeEvents.EventCustomization customization)
		{
			customization.SetPage("TutorialIntroEventActionLongPass_title", "TutorialIntroEventActionLongPass_page_1");
		}

		protected override void SetRequirements(ref LifeEvents.LifeEventDefaultRequirements requirements)
		{
			requirements.TutorialMatchId = 0;
			// The step2 tag is shared with TutorialIntroEventActionLongPassTap, so the two events'
			// requirement sets are identical.
			requirements.TutorialMatchTag = "step2";
		}

		protected override void SetEnablingRequirements(ref LifeEvents.LifeEventDefaultRequirements requirements)
		{
			requirements.LocalPrefNotExists = "tutorial_long_pass";
		}

		protected override void SetOk(ref LifeEvents.EventCustomization customization, ref LifeEvents.LifeEventChoiceInfo choiceInfo)
		{
			// The key must match the one in SetEnablingRequirements; with differing strings, the
			// tip would not be retired by this pref.
			choiceInfo.CreateLocalPref = "tutorial_long_pass";
			enabled = false;
		}
	}
}
