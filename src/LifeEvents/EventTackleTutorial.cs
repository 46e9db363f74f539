/*
 * Single-choice story tutorial for tackling. Enabling and showing both require local pref
 * "tutorial_tackle" to be absent, and confirming records that key and clears the inherited enabled
 * flag.
 */
namespace LifeEvents
{
	public class EventTackleTutorial : SoccerLifeEvent
	{
		private const string eventId = "eventTackleTutorial";
		
		private const LifeEventStyle eventStyle = LifeEventStyle.Story;
		
		private const SoccerEventType eventType = SoccerEventType.AutoDisable;
		
		private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;
		
		public EventTackleTutorial()
			: base(eventId, eventStyle, eventType, eventChoice)
		{

		}

		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("eventTackleTutorialTitle", "eventTackleTutorialPage", "character_girl");
		}
		
		
		protected override void SetEnablingRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.LocalPrefNotExists = "tutorial_tackle";
		}
		

		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			// The key is checked here and in SetEnablingRequirements, and it is written by SetOk,
			// so all three must match.
			requirements.LocalPrefNotExists = "tutorial_tackle";
		}
		

		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			choiceInfo.CreateLocalPref = "tutorial_tackle";
			
			// The flag is cleared only on confirmation, after the pref key is set.
			enabled = false;
		}
	}
}
