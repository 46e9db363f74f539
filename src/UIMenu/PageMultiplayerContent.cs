/*
 * Multiplayer entry page. On each activation it turns off rendering of the "Player" object held by
 * MatchResourcesManager and then shows itself. Its atlas and content id both use the name
 * "PageMultiplayerContent", unless contentIdName is set in the inspector.
 */
using UnityEngine;

namespace UIMenu
{
    public class PageMultiplayerContent : IMenuContent
    {
        //-----------------------------------------------    
        protected override void InternalUnLoadTexture() { AtlasLoader.UnloadContent("PageMultiplayerContent"); }
        protected override void InternalLoadTexture() { AtlasLoader.LoadContent("PageMultiplayerContent", OnTextureLoadRequestCompleted); }

        protected override void InternalInitialize()
        {      
        }

        protected override void InternalStart()
        {            
            enabled = true;
        }
		//-----------------------------------------------
        public override void Dealloc()
        {
            base.Dealloc();            
        }
		//-----------------------------------------------
        protected override void InternalActivate()
        {
            // The player model is hidden before the page is shown.
            HidePlayer();

            gameObject.SetActive(true);

        }
		//-----------------------------------------------
		protected override void InternalDeactivate()
		{
			gameObject.SetActive( false );
		}
		//-----------------------------------------------
		protected override void InternalInitialDeactivate()
		{
		}
        //-----------------------------------------------
        protected override void RegisterMenuContentId()
        {
            if( contentIdName == string.Empty )
            {
                contentIdName = "PageMultiplayerContent";
            }

            contentId = contentIdName.GetHashCode();
        }
        //-----------------------------------------------
        private void HidePlayer()
        {
           // Takes the object registered as "Player" from the resource manager.
           GameObject player = MatchResourcesManager.Instance.GetObjectByID("Player");
           // Only rendering is switched off; the object itself stays in place.
           player.GetComponent<PlayerConfiguration>().SetRender(false);
           // Hands the object back to the manager once its render state is set.
           MatchResourcesManager.Instance.ReleaseObject(player);
        }
        //-----------------------------------------------

    }
}
