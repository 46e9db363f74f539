namespace GameLogic
{
    using FootballManagement;

    using System;
    using System.Collections.Generic;
    /// <summary>
    /// Static hub that turns main player events into per-page "news" flags, keyed by the hash code
    /// of a menu content name, and re-raises them through OnEventReceived.
    /// </summary>
    public static class NotificationBarEventsListener
    {
        #region STATIC ATTRIBUTES.
        private static Player mainPlayer;
        #endregion
        /// <summary>
        /// Notifies when an event has occurred that notification bar could have to reflect. (I.e. see HandleOnContractsUpdate())
        /// </summary>
        static public event Action<int> OnEventReceived;

        #region PROPERTIES.
        /// <summary>
        /// In charge of storing the main player info about the notification bar of home page.
        /// </summary>
        public static Dictionary<int, bool> notificationBarHome { get; private set; }
        /// <summary>
        /// In charge of storing the main player info about the notification bar of shop page.
        /// </summary>
        public static Dictionary<int, bool> notificationBarShop { get; private set; }
        /// <summary>
        /// In charge of storing the new items in the shoe shop.
        /// </summary>
        public static List<int> itemShopNotification { get; private set; }
        #endregion

        /// <summary>
        /// Initialize the notification bar structures and register for live notifications.
        /// </summary>
        static NotificationBarEventsListener()
        {
            // The static constructor runs once, before first use, so the structures exist whenever
            // any member is touched; Init can still be called again later, which replaces all
            // three collections.
            if (notificationBarHome == null)
            {
                Init();
            }
            else
            {
                // With the collections already set but no player yet, only the subscriptions are
                // retried.
                if(mainPlayer == null)
                {
                    Register();
                }
            }
        }

        #region PUBLIC METHODS.
        /// <summary>
        /// Initialize the notification bar structures and register for notifications.
        /// </summary>
        public static void Init()
        {
            InitLocals();

            Register();
        }

        /// <summary>
        /// Initialize the notification bar structures.
        /// </summary>
        private static void InitLocals()
        {
            notificationBarHome = new Dictionary<int, bool>();
            notificationBarShop = new Dictionary<int, bool>();
            itemShopNotification = new List<int>();
        }

        /// <summary>
        /// Restore the notification bar structures.
        /// </summary>
        public static void Reset()
        {
            // The keys are copied first because writing a value while enumerating the live key
            // collection would make the enumerator throw. Keys are kept and only set to false, so
            // pages seen before still have an entry.
            foreach(int key in new List<int>(notificationBarHome.Keys))
            {
                notificationBarHome[key] = false;
            }
            foreach(int key in new List<int>(notificationBarShop.Keys))
            {
                notificationBarShop[key] = false;
            }
            itemShopNotification.Clear();
        }
        #endregion

        #region PRIVATE METHODS.
        /// <summary>
        /// Register for possible notifications (events) to process.
        /// </summary>
        private static void Register()
        {
            // Subscribing to OnMainPlayerChange before reading MainPlayer means a later player
            // swap reaches SetMainPlayer even when there is no player yet.
            ManagementDataManager.GetInstance().OnMainPlayerChange += SetMainPlayer;

            mainPlayer = ManagementDataManager.GetInstance().MainPlayer;
            if(mainPlayer != null)
            {
                //Register for any new purchasable item, for the shoe shop notification bar.
                mainPlayer.OnNewPurchaseableItems += HandleOnNewPurchaseableItems;
                //Register for any contract received, for home page notification bar.
                mainPlayer.OnContractsUpdate += HandleOnContractsUpdate;
                //Register for new sponsors
                mainPlayer.Data.OnSponsorsUpdate += HandleOnSponsorsUpdate;
            }
        }
        /// <summary>
        /// Deregister for possible notifications (events) to process.
        /// </summary>
        private static void UnRegister()
        {
            // The removals must use the same handler instances that Register added, or the old
            // player would keep calling into this class.
            ManagementDataManager.GetInstance().OnMainPlayerChange -= SetMainPlayer;

            if(mainPlayer != null)
            {
                //Remove the register to the events.
                mainPlayer.OnNewPurchaseableItems -= HandleOnNewPurchaseableItems;
                mainPlayer.OnContractsUpdate -= HandleOnContractsUpdate;
                mainPlayer.Data.OnSponsorsUpdate -= HandleOnSponsorsUpdate;
            }
        }

        /// <summary>
        /// Set the main player reference.
        /// </summary>
        public static void SetMainPlayer()
        {
            // Unsubscribing from the previous player before subscribing to the new one keeps each
            // handler attached once, so a player change never raises a notification twice.
            UnRegister();
            Register();
        }

        /// <summary>
        /// Handles the web service get sponsors.
        /// </summary>
        /// <param name="iUpdateType"> Update type.</param>
        /// <param name="iSponsorID"> Sponsor id. </param>
        private static void HandleOnSponsorsUpdate(PlayerData.SponsorsUpdateType iUpdateType, int iSponsorID)
        {
            // Every sponsor update type and id raises the sponsor badge, and the key must match
            // the hash that PagePreview computes from its menuContentID.
            int menuContentID = "PageSponsorContent".GetHashCode();
            notificationBarHome[menuContentID] = true;

            if(OnEventReceived != null)
            {
                OnEventReceived(menuContentID);
            }
        }

        /// <summary>
        /// Handles the event of new purchaseable items from a given source.
        /// </summary>
        /// <param name="iItems"> Gets the new purchaseable items.</param>
        /// <param name="iReason"> From whom the notification arrives.</param>
        private static void HandleOnNewPurchaseableItems(List<PlayerItemData> iItems, Player.NewPurchaseableItemReason iNewItemReason)
        {
            //Notify only if it's from the level up process.
            if(iNewItemReason == Player.NewPurchaseableItemReason.LevelUp)
            {
                // Only a level up raises the shoe shop badge; the list of new items below is
                // replaced, not added to, so it holds only the latest batch.
                int menuContentID = "ShoesShopMenuContent".GetHashCode();
                notificationBarHome[menuContentID] = true;

                if(OnEventReceived != null)
                {
                    OnEventReceived(menuContentID);
                }

                itemShopNotification.Clear();
                for(int i = 0; i < iItems.Count; i++)
                {
                    PlayerItemData playerItemData = iItems[i];
                    // Item ids are stored as hash codes, so lookups must hash the id the same way.
                    itemShopNotification.Add(playerItemData.ID.GetHashCode());
                }
            }
        }

        /// <summary>
        /// Handles the event of new opportunities for the main player.
        /// </summary>
        /// <param name="iContractsUpdate"></param>
        private static void HandleOnContractsUpdate(Player.ContractsUpdate iContractsUpdate)
        {
            // A new negotiation sets the badge and notifies; failing every negotiation clears it
            // without notifying, and any other update type leaves it as is.
            int homePageMenuContentID = "PageContinueMenuContractContent".GetHashCode();

            if(iContractsUpdate == Player.ContractsUpdate.NewContractsInNegotiation)
            {
                notificationBarHome[homePageMenuContentID] = true;

                if(OnEventReceived != null)
                {
                    OnEventReceived(homePageMenuContentID);
                }
            }
            else
            {
                if(iContractsUpdate == Player.ContractsUpdate.FailedAllNegotiatingContracts)
                {
                    notificationBarHome[homePageMenuContentID] = false;
                }
            }
        }

        /// <summary>
        /// True if any shop page still has an unread flag; an empty dictionary returns false.
        /// </summary>
        public static bool HasNotificationInShop()
        {
            foreach(bool hasNotification in notificationBarShop.Values)
            {
                if (hasNotification)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
