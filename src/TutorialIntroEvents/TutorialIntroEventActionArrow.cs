/*
 * Shows a one-page tutorial tip in tutorial match 0 and retires it after the player accepts it.
 * SetOk writes the tutorial_arrow local pref and clears enabled. SetEnablingRequirements asks for
 * that same pref to be absent, so once the tip has been accepted its enabling condition no longer
 * matches.
 */
using FootballManagement;
using System;
using UnityEngine;

namespace TutorialIntroEvents
{
	public class TutorialIntroEventActionArrow : LifeEvents.SoccerLifeEvent
	{
		private const string eventId = "TutorialIntroEventActionArrow";

		private const LifeEvents.LifeEventStyle eventStyle = LifeEvents.LifeEventStyle.Default;

		private const LifeEvents.SoccerLifeEvent.SoccerEventType eventType = LifeEvents.SoccerLifeEvent.SoccerEventType.AutoDisable;

		private const LifeEvents.SoccerLifeEvent.SoccerEventChoice eventChoice = LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single;

		public TutorialIntroEventActionArrow()
			: base("TutorialIntroEventActionArrow", LifeEvents.LifeEventStyle.Default, LifeEvents.SoccerLifeEvent.SoccerEventType.AutoDisable, LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single)
		{
		}

		protected override void SetCustomization(ref LifeEvents.EventCustomization customization)
		{
			customization.SetPage("TutorialIntroEventActionArrow_title", "TutorialIntroEventActionArrow_page_1");
		}

		protected override void SetRequirements(ref LifeEvents.LifeEventDefaultRequirements requirements)
		{
			// No TutorialMatchTag is set, so this tip is tied only to the match id, unlike the
			// pass tips, which also name a step.
			requirements.TutorialMatchId = 0;
		}

		protected override void SetEnablingRequirements(ref LifeEvents.LifeEventDefaultRequirements requirements)
		{
			requirements.LocalPrefNotExists = "tutorial_arrow";
		}

		protected override void SetOk(ref LifeEvents.EventCustomization customization, ref LifeEvents.LifeEventChoiceInfo choiceInfo)
		{
			// This must be the same key that SetEnablingRequirements checks; if the two strings
			// differ, the tip can never be retired.
			choiceInfo.CreateLocalPref = "tutorial_arrow";
			enabled = false;
		}
	}
}
