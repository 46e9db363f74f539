/*
 * Shows a street-tutorial page when the game FSM is in train_start while the cache key set by
 * StoryStreetStep2_0 exists. Its choice applies no effects.
 */
using UnityEngine;
using FootballManagement;

namespace LifeEvents
{
	public class StoryStreetStep3_0 : SoccerLifeEvent
	{
		private const string eventId = "StoryStreetStep3_0";
		private const LifeEventStyle eventStyle = LifeEventStyle.Story;
		private const SoccerEventType eventType = SoccerEventType.AutoDisable;
		private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;
	
		public StoryStreetStep3_0() : base(eventId, eventStyle, eventType, eventChoice)
		{
		}

		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("StoryTutorial_title", "StoryStreetStep3_0_page_1");
		}
		
		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.CheckFsmState("train_start");
			// Reaching train_start alone does not meet the requirements unless this key exists.
			requirements.CacheKeyExists = "story_street_training_scheduled";
		}
		
		protected override void SetEnablingRequirements(ref LifeEventDefaultRequirements requirements)
		{
		}
		
		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
		}
	}
}
