/*
 * Single-choice story tutorial for dribbling, gated on local pref "tutorial_dribbling" being
 * absent. Both requirement sets check that key, and confirming writes it through CreateLocalPref
 * and sets the inherited enabled flag to false.
 */
namespace LifeEvents
{
	public class EventDribblingTutorial : SoccerLifeEvent
	{
		private const string eventId = "eventDribblingTutorial";
		
		private const LifeEventStyle eventStyle = LifeEventStyle.Story;
		
		private const SoccerEventType eventType = SoccerEventType.AutoDisable;
		
		private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;
		
		public EventDribblingTutorial()
			: base(eventId, eventStyle, eventType, eventChoice)
		{

		}

		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("eventDribblingTutorialTitle", "eventDribblingTutorialPage", "character_girl");
		}
		
		protected override void SetEnablingRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.LocalPrefNotExists = "tutorial_dribbling";
		}

		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			// Must stay identical to the key in SetEnablingRequirements and in SetOk.
			requirements.LocalPrefNotExists = "tutorial_dribbling";
		}
		
		
		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			choiceInfo.CreateLocalPref = "tutorial_dribbling";
			
			// Disables this instance on top of recording the key. The first-match tutorials do not
			// do this.
			enabled = false;
		}
		
	}
}
