/*
 * Indicator-and-story tutorial about energy, gated on local pref "tutorial_energy" being absent.
 * To show, it also needs the match selector page as content and an energy condition on the player.
 * Confirming records the pref key.
 */
using System;

namespace LifeEvents
{
	public class EventTutorialEnergy : EventWithIndicator
	{
		private const string eventId = "EventTutorialEnergy";
		
		private const LifeEventStyle eventStyle = LifeEventStyle.IndicatorAndStory;
		
		private const SoccerEventType eventType = SoccerEventType.AutoDisable;
		
		private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;
		
		public EventTutorialEnergy()
			: base(eventId, eventStyle, eventType, eventChoice)
		{

		}


		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("eventTutorialEnergyTitle", "eventTutorialEnergyPage", "character_girl");
		}
		
		
		
		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.LocalPrefNotExists = "tutorial_energy";
			// The content id is the hash code of the page-name string, so it only equals a value
			// hashed from the identical string.
			requirements.ContentId = "PageMatchSelectorContent".GetHashCode();
			requirements.PlayerEnergy = -75;
		}
		
		
		protected override void SetEnablingRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.LocalPrefNotExists = "tutorial_energy";
		}
		
		

		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			// Only the pref key is recorded here. Unlike the dribbling and tackle tutorials, the
			// enabled flag is left as it was.
			choiceInfo.CreateLocalPref = "tutorial_energy";
		}

	}
}
