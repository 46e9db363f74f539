/*
 * Defines the opening step of the intro tutorial: two story pages shown on the continue-stadium
 * page while the intro storyline is at 0 and the preshop timestamp is valid. Ok invalidates that
 * timestamp, opens the shoes shop and locks four navigation contents. StoryIntroStep2_0 waits on
 * that shop page.
 */
using UnityEngine;
using LifeEvents;
using UIMenu;
using GameLogic;
using FootballManagement;

namespace StoryIntroEvents
{
	public class StoryIntroStep1_0 : SoccerLifeEvent
	{
		private const string eventId = "StoryIntroStep1_0";
		private const LifeEventStyle eventStyle = LifeEventStyle.Story;
		private const SoccerEventType eventType = SoccerEventType.AutoDisable;
		private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;
		
		public StoryIntroStep1_0() : base(eventId, eventStyle, eventType, eventChoice)
		{
		}
		
		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("StoryIntro_title", "StoryIntroStep1_0_page_1", "character_shopowner");
			// This adds a second page to the same event with a different character.
			customization.SetPage("StoryIntro_title", "StoryIntroStep1_0_page_2", "character_girl");
		}
		
		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.ContentId = "PageContinueMenuStadiumContent".GetHashCode();
			requirements.CheckStorylineProgressAt("storyline_tutorial_intro", 0);
			requirements.CheckValidTimestamp("preshop_timestamp");
		}
		
		protected override void SetEnablingRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.CheckStorylineProgressAt("storyline_tutorial_intro", 0);
		}
		
		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			// The storyline is still 0 after this choice, so the timestamp is the only one of this
			// step's requirements that this choice changes. StoryIntroStep2_0 later aligns it.
			choiceInfo.InvalidateTimestamp("preshop_timestamp");
			choiceInfo.OpenShopPage = "ShoesShopMenuContent";
			choiceInfo.LockContent("StatBarBackButtonMenuContent");
			choiceInfo.LockContent("StatBarShopButtonMenuContent");
			choiceInfo.LockContent("NavBarContentShop");
			choiceInfo.LockContent("StatBarContent");
		}
		
		public override void Reset()
		{
			// This deletes the player pref whose name matches the intro storyline key.
			LifeEventModifiers.DeletePlayerPref("storyline_tutorial_intro");
		}
	}
}
