/*
 * Shows a street-tutorial page at the train_end FSM state while the scheduled-training cache key
 * exists. Its Ok choice removes that key.
 */
using UnityEngine;
using FootballManagement;

namespace LifeEvents
{
	public class StoryStreetStep4_0 : SoccerLifeEvent
	{
		private const string eventId = "StoryStreetStep4_0";
		private const LifeEventStyle eventStyle = LifeEventStyle.Story;
		private const SoccerEventType eventType = SoccerEventType.AutoDisable;
		private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;
		
		public StoryStreetStep4_0() : base(eventId, eventStyle, eventType, eventChoice)
		{
		}

		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("StoryTutorial_title", "StoryStreetStep4_0_page_1");
		}
		
		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.CheckFsmState("train_end");
			requirements.CacheKeyExists = "story_street_training_scheduled";
		}

		protected override void SetEnablingRequirements(ref LifeEventDefaultRequirements requirements)
		{
		}
		
		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			// Once the key is removed, neither this step's requirement nor StoryStreetStep3_0's
			// holds until StoryStreetStep2_0 creates the key again.
			choiceInfo.RemoveCacheKey("story_street_training_scheduled");
		}
	}
}
