/*
 * Defines the third intro step, shown in game_menu_init when intro progress is exactly 2. Its Ok
 * choice advances the storyline to 3.
 */
using UnityEngine;
using LifeEvents;
using UIMenu;
using FootballManagement;

namespace StoryIntroEvents
{
	public class StoryIntroStep3_0 : SoccerLifeEvent
	{
		private const string eventId = "StoryIntroStep3_0";
		private const LifeEventStyle eventStyle = LifeEventStyle.Story;
		private const SoccerEventType eventType = SoccerEventType.AutoDisable;
		private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;
		
		public StoryIntroStep3_0() : base(eventId, eventStyle, eventType, eventChoice)
		{
		}
		
		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("StoryIntro_title", "StoryIntroStep3_0_page_1", "character_girl");
		}
		
		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.CheckFsmState("game_menu_init");
			// StoryIntroStep2_0 sets progress only to 1, so this step waits until progress reaches
			// 2.
			requirements.CheckStorylineProgressAt("storyline_tutorial_intro", 2);
		}
		
		protected override void SetEnablingRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.CheckStorylineProgressBefore("storyline_tutorial_intro", 2);
		}
		
		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			// Setting progress to 3 moves it past the value 2 checked here, so the step does not
			// repeat.
			choiceInfo.UpdateStoryline("storyline_tutorial_intro", 3);
		}
	}
}
