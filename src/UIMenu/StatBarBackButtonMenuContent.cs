/*
 * A home/back button on the stat bar: when it is pressed, it either runs a one-shot exit command
 * or undoes the menu's last content change. Activation shows the sprite and enables its collider.
 * Both the normal and the initial deactivation hide the sprite and disable the collider. The
 * collider is also toggled through ActivateInteractions and DeactivateInteractions. The button's
 * atlas is loaded and unloaded by content name.
 */
using UnityEngine;

using UIMenu;
using UIAnimations;

namespace UIMenu
{
    public class StatBarBackButtonMenuContent : IMenuContent
    {
        #region Private to inspector
        [SerializeField] private UISprite spriteButtonHome;
        [SerializeField] private Collider col;
        #endregion

        #region Private fields
        /// <summary>
        /// Optional override for the back action; set by callers and consumed on the next press.
        /// </summary>
        private GameCommand exitCommand;
        #endregion

        #region Accesors
        public GameCommand ExitCommand
        {
            get { return exitCommand; }
            set { exitCommand = value; }
        }
        #endregion
        
        #region IMenuContent methods
        protected override void InternalUnLoadTexture ()
        {
            AtlasLoader.UnloadContent("StatBarBackButtonMenuContent");
        }

        protected override void InternalLoadTexture ()
        {
            AtlasLoader.LoadContent("StatBarBackButtonMenuContent", OnTextureLoadRequestCompleted);
        }
        
        protected override void InternalInitialize ()
        {
        }
        
        protected override void InternalActivate ()
        {
            this.gameObject.SetActive(true);
            spriteButtonHome.alpha = 1.0f;
            EnableButton();
        }
        
        protected override void InternalDeactivate ()
        {
            this.gameObject.SetActive(false);
            DisableContent();
        }
        
        protected override void InternalInitialDeactivate ()
        {
            // Unlike InternalDeactivate, this leaves the GameObject's active state alone and only
            // hides the sprite and disables the collider.
            DisableContent();
        }

        private void DisableContent ()
        {
            spriteButtonHome.alpha = 0;
            DisableButton();
        }
       
        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "StatBarBackButtonMenuContent";
            }
            contentId = contentIdName.GetHashCode();
        }
        #endregion

        #region OnClick Events
        public void OnButtonUndoPressed()
        {
            // Presses are ignored while the menu reports an operation in execution.
            if (!UIController.Menu.InExecution())
            {
                GameFXManager.Instance.Play("backClick");
                if (exitCommand != null)
                {
                    // The command is copied and the field cleared before Execute, so it runs at
                    // most once. If Execute sets a new ExitCommand, that new one is kept for the
                    // next press.
                    GameCommand c = exitCommand;
                    exitCommand = null;
                    c.Execute();
                }
                else
                {
                    // With no command set, the button falls back to the menu's undo stack.
                    UIController.Menu.UndoContents();
                }
             
            }
        }
        #endregion

        #region Unoder Methods
        /// <summary>
        /// Drops the command and sprite references after the base cleanup; the collider reference
        /// is kept.
        /// </summary>
        public override void Dealloc()
        {
            base.Dealloc();
            exitCommand = null;
            spriteButtonHome = null;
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
    }
}
