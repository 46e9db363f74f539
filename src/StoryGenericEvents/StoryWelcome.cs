/*
 * Shows a one-time welcome page with the character_leaguechairman character in new_game_menu_init
 * while the local pref tutorial_welcome does not exist. Choosing Ok creates that pref, so from
 * then on the requirement fails.
 */
using UnityEngine;
using LifeEvents;
using FootballManagement;

namespace StoryGenericEvents
{
	public class StoryWelcome : SoccerLifeEvent
	{
		private const string eventId = "StoryWelcome";
		private const LifeEventStyle eventStyle = LifeEventStyle.Story;
		private const SoccerEventType eventType = SoccerEventType.AutoDisable;
		private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;
		
		public StoryWelcome() : base(eventId, eventStyle, eventType, eventChoice)
		{
		}
		
		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("StoryWelcome_title", "StoryWelcome_page_1", "character_leaguechairman");
		}
		
		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			// This must be the same key that SetOk passes to CreateLocalPref. Renaming only one of
			// them would break the show-once behaviour.
			requirements.LocalPrefNotExists = "tutorial_welcome";
			requirements.CheckFsmState("new_game_menu_init");
		}
		
		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			choiceInfo.CreateLocalPref = "tutorial_welcome";
		}
	}
}
