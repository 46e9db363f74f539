/*
 * Life-event pop-up shell whose activation does nothing by itself; Show plays the pop-up sound and
 * enables the object, Hide plays only the hide sound, and deactivation disables the object.
 */
using UnityEngine;
using FootballManagement;

namespace UIMenu
{
	public class LifeEventMenuContent : IMenuContent
	{
		public LifeEventMenuContent() : base()
		{	
		}
		
		protected override void InternalInitialize()
		{
		}
		
		protected override void InternalStart()
		{
		
		}
		
		protected override void InternalUnLoadTexture()
		{
			AtlasLoader.UnloadContent("LifeEventMenuContent");
		}
		
		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent("LifeEventMenuContent", this.OnTextureLoadRequestCompleted);
		}
		
		protected override void InternalActivate()
		{
		}
		
		protected override void InternalDeactivate()
		{
			gameObject.SetActive(false);
		}
		
		protected override void RegisterMenuContentId()
		{
			if(contentIdName == string.Empty)
			{
				contentIdName = "LifeEventMenuContent";
			}
			
			contentId = contentIdName.GetHashCode();
		}
	
		private void PrepareToShow()
		{
		}
	
		/// <summary>
		/// Plays the sound before enabling the object.
		/// </summary>
		private void Show()
		{
			GameFXManager.Instance.PlayShowPopUp();
			gameObject.SetActive(true);
		}
	
		/// <summary>
		/// Leaves the object active; only InternalDeactivate disables it.
		/// </summary>
		private void Hide()
		{
			GameFXManager.Instance.PlayHidePopUp();
		}
	
		public override void Dealloc()
		{
			base.Dealloc();
		}
	}
}
