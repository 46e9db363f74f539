using UnityEngine;

namespace UIMenu
{
	/// <summary>
	/// Plain show/hide content for the in-match toolkit whose texture-load condition is always
	/// false, and which registers under the name "InGameToolkitContent" rather than its class name.
	/// </summary>
	public class InGameToolkitMenuContent : IMenuContent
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
		
		/// <summary>
		/// Returns false and overrides no atlas load or unload method.
		/// </summary>
		protected override bool InternalLoadTextureCondition() 
		{
			return false;
		}
		
		protected override void RegisterMenuContentId()
		{
			if(contentIdName == string.Empty)
			{
				contentIdName = "InGameToolkitContent";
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
