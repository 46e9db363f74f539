/*
 * Nav bar content for the home screen that marks a page with a notification when the notification
 * listener reports that page's id. It listens only between the nav bar activation and deactivation
 * hooks, and Dealloc removes the listener again.
 */
using UnityEngine;
using GameLogic;
using UIMenu;

namespace UIMenu
{
    public class NavBarContentHome : NavBarContent
    {
        protected override void InternalUnLoadTexture()
        {
    		AtlasLoader.UnloadContent("NavBarContentHome");
        }

        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("NavBarContentHome", OnTextureLoadRequestCompleted);
        }

        protected override void InternalNavBarActivate()
        {
            RegisterEvents();
        }

        protected override void InternalNavBarDeactivate()
        {
            UnRegisterEvents();
        }

        private void HandleGameLogicNavBarNotificationHarvestOnEventReceived(int id)
        {
            PagePreview page = navBar.GetPage(id);
            // An id with no matching page gives null and is ignored.
            if (page != null)
            {
                page.ShowNotification();
            }
        }

        private void UnRegisterEvents()
        {
            NotificationBarEventsListener.OnEventReceived -= HandleGameLogicNavBarNotificationHarvestOnEventReceived;
        }

        private void RegisterEvents()
        {
            NotificationBarEventsListener.OnEventReceived += HandleGameLogicNavBarNotificationHarvestOnEventReceived;
        }

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "NavBarContentHome";
            }
            contentId = contentIdName.GetHashCode();
        }

        public override void Dealloc()
        {
            // Removing a handler that is not subscribed has no effect, so this does nothing after
            // deactivation.
            UnRegisterEvents();
            base.Dealloc();
        }
    }
}
