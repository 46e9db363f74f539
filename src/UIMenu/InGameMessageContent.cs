/*
 * Wraps a UIInGameMessageManager as a menu content. It loads the atlas, initializes the manager,
 * positions messages each time the content is shown and hides them all when it is hidden. Other
 * code reaches the manager through the IngameMessageManager property.
 */
using UnityEngine;

namespace UIMenu
{
    public class InGameMessageContent : IMenuContent
    {	
        [SerializeField]
        private UIInGameMessageManager  ingameMessageManager;

        #region props
        
        #endregion

        #region MiniStadInfoContent_Methods
        public UIInGameMessageManager IngameMessageManager
        {
            get
            {
                return ingameMessageManager;
            }
        }
        #endregion

        #region Load/Unload Content
        protected override void InternalUnLoadTexture()
        {
            AtlasLoader.UnloadContent("InGameMessageContent");
        }

        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("InGameMessageContent", OnTextureLoadRequestCompleted);
        }
        #endregion

        #region MenuContent implementation

        protected override void InternalInitialize()
        {
            ingameMessageManager.Initialize();
        }

        protected override void InternalActivate()
        {
            this.gameObject.SetActive(true);
            // Message positions are set after activation, on every show.
            ingameMessageManager.SetMessagePos();
        }

        protected override void InternalDeactivate()
        {
            this.gameObject.SetActive(false);
            // Hiding the content also hides any message still on screen, so none carries over to
            // the next activation.
            ingameMessageManager.HideAllMessages();
        }

        protected override void RegisterMenuContentId()
        {
            if (this.contentIdName == string.Empty)
			{
			    this.contentIdName = "InGameMessageContent";
			}
            this.contentId = this.contentIdName.GetHashCode();
        }
        #endregion

        #region ProtectedMethods

        #endregion

        #region Dealloc
        public override void Dealloc()
        {
            // After Dealloc the IngameMessageManager property returns null.
            this.ingameMessageManager = null;
            base.Dealloc();
        }
        #endregion
    }

}
