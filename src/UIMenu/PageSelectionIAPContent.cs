/*
 * Shop page for choosing between gold and money in-app products. Activation shows a wait panel,
 * locks the navigation bar and shop button, and asks the purchase initializer for products.
 * ShowProducts fills both grids and reveals the selection, while NoProductsAvaible shows an error
 * popup that undoes the navigation. A pending IAPAutoOpen request jumps straight to the gold or
 * money page. Deactivation unlocks navigation, marks the page canceled so late product callbacks
 * are ignored, and in the game menu shows the player again.
 */
using StaticConf;
using UnityEngine;

namespace UIMenu
{
    public class PageSelectionIAPContent : IMenuContent
    {
        [SerializeField] private GameObject selectionPanel;
        [SerializeField] private UIProducts coinGrid;
        [SerializeField] private UIProducts goldGrid;
        [SerializeField] private GameObject waitPanel;

        private IAPAutoOpen iAPAutoOpen;
        /// <summary>
        /// Set on deactivation and cleared on activation, so an initializer callback that arrives
        /// after the page has closed does nothing.
        /// </summary>
        private bool canceled;
        
        #region Properties

        /// <summary>
        /// One-shot request, consumed and reset to Default by the next activation.
        /// </summary>
        public IAPAutoOpen IAPAutoOpen
        {
            get { return iAPAutoOpen; }
            set { iAPAutoOpen = value; }
        }

        #endregion //Properties

        protected override void InternalStart()
        {
            // The dispatcher's shop-open notice is paired with OnShopClose and the initializer's
            // Deinit in Dealloc, and both run before the base cleanup.
            GameProducts.PurchaseDispatcher.Instance.OnShopOpen();
        }

        public override void Dealloc()
        {
            GameProducts.PurchaseDispatcher.Instance.OnShopClose();
            GameProducts.InAppPurchaseInitializer.Deinit();
            base.Dealloc();
        }

        #region IMenuContent_Impls

        protected override void InternalUnLoadTexture()
        {
            AtlasLoader.UnloadContent("PageSelectionIAPContent");
        }
        
        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("PageSelectionIAPContent", OnTextureLoadRequestCompleted);
        }
        
        protected override void InternalActivate()
        {
            gameObject.SetActive(true);
            waitPanel.SetActive(true);
            selectionPanel.SetActive(false);

            canceled = false;
            // Products arrive through one of these callbacks: ShowProducts on success,
            // NoProductsAvaible otherwise.
            GameProducts.InAppPurchaseInitializer.Init(ShowProducts, NoProductsAvaible);

            DeactivateContents();

            // Runs after the locks are applied, so an automatic jump to a child page happens with
            // navigation already locked.
            AutoOpenChildPage();
        }

        private void AutoOpenChildPage()
        {
            // Default or any other value opens nothing; the request is cleared either way.
            if (iAPAutoOpen == IAPAutoOpen.Gold)
            {
                GoldPanelSelected();
            }
            else if(iAPAutoOpen == IAPAutoOpen.Money)
            {
                MoneyPanelSelected();
            }

            iAPAutoOpen = IAPAutoOpen.Default;
        }

        private void ShowProducts()
        {
            if (!canceled)
            {
                gameObject.SetActive(!canceled);

                // Each grid is filled only while it is empty, so reactivating the page reuses the
                // products already shown.
                if (!goldGrid.HaveProducts)
                {
                    goldGrid.SetProducts(GameProducts.PurchaseDispatcher.Instance.Products.GetProductsOf(GameProducts.ProductType.Gold),
                        GameProducts.PurchaseDispatcher.Instance.OnProductClick, "Gold", StaticConf.Game.UIColorPreset.buttonGoldColor);
                }
                
                if (!coinGrid.HaveProducts)
                {
                    coinGrid.SetProducts(GameProducts.PurchaseDispatcher.Instance.Products.GetProductsOf(GameProducts.ProductType.Money),
                        GameProducts.PurchaseDispatcher.Instance.OnProductClick, "Cash", StaticConf.Game.UIColorPreset.buttonGreenColor);
                }

                waitPanel.SetActive(false);
                selectionPanel.SetActive(true);
            }

        }
        
