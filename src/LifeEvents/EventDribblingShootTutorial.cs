/*
 * Single-choice story tutorial for the dribbling-and-shoot lesson. Both the enabling and the show
 * requirements ask that local pref "tutorial_dribbling_shoot" be absent. Confirming the choice
 * writes that same key through CreateLocalPref and clears the inherited enabled flag.
 */
using System;

namespace LifeEvents
{
	public class EventDribblingShootTutorial : SoccerLifeEvent
	{
		private const string eventId = "eventDribblingShootTutorial";
		
		private const LifeEventStyle eventStyle = LifeEventStyle.Story;
		
		private const SoccerEventType eventType = SoccerEventType.AutoDisable;
		
		private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;
		
		public EventDribblingShootTutorial()
			: base(eventId, eventStyle, eventType, eventChoice)
		{

		}


		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("eventDribblingShootTutorialTitle", "eventDribblingShootTutorialPage", "character_girl");
		}
		
		
		protected override void SetEnablingRequirements(ref LifeEventDefaultRequirements requirements)
		{
			// Same key as the show requirement and as SetOk. Renaming it in one place breaks the
			// pairing.
			requirements.LocalPrefNotExists = "tutorial_dribbling_shoot";
		}
		

		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.LocalPrefNotExists = "tutorial_dribbling_shoot";
		}

		protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			choiceInfo.CreateLocalPref = "tutorial_dribbling_shoot";
			
			// Set after the pref key, so the instance is switched off as well. The energy, wind
			// and injury tutorials record only the pref.
			enabled = false;
		}
	}
}
