/*
 * Defines the second street-tutorial step, which appears on the personal-trainer page while the
 * storyline is at 0. Its Ok choice marks the training as scheduled and schedules a POWER training.
 * It then unlocks the four contents that StoryStreetStep1_0 locked and sets the storyline to 100.
 */
using UnityEngine;
using GameLogic;
using UIMenu;
using Utils;
using FootballManagement;

namespace LifeEvents
{
	public class StoryStreetStep2_0 : SoccerLifeEvent
	{
		private const string eventId = "StoryStreetStep2_0";
		private const LifeEventStyle eventStyle = LifeEventStyle.Story;
		private const SoccerEventType eventType = SoccerEventType.AutoDisable;
		private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;
	
		public StoryStreetStep2_0() : base(eventId, eventStyle, eventType, eventChoice)
		{
		}

		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("StoryTutorial_title", "StoryStreetStep2_0_page_1");
		}
		
		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.ContentId = "PageStaffPersonalTrainerContent".GetHashCode();
			requirements.CheckStorylineProgressAt("storyline_tutorial_street", 0);
		}
		
		protected override void SetEnablingRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.CheckStorylineProgressBefore("storyline_tutorial_street", 100);
		}
		
		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			// StoryStreetStep3_0 and StoryStreetStep4_0 both require this cache key, which ties
			// them to the training scheduled here.
			choiceInfo.CreateCacheKey("story_street_training_scheduled", true);
			choiceInfo.ScheduleTraining(SkillType.POWER);
			choiceInfo.UnlockContent("StatBarBackButtonMenuContent");
			choiceInfo.UnlockContent("StatBarShopButtonMenuContent");
			choiceInfo.UnlockContent("NavBarContentShop");
			choiceInfo.UnlockContent("StatBarContent");
			// Setting progress to 100 meets the bound used by the progress-before-100 checks in
			// both street steps.
			choiceInfo.UpdateStoryline("storyline_tutorial_street", 100);
		}
	}
}
