/*
 * Manages the stat bar showing the player's credits. While active it subscribes to the main
 * player's credit updates and animates the credit change. Tapping the credits area opens the
 * credits configuration unless a reward or the credits/IAP pages are already showing. Glow on the
 * credit display is turned off before the exit animation. It is turned back on when the enter
 * animation finishes, or immediately if there is no enter animation. Activation hooks the credit
 * manager's animation-end callback to a one-shot delegate that callers can set.
 */
using UnityEngine;

using UIMenu;
using UIAnimations;

namespace UIMenu
{
    public class StatBarContent : IMenuContent
    {
        public delegate void AnimationEndDelegate();
        /// <summary>
        /// One-shot listener for the end of the credit animation; cleared after each call.
        /// </summary>
        public AnimationEndDelegate animationCreditsFinished;

        #region Private to inspector
        [SerializeField] private UIPanel panelStatBar;
        [SerializeField] private BoxCollider creditsCollider;
        [SerializeField] private StatusBarManager statBarManager;
        [SerializeField] private UIRotationScaleAnimation goldLightRotAnim;
        /// <summary>
        /// Name of a background content whose hash is passed with the credits configuration when it
        /// is opened.
        /// </summary>
        [SerializeField] private string mainBackgroundContentToShow;
        #endregion

        #region IMenuContent methods
        protected override void InternalUnLoadTexture()
        {
            AtlasLoader.UnloadContent("StatBarContent");
        }

        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("StatBarContent", OnTextureLoadRequestCompleted);
        }
        
        protected override void InternalInitialize ()
        {
        }
        
        protected override void InternalActivate ()
        {
            // Assigned before OnEnter so the credit animation started by the subscription reports
            // back through OnAnimationCreditsFinished.
            statBarManager.creditManager.onAnimationEnd = OnAnimationCreditsFinished;

            this.gameObject.SetActive(true);

            OnEnter();

            panelStatBar.alpha = 1.0f;
        }
        
        protected override void InternalDeactivate ()
        {
            this.gameObject.SetActive(false);
            DisableContent();
        }

        /// <summary>
        /// Left empty, so the initial deactivation neither hides the panel nor unsubscribes from
        /// credit updates.
        /// </summary>
        protected override void InternalInitialDeactivate()
        {
        }

        private void DisableContent()
        {
            panelStatBar.alpha = 0;
            OnExit();
        }

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "StatBarContent";
            }
            contentId = contentIdName.GetHashCode();
        }
        #endregion

        #region Private Methods
        private void OnAnimationCreditsFinished()
        {
            if (animationCreditsFinished != null)
            {
                animationCreditsFinished();
            }

            // Cleared even when null, so a listener set before one animation is never called for a
            // later one.
            animationCreditsFinished = null;
        }

        private void OnCreditsUpdate()
        {
            statBarManager.UpdateCreditsWithAnimation();
        }

        private void UnRegister()
        {
            FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.OnCreditsUpdate -= OnCreditsUpdate;
        }

        private void Register()
        {
            FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.OnCreditsUpdate += OnCreditsUpdate;
        }
        #endregion

        #region OnClickEvents
        private void OnButtonCreditsPressed()
        {
            PlayClick();
            RewardContent reward = UIController.Menu.GetMenuContent<RewardContent>("RewardContent".GetHashCode());
            // No credits screen is opened while a reward content is active.
            if (reward != null && reward.IsActive)
            {
                return;
            }

            CreditsMenuContent creditsMenu = UIController.Menu.GetMenuContent<CreditsMenuContent>("CreditsMenuContent".GetHashCode());
            PageSelectionIAPContent pageSelectionIAPContent = UIController.Menu.GetMenuContent<PageSelectionIAPContent>("PageSelectionIAPContent".GetHashCode());
            // If the credits content is not found, nothing opens. If the IAP selection page is
            // missing, only the credits content's state is checked.
            if( creditsMenu != null)
            {
                if( pageSelectionIAPContent != null)
                {
                    if( !creditsMenu.IsActive && !pageSelectionIAPContent.IsActive )
                    {
                        // Shows the credits configuration, pushes an undo entry and hides the
                        // other contents, passing the hash of mainBackgroundContentToShow.
                        UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfCredits, mainBackgroundContentToShow.GetHashCode());
                    }
                }
                else
                {
                    if( !creditsMenu.IsActive)
                    {
                        UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfCredits, mainBackgroundContentToShow.GetHashCode());
                    }
                }
            }
        }
        #endregion
        #region private methods

        private void OnEnter()
        {
            // Subscribes to credit updates before the bar is initialized and filled with the
            // current credits.
            Register();
            statBarManager.Initialize();
            statBarManager.UpdateCredits();
            // With no enter animation, InternalAnimationEnterFinished may not come to restore the
            // glow, so it is enabled here directly.
            if (animationEnter == null)
            {
                EnableGlow();
            }

            goldLightRotAnim.StartAnimations();
        }

        private void OnExit()
        {
            UnRegister();
            goldLightRotAnim.StopAnimations();
        }

        private void DiableGlow()
        {
            // The disableGlow flag is set along with stopping the animations.
            statBarManager.creditManager.disableGlow = true;
            statBarManager.creditManager.StopGlowAnimations();
        }

        private void EnableGlow()
        {
            statBarManager.creditManager.disableGlow = false;
            statBarManager.creditManager.PlayGlowAnimations();
        }
        #endregion
        #region G.UI methods
        protected override void InternalPreAnimationExit()
        {
            DiableGlow();
        }

        protected override void InternalAnimationEnterFinished()
        {
            EnableGlow();
        }
        #endregion
        #region Overrides

        public override void Dealloc()
        {
            base.Dealloc();
            panelStatBar = null;
            // UnRegister can run again here after a deactivation has already run it; removing a
            // handler that is not subscribed does nothing.
            UnRegister();
            statBarManager = null;
        }
        #endregion

        #region Interactions
        public override void ActivateInteractions ()
        {
            this.creditsCollider.enabled = true;
        }

        private void OnDestroy()
        {
            // Destroying the object runs the full Dealloc, which also unsubscribes from credit
            // updates.
            Dealloc();
        }
        
        public override void DeactivateInteractions ()
        {
            this.creditsCollider.enabled = false;
        }
        #endregion
    }
}
