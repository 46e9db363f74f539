/*
 * Lets the player pick a shooting foot. Activation dims both foot sprites, and a press brightens
 * the chosen one and reports Left or Right through the callback set with ButtonPressed.
 */
using System;
using UnityEngine;

namespace UIMenu
{
	public class SelectFootContent : IMenuContent
	{
		[SerializeField]
		private UISprite rightFootSprite;
		
		[SerializeField]
		private UISprite leftFootSprite;
		
		private float time = 0.0f;
		public float timeOut = 4.0f;

		/// <summary>
		/// Must be set through ButtonPressed before either button is pressed, because both handlers
		/// invoke it directly.
		/// </summary>
		private Action<FeetShoot> btPressed;

		public Action<FeetShoot> ButtonPressed
		{
			set
			{
				btPressed = value;
			}
		}
		
		
		
		protected override void InternalUnLoadTexture()
		{
			AtlasLoader.UnloadContent ("SelectFootContent");

		}
		
		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent("SelectFootContent", OnTextureLoadRequestCompleted);
		}
		
		protected override void InternalInitialize()
		{
		}

		protected override void InternalStart ()
		{
		}
		
		protected override void InternalActivate()
		{
			DeselectItems();
			gameObject.SetActive(true);
		}
		
		public void OnLeftButtonPressed()
		{
			PlayClick();
			DeselectItems();
			leftFootSprite.alpha = 1.0f;
			btPressed(FeetShoot.Left);
		}
		
		public void OnRightButtonPressed()
		{
			PlayClick();
			DeselectItems();
			rightFootSprite.alpha = 1.0f;
			btPressed(FeetShoot.Right);	
		}
		
		private void DeselectItems()
		{
			// An alpha of 0.3 marks an unselected foot, and the pressed foot is raised to full
			// alpha after this.
			leftFootSprite.alpha = rightFootSprite.alpha = 0.3f;
		}
		
		protected override void InternalDeactivate()
		{
			gameObject.SetActive(false);
		}
		
		protected override void RegisterMenuContentId()
		{
			// Falls back to the default name, and the id is the hash of that name.
			if (contentIdName == string.Empty)
			{
				contentIdName = "SelectFootContent";
			}
			
			contentId = contentIdName.GetHashCode();
		}

	}
}
