/*
 * An in-game button that opens the shop on the inventory closet page. Pressing it plays a click,
 * tells the shop navigation bar which page to show first, then shows the in-game inventory
 * configuration, pushing an undo entry and hiding the other contents. Both the normal and the
 * initial deactivation hide the object through the same method.
 */
using UnityEngine;

namespace UIMenu
{
    public class UIInventoryButtonInGameContent : IMenuContent
    {
        public UIInventoryButtonInGameContent()
        {
            
        }

        #region Monobehaviour

        protected override void InternalInitialize()
        {
            base.InternalInitialize();

            LifeEvents.EventTutorialCommentary lifeEvent = LifeEvents.LifeEventsManager.Instance.GetEventById("EventTutorialCommentary") as LifeEvents.EventTutorialCommentary;
        }

        protected override void InternalActivate()
        {
            base.InternalActivate();
        }

        protected override void InternalDeactivate()
        {
            HideUI();
            this.gameObject.SetActive(false);
        }

        protected override void InternalInitialDeactivate()
        {
            // The initial deactivation reuses the normal one, so the object starts inactive.
            this.InternalDeactivate();
        }
        #endregion

        #region IMenuContent methods

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "UIInventoryButtonInGameContent";
            }

            contentId = contentIdName.GetHashCode();
        }

        #endregion

        public void ShowUI()
        {
        }

        public void HideUI()
        {
        }
        public override void Dealloc()
        {
            base.Dealloc();
        }
        #region OnClick Events

        public void OpenInventoryCloset()
        {
            GameFXManager.Instance.PlayButtonClick();
            NavBarContentShop navBarContentShop = UIController.Menu.GetMenuContent<NavBarContentShop>("NavBarContentShop".GetHashCode());
            // The initial page has to be set before the configuration is shown so the navigation
            // bar opens on the closet page.
            navBarContentShop.SetInitialPageToShowWithContentId("PageUIInventoryClosetContent");
            UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfInGameShopInventoryItems);
        }
        #endregion
    }   
}
