/*
 * Static money purchase page with no logic of its own. It loads and unloads its atlas under
 * "PageMoneyIAP" and shows or hides its object on activation. Its content id is the hash of
 * contentIdName, which defaults to "PageMoneyIAP".
 */
using UnityEngine;


namespace UIMenu
{
    public class PageMoneyIAP : IMenuContent 
    {               
        /// <summary>
        /// Empty override, so the initial deactivation leaves the object as it is.
        /// </summary>
        protected override void InternalInitialDeactivate(){ }
	
		public override void Dealloc()
		{
			base.Dealloc();
		}

        protected override void InternalUnLoadTexture() { AtlasLoader.UnloadContent("PageMoneyIAP"); }
        protected override void InternalLoadTexture() { AtlasLoader.LoadContent("PageMoneyIAP", OnTextureLoadRequestCompleted); }
		
        protected override void InternalActivate()
        {
            gameObject.SetActive(true);
        }
		protected override void InternalDeactivate()
		{
			gameObject.SetActive( false );
		}
        protected override void RegisterMenuContentId()
        {
            if( contentIdName == string.Empty )
            {
                contentIdName = "PageMoneyIAP";
            }
			
            contentId = contentIdName.GetHashCode();
        }
    }
}
