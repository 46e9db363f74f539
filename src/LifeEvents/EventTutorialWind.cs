/*
 * Indicator-and-story tutorial about wind, shown on the match selector page when wind is present.
 * It is gated on local pref "tutorial_wind" being absent, and confirming writes that key.
 */
using System;

namespace LifeEvents
{
	public class EventTutorialWind : EventWithIndicator
	{
		private const string eventId = "EventTutorialWind";
		
		private const LifeEventStyle eventStyle = LifeEventStyle.IndicatorAndStory;
		
		private const SoccerEventType eventType = SoccerEventType.AutoDisable;
		
		private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;
		
		public EventTutorialWind()
			: base(eventId, eventStyle, eventType, eventChoice)
		{

		}


		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("eventTutorialWindTitle", "eventTutorialWindPage", "character_boy");
		}
		
		
		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.LocalPrefNotExists = "tutorial_wind";
			// Hash of the page-name string, the same value the energy and injury tutorials use.
			requirements.ContentId = "PageMatchSelectorContent".GetHashCode();
			requirements.WindPresent = true;
		}
		
		protected override void SetEnablingRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.LocalPrefNotExists = "tutorial_wind";
		}

		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			// Only the pref key is set. The enabled flag stays as it was.
			choiceInfo.CreateLocalPref = "tutorial_wind";
		}
	}
}
