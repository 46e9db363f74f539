/*
 * Defines the second intro step, shown on the shoes shop page that StoryIntroStep1_0 opens, while
 * intro progress is before 1. Ok moves progress to 1, aligns the preshop timestamp and returns to
 * the continue-stadium page. It also unlocks the four contents that StoryIntroStep1_0 locked.
 */
using UnityEngine;
using LifeEvents;
using UIMenu;
using GameLogic;
using FootballManagement;

namespace StoryIntroEvents
{
	public class StoryIntroStep2_0 : SoccerLifeEvent
	{
		private const string eventId = "StoryIntroStep2_0";
		private const LifeEventStyle eventStyle = LifeEventStyle.Story;
		private const SoccerEventType eventType = SoccerEventType.AutoDisable;
		private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;
		
		public StoryIntroStep2_0() : base(eventId, eventStyle, eventType, eventChoice)
		{
		}
		
		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("StoryIntro_title", "StoryIntroStep2_0_page_1", "character_girl");
		}
		
		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.ContentId = "ShoesShopMenuContent".GetHashCode();
			// After SetOk sets progress to 1, this check fails, so the step does not trigger
			// again.
			requirements.CheckStorylineProgressBefore("storyline_tutorial_intro", 1);
		}
		
		protected override void SetEnablingRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.CheckStorylineProgressBefore("storyline_tutorial_intro", 1);
		}
		
		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			choiceInfo.TutorialID = 0;
			choiceInfo.UpdateStoryline("storyline_tutorial_intro", 1);
			// This aligns the preshop_timestamp key, where StoryIntroStep1_0 invalidated it.
			choiceInfo.AlignTimestamp("preshop_timestamp");
			choiceInfo.OpenMenuPage = "PageContinueMenuStadiumContent";
			choiceInfo.UnlockContent("StatBarBackButtonMenuContent");
			choiceInfo.UnlockContent("StatBarShopButtonMenuContent");
			choiceInfo.UnlockContent("NavBarContentShop");
			choiceInfo.UnlockContent("StatBarContent");
		}
	}
}
