/*
 * Static gold purchase page with no logic of its own. It loads and unloads its atlas under
 * "PageGoldIAP" and shows or hides its object on activation. Its content id is the hash of
 * contentIdName, which defaults to "PageGoldIAP".
 */
using UnityEngine;


namespace UIMenu
{
    public class PageGoldIAP : IMenuContent 
    {               	
		public override void Dealloc()
		{
			base.Dealloc();
		}

        protected override void InternalUnLoadTexture() { AtlasLoader.UnloadContent("PageGoldIAP"); }
        protected override void InternalLoadTexture() { AtlasLoader.LoadContent("PageGoldIAP", OnTextureLoadRequestCompleted); }
		
        protected override void InternalActivate()
        {
            gameObject.SetActive(true);
        }
		protected override void InternalDeactivate()
		{
			gameObject.SetActive( false );
		}
		/// <summary>
		/// Empty override, so the initial deactivation does not hide the object.
		/// </summary>
		protected override void InternalInitialDeactivate()
		{
		}
        protected override void RegisterMenuContentId()
        {
            if( contentIdName == string.Empty )
            {
                contentIdName = "PageGoldIAP";
            }
			
            contentId = contentIdName.GetHashCode();
        }
    }
}
