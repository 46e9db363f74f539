/*
 * Nav bar content for the shop that shows notification badges on shop pages. On activation and on
 * each listener event, pending item ids are mapped to the shop pages that hold them, which flags
 * those shops and consumes the ids. With no pending ids, badges come from the stored per-shop
 * flags instead. On deactivation it stops listening and clears the home bar's shop flag once no
 * shop notification remains, and the interaction toggles lock and unlock the navigation bar.
 */
using UnityEngine;
using UIMenu;

namespace UIMenu
{
    public class NavBarContentShop : NavBarContent
    {
        protected override void InternalUnLoadTexture()
        {
    		// Uses the configured content name as the atlas name, so renaming the content also
    		// changes which atlas is loaded.
    		AtlasLoader.UnloadContent(contentIdName);
        }

        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent(contentIdName, OnTextureLoadRequestCompleted);
        }

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "NavBarContentShop";
            }
            contentId = contentIdName.GetHashCode();
        }
       
        protected override void InternalNavBarActivate()
        {
            if (GameLogic.NotificationBarEventsListener.itemShopNotification.Count > 0)
            {
                FindForNotificationFromItemId();
            }
            else
            {
                FindForNotification();
            }

            RegisterEvents();
        }

        protected override void InternalNavBarDeactivate()
        {
            UnRegisterEvents();
    		
    		if (!GameLogic.NotificationBarEventsListener.HasNotificationInShop())
    		{
    			// The home bar flag is keyed by the hash of "ShoesShopMenuContent", the same way
    			// contentId is derived from a name.
    			GameLogic.NotificationBarEventsListener.notificationBarHome["ShoesShopMenuContent".GetHashCode()] = false;
    		}
        }

        /// <summary>
        /// Find for notification from item id
        /// </summary>
        private void FindForNotificationFromItemId()
        {
            PagePreview[] pages = navBar.GetPages();
            if (pages != null)
            {
                for (int i = 0; i < pages.Length; i++)
                {
                    int shopHashId = pages[i].menuContentID.GetHashCode();
                    // The page's content name is hashed the same way contentId is, to find that
                    // shop's content.
                    ItemShopContent iscontent = UIController.Menu.GetMenuContent<ItemShopContent>(shopHashId);
                    int itemid = iscontent.GetContentIdFromItemId(GameLogic.NotificationBarEventsListener.itemShopNotification);
                    // -1 means none of the pending item ids belong to this shop; any other value
                    // flags the shop and shows its badge.
                    if (itemid != -1)
                    {
                        GameLogic.NotificationBarEventsListener.notificationBarShop[shopHashId] = true;
                        pages[i].ShowNotification();
                    }
                }
            }
    		// Pending ids are cleared even when there are no pages, so each id is used once and
    		// later calls fall back to the stored flags.
    		GameLogic.NotificationBarEventsListener.itemShopNotification.Clear();
        }

        /// <summary>
        /// Find For any notification
        /// </summary>
        private void FindForNotification()
        {
            PagePreview[] pages = navBar.GetPages();
            if (pages != null)
            {
                for (int i = 0; i < pages.Length; i++)
                {
                    int shopHashId = pages[i].menuContentID.GetHashCode();
                    // ContainsKey is checked first because indexing a missing key throws; shops
                    // that were never flagged show no badge.
                    if (GameLogic.NotificationBarEventsListener.notificationBarShop.ContainsKey(shopHashId) &&
                        GameLogic.NotificationBarEventsListener.notificationBarShop[shopHashId])
                    {
                        pages[i].ShowNotification();
                    }
                }
            }
        }

        private void HandleGameLogicNavBarNotificationHarvestOnEventReceived(int id)
        {
            if (GameLogic.NotificationBarEventsListener.itemShopNotification.Count > 0)
            {
                FindForNotificationFromItemId();
            }
            else
            {
                FindForNotification();
            }
        }

        private void UnRegisterEvents()
        {
            GameLogic.NotificationBarEventsListener.OnEventReceived -= HandleGameLogicNavBarNotificationHarvestOnEventReceived;
        }

        private void RegisterEvents()
        {
            GameLogic.NotificationBarEventsListener.OnEventReceived += HandleGameLogicNavBarNotificationHarvestOnEventReceived;
        }

        public override void ActivateInteractions()
        {
            UnlockNavigationBar();
        }

        public override void DeactivateInteractions()
        {
            LockNavigationBar();
        }

        public override void Dealloc()
        {
            UnRegisterEvents();
            base.Dealloc();
        }
    }
}
