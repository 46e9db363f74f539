/*
 * First step of the tutorial intro: a single-choice story page with the boy character. It is
 * required to match the tutorial match tagged "step0" with TutorialMatchValidOutcome set to false.
 */
using UnityEngine;
using FootballManagement;
using GameLogic;

namespace TutorialIntroEvents
{
	public class TutorialIntroEventStep0_0 : LifeEvents.SoccerLifeEvent
	{
		private const string eventId = "TutorialIntroEventStep0_0";
		
		private const LifeEvents.LifeEventStyle eventStyle = LifeEvents.LifeEventStyle.Story;

		/// <summary>
		/// Default rather than AutoDisable like the life-event tutorials. No SetOk or enabling
		/// requirements are overridden, so the base behaviour applies to both.
		/// </summary>
		private const LifeEvents.SoccerLifeEvent.SoccerEventType eventType = LifeEvents.SoccerLifeEvent.SoccerEventType.Default;
		
		private const LifeEvents.SoccerLifeEvent.SoccerEventChoice eventChoice = LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single;
		
		public TutorialIntroEventStep0_0()
			: base(eventId, eventStyle, eventType, eventChoice)
		{

		}
		
		protected override void SetCustomization(ref LifeEvents.EventCustomization customization)
		{
			customization.SetPage("TutorialIntroEvent_title", "TutorialIntroEventStep0_0_page_1", "character_boy");
		}
		
		
		protected override void SetRequirements(ref LifeEvents.LifeEventDefaultRequirements requirements)
		{
			requirements.TutorialMatchTag = "step0";
			requirements.TutorialMatchValidOutcome = false;
		}

		
	}

}
