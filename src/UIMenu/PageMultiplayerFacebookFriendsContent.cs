/*
 * Page listing Facebook friends to challenge. Each activation hides the "Player" object's
 * rendering, shows the page, and then initializes the serialized friends-challenge controller. The
 * atlas and content id both use the name "PageMultiplayerFacebookFriendsContent", unless
 * contentIdName is set in the inspector.
 */
using UnityEngine;

namespace UIMenu
{
    public class PageMultiplayerFacebookFriendsContent : IMenuContent
    {
        //-----------------------------------------------    
        [SerializeField] 
        private FacebookFriendsChallengeController m_facebookFriendsChallengeController;
        
        
        protected override void InternalUnLoadTexture() { AtlasLoader.UnloadContent("PageMultiplayerFacebookFriendsContent"); }
        protected override void InternalLoadTexture() { AtlasLoader.LoadContent("PageMultiplayerFacebookFriendsContent", OnTextureLoadRequestCompleted); }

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
            HidePlayer();

            gameObject.SetActive(true);
            
            // Runs on every activation, after the object is active, so the controller sets itself
            // up again each time the page opens.
            m_facebookFriendsChallengeController.Initialize();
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
                contentIdName = "PageMultiplayerFacebookFriendsContent";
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
