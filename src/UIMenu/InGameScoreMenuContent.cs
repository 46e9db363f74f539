/*
 * Shows the in-match score with the behaviour inherited from CommentaryScoreContent, and adds only
 * the atlas loading and the activation hooks. Initialization sets the team names and colours,
 * resets the score data and then draws it, and every activation redraws before showing.
 */
using UnityEngine;

namespace   UIMenu
{
	public class InGameScoreMenuContent : CommentaryScoreContent
	{
		#region IMenuContent members
		
		protected override void InternalUnLoadTexture() 
		{
			AtlasLoader.UnloadContent("InGameScoreMenuContent");	
		}
		
		protected override void InternalLoadTexture() 
		{
			AtlasLoader.LoadContent("InGameScoreMenuContent", this.OnTextureLoadRequestCompleted);
		}
	
		protected override void InternalInitialize()
		{
			InitTeamsNameAndColor();
			// Resets after the team setup and before UpdateUI, so the first draw shows cleared
			// data with the correct names.
			ResetData();
			UpdateUI();			
		}
	
		protected override void InternalActivate()
		{
			UpdateUI();
			gameObject.SetActive(true);
		}
		
		protected override void InternalDeactivate()
		{
			gameObject.SetActive(false);
		}
		
		protected override void RegisterMenuContentId()
		{
			if(contentIdName == string.Empty)
			{
				contentIdName = "InGameScoreMenuContent";
			}
			
			contentId = contentIdName.GetHashCode();
		}
		
		#endregion

		public override void Dealloc()
		{
			base.Dealloc();
		}
	}
}
