/*
 * Menu page for the inventory closet. It loads and unloads its atlas by content name. While
 * active, it replaces the stat bar's back button command with an undo command and restores the
 * previous command on deactivation. The undo command is created in InternalInitialDeactivate, so
 * that must have run before activation, or the stat bar gets a null exit command.
 */
using UnityEngine;
using FootballManagement;

namespace UIMenu
{
    public class PageUIInventoryClosetContent : IMenuContent
    {
		private InventoryClosetUndoContentCommand m_inventoryClosetUndoContentCommand;
        private GameCommand m_prevGameCommand;
        private float m_xPaddingLabel = 20;
        
        #region Init Methods
        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("PageUIInventoryClosetContent", this.OnTextureLoadRequestCompleted);
        }

        protected override void InternalUnLoadTexture()
        {
            AtlasLoader.UnloadContent("PageUIInventoryClosetContent");
        }

        protected override void InternalInitialize()
        {
            
        }

        protected override void InternalActivate()
        {
            StatBarBackButtonMenuContent t_StatBar = UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode());
            this.m_prevGameCommand = t_StatBar.ExitCommand;
            // The previous command is saved first so InternalDeactivate can put it back.
            // Activating twice without a deactivation in between would save this page's own
            // command as the previous one.
            t_StatBar.ExitCommand = this.m_inventoryClosetUndoContentCommand;
        }

        protected override void InternalDeactivate()
        {
        	StatBarBackButtonMenuContent t_StatBar = UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode());
        	t_StatBar.ExitCommand = this.m_prevGameCommand;
            this.gameObject.SetActive(false);
        }

        protected override void InternalInitialDeactivate()
        {
            m_inventoryClosetUndoContentCommand = new InventoryClosetUndoContentCommand();
        }

        protected override void RegisterMenuContentId()
        {
            // An inspector-set name takes priority. The id is its string hash, the same scheme
            // used to fetch the stat bar with "StatBarBackButtonMenuContent".GetHashCode().
            if (this.contentIdName == string.Empty)
            {
                this.contentIdName = "PageUIInventoryClosetContent";
            }

            this.contentId = this.contentIdName.GetHashCode();
        }
        #endregion

        #region Destructor
        public override void Dealloc()
        {
        }
        #endregion
        
        /// <summary>
        /// Places a label and a sprite side by side, centred on x = 0, with m_xPaddingLabel between
        /// them, assuming centre pivots. With sprite width 40, label width 100 and padding 20, the
        /// label goes to x = -30 (spanning -80 to 20) and the sprite to x = 60 (spanning 40 to 80).
        /// </summary>
        public void AdjustSpriteOnLabel(UILabel label, UISprite sprite)
        {
            label.transform.localPosition = new Vector3(-sprite.localSize.x / 2f - m_xPaddingLabel/2f, label.transform.localPosition.y, label.transform.localPosition.z);
            sprite.gameObject.transform.localPosition = new Vector3(m_xPaddingLabel/2f + label.localSize.x / 2f, sprite.gameObject.transform.localPosition.y, sprite.gameObject.transform.localPosition.z);
        }
    }
}
