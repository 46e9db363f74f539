/*
 * Prompts the player when new contracts are available and the contract_timestamp key passes its
 * validity check. Both choices invalidate that same key, clear the home notification flag and
 * disable random events. Accepting also opens the contract menu on its continue-contract grid.
 */
namespace LifeEvents
{
    public class EventAddedContracts : SoccerLifeEvent
    {
        const string eventId = "AddedContractsEvent";
        const LifeEventStyle eventStyle = LifeEventStyle.Default;
        const SoccerEventType eventType = SoccerEventType.Default;
        const SoccerEventChoice eventChoice = SoccerEventChoice.Double;

        public EventAddedContracts()
            : base(eventId, eventStyle, eventType, eventChoice)
        {
        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
            customization.SetPage("eventContractTitle", "eventContractPage");
        }

        protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
        {
            requirements.ContentId = StaticConf.Game.MenuContentsId.PageContinueMenuStadiumContent.GetHashCode();
            requirements.NewContractsAvailable = true;
            // Both SetYes and SetNo invalidate this same key string, so any rename must change all
            // three places.
            requirements.CheckValidTimestamp("contract_timestamp");
        }

        protected override void SetYes(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
            // The contract menu content is fetched as a PageStatusMenuContent and switched to the
            // continue-contract grid before being opened.
            var menuContent = UIController.Menu.GetMenuContent<UIMenu.PageStatusMenuContent>(StaticConf.Game.MenuContentsId.PageContractMenuContent.GetHashCode());

            menuContent.SetContentGridToShow(StaticConf.Game.MenuContentsId.PageContinueMenuContractContent.ToString());
            choiceInfo.OpenMenuPage = StaticConf.Game.MenuContentsId.PageContractMenuContent;

            // remove current notification bar notification
            DisablePendingNotification();
            choiceInfo.InvalidateTimestamp("contract_timestamp");

            choiceInfo.DisableRandomEvents();
        }

        protected override void SetNo(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
            DisablePendingNotification();

            choiceInfo.InvalidateTimestamp("contract_timestamp");

            choiceInfo.DisableRandomEvents();
        }

        /// <summary>
        /// Clears the notification bar entry keyed by the hash code of the continue-contract
        /// content id. SetYes uses the name of that same id to select the grid.
        /// </summary>
        private void DisablePendingNotification()
        {
            int key = StaticConf.Game.MenuContentsId.PageContinueMenuContractContent.GetHashCode();
            GameLogic.NotificationBarEventsListener.notificationBarHome[key] = false;
        }
    }
}
