/*
 * Shows a story-style tutorial page that pauses the match while it is on screen and resumes it
 * once the player answers. PauseCMD and ResumeCMD must both be assigned before the event runs.
 * SetCustomization executes the pause command and ApplyChoice executes the resume command, and
 * either one throws a NullReferenceException if it was never set. Accepting writes the
 * tutorial_last_chance local pref, the same pref whose absence SetRequirements asks for.
 */
using FootballManagement;
using System;
using UnityEngine;

namespace LifeEvents
{
	public class LastChanceTutorial : EventWithIndicator
	{
		public const string eventId = "EvenTutorialLastChance";

		private const LifeEventStyle eventStyle = LifeEventStyle.IndicatorAndStory;

		private const SoccerEventType eventType = SoccerEventType.AutoDisable;

		private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

		private PauseMatchWithputChangeStateCommand pauseCMD;
		private ResumeMatchWithputChangeStateCommand resumeCMD;

		public PauseMatchWithputChangeStateCommand PauseCMD
		{
			set
			{
				pauseCMD = value;
			}
		}

		public ResumeMatchWithputChangeStateCommand ResumeCMD
		{
			set
			{
				resumeCMD = value;
			}
		}

		public LastChanceTutorial()
			: base("EvenTutorialLastChance", LifeEventStyle.IndicatorAndStory, SoccerEventType.AutoDisable, SoccerEventChoice.Single)
		{
		}

		protected override void SetCustomization(ref EventCustomization customization)
		{
			// The pause command runs before the page is set up, so the match is already halted
			// when the page appears.
			pauseCMD.Execute();
			customization.SetPage("eventTutorialLastChanceTitle", "eventTutorialLastChancePage", "character_girl");
		}

		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.ContentId = "InGameBuyChanceContent".GetHashCode();
			requirements.LocalPrefNotExists = "tutorial_last_chance";
		}

		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			choiceInfo.DisableAfterMatchEvents();
			choiceInfo.CreateLocalPref = "tutorial_last_chance";
		}

		public override void ApplyChoice(LifeEventChoice choice)
		{
			resumeCMD.Execute();
			enabled = false;
		}

		/// <summary>
		/// The new modifier only hides the inherited method, so a caller holding a base-typed
		/// reference reaches the base version rather than this public one.
		/// </summary>
		public new void AddOrReplaceIndicator(IndicatorInfo nIndicatorInfo, int index = 0)
		{
			base.AddOrReplaceIndicator(nIndicatorInfo, index);
		}

		public override void Reset()
		{
			LifeEventModifiers.DeletePlayerPref("EvenTutorialLastChance");
		}

		~LastChanceTutorial()
		{
			pauseCMD = null;
			resumeCMD = null;
		}
	}
}
