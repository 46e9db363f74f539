/*
 * Main menu background that just shows or hides its object. Its initial-deactivation override is
 * empty and does not call the base, so that step leaves it as it is.
 */
using UnityEngine;

namespace UIMenu
{
	public class MainBackgroundContent : IMenuContent
	{
		#region IMenuContent members
		protected override void InternalActivate()
		{
			gameObject.SetActive(true);
		}
		
		protected override void InternalDeactivate()
		{
			gameObject.SetActive(false);
		}
		
		protected override void InternalInitialDeactivate()
		{
		}
		
		protected override void RegisterMenuContentId()
		{
			if(contentIdName == string.Empty)
			{
				contentIdName = "MainBackgroundMenuContent";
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
