/*
 * Defines a sponsor-offer event that appears when new sponsors are available, no new contracts are
 * available and the sponsor timestamp is valid. Either choice clears the home notification-bar
 * flag for sponsor content, invalidates that same timestamp and disables random events. Only Yes
 * switches the contract page to its sponsor grid and opens it.
 */
using UnityEngine;
using FootballManagement;
using UIMenu;
using Utils;

namespace LifeEvents
{
	public class EventUpdateSponsor : SoccerLifeEvent
	{
		private const string eventId = "UpdateSponsorEvent";
		private const LifeEventStyle eventStyle = LifeEventStyle.Default;
		private const SoccerEventType eventType = SoccerEventType.Default;
		private const SoccerEventChoice eventChoice = SoccerEventChoice.Double;
		
		public EventUpdateSponsor() : base(eventId, eventStyle, eventType, eventChoice)
		{
		}
		
		protected override void SetCustomization(ref EventCustomization customization)
		{
			customization.SetPage("eventSponsorTitle", "eventSponsorPage");
		}
		
		protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
		{
			requirements.ContentId = "PageContinueMenuStadiumContent".GetHashCode();
			requirements.NewSponsorsAvailable = true;
			// The event requires that no new contracts be available, so it stays hidden while a
			// contract offer is available.
			requirements.NewContractsAvailable= false;
			requirements.CheckValidTimestamp("sponsor_timestamp");
		}
		
		protected override void SetYes(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			// The contract menu content is fetched as PageStatusMenuContent so that its grid can
			// be switched to the sponsor view before the page opens.
			PageStatusMenuContent page = UIController.Menu.GetMenuContent<PageStatusMenuContent>("PageContractMenuContent".GetHashCode());
			page.SetContentGridToShow("PageSponsorContent");
			choiceInfo.OpenMenuPage = "PageContractMenuContent";
			DisablePendingNotification();
			choiceInfo.InvalidateTimestamp("sponsor_timestamp");
			choiceInfo.DisableRandomEvents();
		}
		
		protected override void SetNo(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
		{
			DisablePendingNotification();
			choiceInfo.InvalidateTimestamp("sponsor_timestamp");
			choiceInfo.DisableRandomEvents();
		}

		private void DisablePendingNotification()
		{
			// The key is the hash of the content name, the same hashing used for ContentId and for
			// the menu look-ups.
			int id = "PageSponsorContent".GetHashCode();
			GameLogic.NotificationBarEventsListener.notificationBarHome[id] = false;
		}
	}
}