        public void GoldPanelSelected()
        {
            GameFXManager.Instance.Play("moneyShop");

            // The same page opens with the menu template when the state machine is in the game
            // menu, and with the in-game template otherwise.
            if (FSM.Instance.CurrentStateHash == "game_menu".GetHashCode())
            {
                UIController.Menu.ShowContentsPushUndoAndHideAll(   StaticConf.Game.MenuConfiguratorId.ConfShopTemplate, 
                                                                  new int[] {"PageGoldIAP".GetHashCode()});
            }
            else // from game UI
            {
                UIController.Menu.ShowContentsPushUndoAndHideAll(   StaticConf.Game.MenuConfiguratorId.ConfShopTemplateGame,
                                                                  new int[] {"PageGoldIAP".GetHashCode()});
            }
        }

        public void MoneyPanelSelected()
        {
            GameFXManager.Instance.Play("moneyShop");

            if (FSM.Instance.CurrentStateHash == "game_menu".GetHashCode())
            {
                UIController.Menu.ShowContentsPushUndoAndHideAll(   StaticConf.Game.MenuConfiguratorId.ConfShopTemplate, 
                                                                  new int[] {"PageMoneyIAP".GetHashCode()});
            }
            else // from game UI
            {
                UIController.Menu.ShowContentsPushUndoAndHideAll(   StaticConf.Game.MenuConfiguratorId.ConfShopTemplateGame, 
                                                                  new int[] {"PageMoneyIAP".GetHashCode()});
            }
        }

        void NoProductsAvaible()
        {
            UIController.Menu.ShowPopup("PopupContentOk".GetHashCode(),
                new PopupMessageOkParam()
                {
                    message = LanguageLabelManager.Instance().GetText("InAppPurchaseFailedPurchase"),
                    callBack = () =>
                    {
                        // Confirming the popup undoes the last content change, leaving the shop.
                        UIController.Menu.UndoContents();
                    }
                });

            selectionPanel.SetActive(false);
            waitPanel.SetActive(false);
        }
        
        protected override void InternalDeactivate()
        {
            gameObject.SetActive(false);
            ActivateContents();
            waitPanel.SetActive(false);
            canceled = true;

            // The player model is shown again only in the game-menu state.
            if (FSM.Instance.CurrentStateHash == "game_menu".GetHashCode())
            {
                GameplayComponents.Instance.GetObjectComponent<PlayerMenuManager>(
                StaticConf.GameComponentsID.PlayerMenuManager).ShowPlayer();
            }
        }

        /// <summary>
        /// Left empty, so the initial deactivation neither unlocks navigation nor sets canceled.
        /// </summary>
        protected override void InternalInitialDeactivate()
        {

        }

        private void DeactivateContents()
        {
            NavBarContentHome navBarHome = UIController.Menu.GetMenuContent<NavBarContentHome>("NavBarContentHome".GetHashCode());
            // Each content is looked up by the hash of its name and skipped when the current menu
            // does not contain it.
            if (navBarHome != null)
            {
                navBarHome.LockNavigationBar();
            }

            StatBarShopButtonMenuContent statBarShop = UIController.Menu.GetMenuContent<StatBarShopButtonMenuContent>("StatBarShopButtonMenuContent".GetHashCode());
            if (statBarShop != null)
            {
                statBarShop.DisableButton();
            }
        }
        /// <summary>
        /// Reverses DeactivateContents, with the same null checks.
        /// </summary>
        private void ActivateContents()
        {
            NavBarContentHome navBarHome = UIController.Menu.GetMenuContent<NavBarContentHome>("NavBarContentHome".GetHashCode());
            if (navBarHome != null)
            {
                navBarHome.UnlockNavigationBar();
            }

            StatBarShopButtonMenuContent statBarShop = UIController.Menu.GetMenuContent<StatBarShopButtonMenuContent>("StatBarShopButtonMenuContent".GetHashCode());
            if (statBarShop != null)
            {
                statBarShop.EnableButton();
            }
        }

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "PageSelectionIAPContent";
            }
            contentId = contentIdName.GetHashCode();
        }
        
        #endregion // IMenuContent_Impls
    }
}
