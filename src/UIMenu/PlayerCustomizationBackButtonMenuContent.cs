/*
 * A back-button content with no state of its own: activation shows its game object, and both kinds
 * of deactivation hide it through DisableContent.
 */
using UnityEngine;

namespace UIMenu
{
    public class PlayerCustomizationBackButtonMenuContent : IMenuContent
    {
	
		#region IMenuContent implementation

		protected override void InternalInitialize ()
        {
		}

		protected override void InternalActivate ()
        {
            gameObject.SetActive(true);
		}
		
		protected override void InternalDeactivate ()
        {
			DisableContent();
		}

		protected override void InternalInitialDeactivate ()
        {
			DisableContent();
		}

        private void DisableContent()
        {
			gameObject.SetActive(false);
        }
        
		protected override void RegisterMenuContentId () 
        {
            if( contentIdName == string.Empty)
            {
                // When no name is set, the default content name is
                // "PlayerCustomizationBackButtonContent", without "Menu", and the content id is
                // that string's hash.
                contentIdName = "PlayerCustomizationBackButtonContent";
            }
            contentId = contentIdName.GetHashCode();
		}

		#endregion

		public override void Dealloc ()
		{
			base.Dealloc ();
		}
	}
}
