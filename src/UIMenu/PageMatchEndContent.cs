/*
 * End-of-match page. It shows a bottom-centre ad banner while active and destroys it on
 * deactivation. The end button stops the stadium ambience, plays a click, and runs the command
 * injected through SetEndMatchButtonCommand.
 */
using UnityEngine;

namespace UIMenu
{
    public class PageMatchEndContent : IMenuContent 
    {
        GameCommand endMatchButtonCmd;
        
        //-----------------------------------------------
        
        public void SetEndMatchButtonCommand(GameCommand endMatchCmd)
        {
            endMatchButtonCmd = endMatchCmd;
        }
        
		//-----------------------------------------------
        protected override void InternalActivate()
        {
            gameObject.SetActive(true);

			// Shown here and destroyed in InternalDeactivate, so each banner lasts exactly one
			// activation.
			InMobiWrapper.Instance.ShowBanner( InMobiAdPosition.BOTTOM_CENTER );
        }
		//-----------------------------------------------
		protected override void InternalDeactivate()
		{
			gameObject.SetActive( false );

			InMobiWrapper.Instance.DestroyBanner();
		}
        //-----------------------------------------------
        protected override void RegisterMenuContentId()
        {
            if( contentIdName == string.Empty )
            {
                contentIdName = "PageMatchEndContent";
            }

            contentId = contentIdName.GetHashCode();
        }
		//-----------------------------------------------
		private void OnEndPressed()
		{
			// The ambience stops and releases its clip reference before the end command runs.
			StadiumAmbienceManager.Instance.Stop( AudioSourcePlus.AudioSourceStopMode.StopAndRemoveClipReference );
            GameFXManager.Instance.Play( "playClick" );
			endMatchButtonCmd.Execute();
		}
		//-----------------------------------------------
		
    }
}
