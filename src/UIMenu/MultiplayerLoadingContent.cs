/*
 * Shows a loading animation while blocking input: activation disables the UI colliders and plays
 * the animation, and deactivation re-enables the colliders and stops it. The atlas named after the
 * class is loaded and unloaded with the content's texture calls.
 */
using UnityEngine;

namespace UIMenu
{
    public class MultiplayerLoadingContent : IMenuContent
    {
        [SerializeField]
        private Animation m_loadingAnimation = null;

        protected override void InternalUnLoadTexture()
        {
			AtlasLoader.UnloadContent("MultiplayerLoadingContent");
        }

        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("MultiplayerLoadingContent", OnTextureLoadRequestCompleted);
        }

        protected override void InternalInitialize() 
        { 
        }

        protected override void InternalStart()
        {
            enabled = true;
        }

        public override void Dealloc()
        {
            base.Dealloc();
        }
        
        protected override void InternalActivate()
        {
            // Colliders stay disabled until InternalDeactivate runs, so every activation must be
            // matched by a deactivation or the menu stays unresponsive.
            UIController.Menu.DisableUIColliders();
            m_loadingAnimation.Play();
            gameObject.SetActive(true);
        }

        protected override void InternalDeactivate()
        {
            UIController.Menu.EnableUIColliders();
            m_loadingAnimation.Stop();
            gameObject.SetActive(false);
        }
        
        protected override void InternalInitialDeactivate()
        {
        }

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "MultiplayerLoadingContent";
            }
            contentId = contentIdName.GetHashCode();
        }
    }
}
