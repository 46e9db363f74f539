/*
 * Holds the stadium background sprite for in-game menus. Its atlas is loaded only once, and
 * SetBackground switches the sprite by stadium id.
 */
using UnityEngine;

namespace UIMenu
{
	public class InGameBackgroundContent : IMenuContent {
		[SerializeField]
        private UISprite stadiumBG;
        
        private bool textureLoaded;
		
		protected override void InternalLoadTexture()
		{
			// After the first request, later calls only run the completion callback, so the atlas
			// is requested once per instance. textureLoaded is set when the load is requested,
			// without waiting for it to finish.
			if (!textureLoaded)
			{
				// The atlas name is the content id name, which RegisterMenuContentId defaults to
				// InGameBackgroundMenuContent.
				AtlasLoader.LoadContent(this.contentIdName, OnTextureLoadRequestCompleted);
                textureLoaded = true;
			}
			else
			{
				this.OnTextureLoadRequestCompleted();
			}
		}

		protected override void InternalInitialize()
		{
		}
		
		protected override void InternalActivate()
		{
			this.gameObject.SetActive(true);
		}
		
		protected override void InternalDeactivate()
		{
			this.gameObject.SetActive(false);
		}

		protected override void InternalInitialDeactivate()
		{
		}
		
		protected override void RegisterMenuContentId()
		{
            if (this.contentIdName == string.Empty)
            {
                this.contentIdName = "InGameBackgroundMenuContent";
            }
			this.contentId = this.contentIdName.GetHashCode();
		}

		#region Dealloc
		public override void Dealloc()
		{
			base.Dealloc();
		}
		#endregion
		
		#region PrivateMethods

        public void SetBackground(string stadiumId)
        {
            // The stadium id is used directly as a sprite name in the loaded atlas.
            this.stadiumBG.spriteName = stadiumId;
        }
		#endregion
	}
}
