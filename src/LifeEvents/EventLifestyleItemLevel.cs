/*
 * Suggests a shop visit after a played match when the player's level for one item type lies inside
 * a configured band. IsEnabled checks only the upper bound, while IsAvailable adds the lower bound
 * and the base requirements. Yes opens the shop page given to the constructor, and both choices
 * switch off further random events.
 */
using System;
using Utils;
using FootballManagement;
using UnityEngine;

namespace LifeEvents
{
	public class EventLifestyleItemLevel : SoccerLifeEvent 
	{		
		public const string eventId = "EventLifestyleItemLevel";
	
		const LifeEventStyle eventStyle = LifeEventStyle.Default;
		const SoccerEventType eventType = SoccerEventType.Default;
		const SoccerEventChoice eventChoice = SoccerEventChoice.Double;

		private TeamType selectedType;
		private ItemType itemType;
		private int minItemLevel;
		private int maxItemLevel;
		private string[] eventPages;
		private string menuContentID = string.Empty;

		public EventLifestyleItemLevel(TeamType teamType, ItemType dbItemType, int minLevel, int maxLevel, string[] eventDescPages, string menuContentID) : base(
			EventLifestyleItemLevel.eventId, eventStyle, eventType, eventChoice) 
		{		
			this.selectedType = teamType;
			this.itemType = dbItemType;
			this.minItemLevel = minLevel;
			this.maxItemLevel = maxLevel;
			this.eventPages = eventDescPages;
			this.menuContentID = menuContentID;
		}

		protected override void SetCustomization(ref EventCustomization customization)
		{
			// The page text is drawn at random from eventPages, so the array must not be empty.
			customization.SetPage("eventLifestyleItemLevelTitle", 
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
		
		/// <summary>
		/// Example with min 2 and max 4: item level 5 disables the event, while level 1 keeps it
		/// enabled but IsAvailable still refuses it.
		/// </summary>
		protected override bool IsEnabled()
		{
			int itemLevel = LifeEventsUtils.GetPlayerItemLevel(this.itemType);
			
			return itemLevel <= this.maxItemLevel;
		}

		public override bool IsAvailable()
		{
			if(base.IsAvailable()) 
			{
				int itemLevel = LifeEventsUtils.GetPlayerItemLevel(this.itemType);

				// Both bounds are inclusive, so levels equal to minItemLevel or maxItemLevel
				// qualify.
				if(itemLevel >= this.minItemLevel && itemLevel <= this.maxItemLevel) 
				{
					return true;
				}
			}

			return false;
		}
		
		protected override void SetYes(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			// menuContentID is handed over unchanged from the constructor as the page to open.
			choiceInfo.OpenShopPage = this.menuContentID;
			choiceInfo.DisableRandomEvents();
		}
		
		protected override void SetNo(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo) 
		{
			choiceInfo.DisableRandomEvents();
		}
	}
}
