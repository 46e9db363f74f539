/*
 * Works like the item-level event but is driven by the main player's Style value from
 * ManagementDataManager. The event is enabled while Style is at most maxLifestyle and available
 * when Style also reaches minLifestyle. Yes opens the accessory shop, and both choices switch off
 * further random events.
 */
using System;
using Utils;
using FootballManagement;
using UnityEngine;

namespace LifeEvents
{
	public class EventLifestyleLevel : SoccerLifeEvent 
	{
		public const string eventId = "EventLifestyleLevel";
	
		const LifeEventStyle eventStyle = LifeEventStyle.Default;
		const SoccerEventType eventType = SoccerEventType.Default;
		const SoccerEventChoice eventChoice = SoccerEventChoice.Double;

		private TeamType selectedType;
		private int minLifestyle;
		/// <summary>
		/// The 100 initializer is always replaced, since the only constructor assigns maxStyle.
		/// </summary>
		private int maxLifestyle = 100;
		private string[] eventPages;

		public EventLifestyleLevel(TeamType teamType, int minStyle, int maxStyle, string[] eventDescPages) : base(
			EventLifestyleLevel.eventId, eventStyle, eventType, eventChoice) 
		{		
			this.selectedType = teamType;
			this.minLifestyle = minStyle;
			this.maxLifestyle = maxStyle;
			this.eventPages = eventDescPages;
		}

		protected override void SetCustomization(ref EventCustomization customization)
		{
			// The random index lies in [0, Length), so eventPages needs at least one entry.
			customization.SetPage("eventLifestyleLevelTitle", 
				eventPages[UnityEngine.Random.Range(0, this.eventPages.Length)], 
				"icon_sponsor");

			customization.SetChoice(Choices.Yes, "eventChoiceShop");
			customization.SetChoice(Choices.No, "eventChoiceIgnore");
		}
		
		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			LifeEventsUtils.SetTeamRequirements(this.selectedType, ref requirements);
			requirements.ContentId = "PageContinueMenuStadiumContent".GetHashCode();
			
			requirements.CheckPlayedMatch();
			requirements.CheckRandomEventsAvailables();
		}
		
		protected override bool IsEnabled()
		{
			int lifestyle = ManagementDataManager.GetInstance().MainPlayer.Style;
			
			// Only the upper bound decides enablement. With bounds 20 and 60, a Style of 75
			// disables the event, while 10 leaves it enabled but unavailable.
			return lifestyle <= this.maxLifestyle;
		}

		public override bool IsAvailable()
		{
			if(base.IsAvailable()) 
			{
				int lifestyle = ManagementDataManager.GetInstance().MainPlayer.Style;

				// The range is inclusive, so a Style of exactly 20 or 60 passes with bounds 20 and
				// 60.
				if(lifestyle >= this.minLifestyle && lifestyle <= this.maxLifestyle) 
				{
					return true;
				}
			}

			return false;
		}
		
		protected override void SetYes(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			choiceInfo.OpenShopPage = "AccessoryShopMenuContent";
			choiceInfo.DisableRandomEvents();
		}
		
		protected override void SetNo(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo) 
		{
			choiceInfo.DisableRandomEvents();
		}
	}
}
