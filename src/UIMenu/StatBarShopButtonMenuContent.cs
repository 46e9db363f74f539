/*
 * A shop button on the stat bar: activation shows its panel and starts a glow and a timed flare.
 * The normal and the initial deactivation both hide the panel and stop both effects. The glow is
 * initialized once in InternalInitialize before any activation plays it. Its collider is toggled
 * by ActivateInteractions and DeactivateInteractions. Two click handlers play the same sound and
 * open either the shop configuration or the in-game shop configuration, pushing an undo entry and
 * hiding the other contents.
 */
using UnityEngine;
using UIMenu;
using UIAnimations;

namespace UIMenu
{
    public class StatBarShopButtonMenuContent : IMenuContent
    {
        #region Private to inspector
        [SerializeField] private UIPanel panelButtonShop;
        [SerializeField] private GlowScript glowEffect;
        [SerializeField] private Collider col;
        [SerializeField] private FlareEffectTimed flareAnim;
        #endregion

        #region IMenuContent methods
        protected override void InternalUnLoadTexture()
        {
            AtlasLoader.UnloadContent("StatBarShopButtonMenuContent");
        }

        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("StatBarShopButtonMenuContent", OnTextureLoadRequestCompleted);
        }
        
        protected override void InternalInitialize ()
        {
            // The glow has to be initialized before InternalActivate calls PlayGlowAnimation.
            glowEffect.Initialize();
        }
        
        protected override void InternalActivate ()
        {
            this.gameObject.SetActive(true);
            panelButtonShop.alpha = 1.0f;
            glowEffect.PlayGlowAnimation();
            flareAnim.StartAnimations();
        }
        
        protected override void InternalDeactivate ()
        {
            this.gameObject.SetActive(false);
            DisableContent();
        }
        
        protected override void InternalInitialDeactivate ()
        {
            // Unlike InternalDeactivate, this keeps the GameObject active and only hides the panel
            // and stops the effects.
            DisableContent();
        }

        private void DisableContent()
        {
            panelButtonShop.alpha = 0;
            glowEffect.StopGlowAnimation();
            flareAnim.StopAnimations();
        }

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "StatBarShopButtonMenuContent";
            }
            contentId = contentIdName.GetHashCode();
        }
        #endregion

        #region Private Methods
        private void OnOpenShop()
        {
            GameFXManager.Instance.Play("moneyButton");
            UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfShop);
        }

        /// <summary>
        /// Differs from OnOpenShop only in the configuration id it shows.
        /// </summary>
        private void OnOpenShopGame()
        {
            GameFXManager.Instance.Play("moneyButton");
            UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfShopGame);
        }
        #endregion

        #region Accesors
        public void EnableButton ()
        {
            col.enabled = true;
        }

        public void DisableButton ()
        {
            col.enabled = false;
        }
        #endregion

        #region Interactions
        public override void ActivateInteractions ()
        {
            EnableButton();
        }
        
        public override void DeactivateInteractions ()
        {
            DisableButton();
        }
        #endregion

        #region Underlying Methods
        public override void Dealloc()
        {
            base.Dealloc();
            // Only the panel reference is dropped; glow, flare and collider references stay.
            panelButtonShop = null;
        }
        #endregion
    }
}
