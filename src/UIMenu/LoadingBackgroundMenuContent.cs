/*
 * Loading background that stays visible through the initial deactivation step: instead of hiding,
 * it marks itself active and enables its object, and only a normal deactivation hides it.
 */
using UnityEngine;

namespace UIMenu
{
	public class LoadingBackgroundMenuContent : IMenuContent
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
			// Keeps the active flag in step with the visible object, so later activate and
			// deactivate calls start from the shown state.
			IS_ACTIVE		= true;
			this.gameObject.SetActive(true);	
		}
		
		protected override void RegisterMenuContentId()
		{
			if(contentIdName == string.Empty)
			{
				contentIdName = "LoadingBackgroundMenuContent";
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
