/*
 * Defines a single-button message popup and its parameter bag. SetParameters copies the message,
 * icon and callback into labels and sprites, recording atlas names. InternalOnLoadFinished turns
 * those names into atlases for the icon and price sprites, then calls the subclass hook. Pressing
 * OK records the button type, subscribes RaiseCallback to the menu's finish event and reports the
 * content id to the press handler. When the menu finishes, RaiseCallback unsubscribes and runs the
 * OK action.
 */
using UnityEngine;
using System;
using FootballManagement;
using StaticConf;

namespace UIMenu
{
	/// <summary>
	/// Defaults are empty strings, so an unset icon gets zero alpha and an unset atlas name is
	/// skipped when atlases are resolved.
	/// </summary>
	public class PopupMessageOkParam: PopUpParameters
	{
		public Action callBack;
		public string message = string.Empty;
		public string iconName = string.Empty;
		public string atlasName = string.Empty;
		public string labelPriceName = string.Empty;
		public string iconPriceName = string.Empty;
		public string atlasIconPriceName = string.Empty;
	}

	public class PopupMessageOk: IPopupContent
	{
		/// <summary>
		/// RaiseCallback here acts only on OK; NONE and any other value produce no action.
		/// </summary>
		public enum BUTTON_TYPE
		{
			BUTTON_TYPE_NONE = 0,
			BUTTON_TYPE_YES = 1,
			BUTTON_TYPE_NO = 2,
			BUTTON_TYPE_OK = 3
		}

		protected System.Action<int> onPopUpPressed;

		[SerializeField]
		protected GameObject buttonOk;

		[SerializeField]
		protected UILabel messageLabel;

		[SerializeField]
		private UILabel nameLabel;

		[SerializeField]
		private UISprite spriteIcon;

		[SerializeField]
		protected UILabel labelPrice;

		[SerializeField]
		protected UISprite spritePrice;

		private System.Action onOk;

		//Common variables
		protected PopupMessageOk.BUTTON_TYPE buttonType;
		protected System.Action callBackOnDisactivate;
		protected System.Action callBackOnActivate;
		/// <summary>
		/// Gap in local units added after half a label's width when a sprite is placed beside that
		/// label.
		/// </summary>
		protected float xPadding = 20f;

		//Image Module
		protected string iconAtlasName = string.Empty;
		protected string priceIconAtlasName = string.Empty;

		public System.Action<int> OnPopUpPressed
		{ 
			set{ onPopUpPressed = value; }
		}

		protected override void InternalUnLoadTexture()
		{
			AtlasLoader.UnloadContent( contentIdName );
		}

		/// <summary>
		/// Load and unload key on contentIdName, so it must be set here before InternalLoadTexture
		/// runs; hash and name come from the same string.
		/// </summary>
		protected override void RegisterMenuContentId()
		{
			contentId = "PopupContentOk".GetHashCode();
			contentIdName = "PopupContentOk";
		}

		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent( contentIdName, new Action( OnTextureLoadRequestCompleted ) );
		}
		
		protected override void InternalOnLoadFinished()
		{
			UpdateSprite();
		}

		/// <summary>
		/// The base icon and price atlases are assigned first, then the subclass hook runs.
		/// </summary>
		private void UpdateSprite()
		{
			UpdateIconSprite();
			UpdatePriceSprite();
			InternalUpdateSprite();
		}

		protected virtual void InternalUpdateSprite()
		{
			//To implement on child classes
		}

		public override void SetParameters( PopUpParameters param )
		{
			// Needs a PopupMessageOkParam; the price fields in it are not applied by this method.
			PopupMessageOkParam parameters = param as PopupMessageOkParam;
			
			//SET CALLBACK
			OnPopUpPressed = parameters.onPopUpPressed;

			//SET VALUES
			SetMessage( parameters.message );
			SetSpriteIcon( parameters.iconName, parameters.atlasName );
			SetCallback( parameters.callBack );
		}

		public virtual void SetMessage( string text )
		{
			if( messageLabel != null )
				messageLabel.text = text;
		}

		/// <summary>
		/// Null becomes empty; other text is upper-cased with the current culture.
		/// </summary>
		public virtual void SetLabelName( string text )
		{
			if( nameLabel != null )
				nameLabel.text = text == null ? string.Empty : text.ToUpper();
		}

		protected override void InternalPopUpActivate()
		{
			gameObject.SetActive( true );
		}

		protected override void InternalPopUpDeactivate()
		{
			gameObject.SetActive( false );
		}

		public virtual void SetLabelPrice( string text )
		{
			if( labelPrice != null )
				labelPrice.text = text;
		}

		public virtual void SetSpritePrice( string price, string atlasName )
		{
			this.priceIconAtlasName = atlasName;

			if( spritePrice != null )
			{
				spritePrice.spriteName = price;
				// labelPrice is read for positioning, so it must be wired whenever spritePrice is.
				spritePrice.alpha = ( price == string.Empty )? 0f : 1f;
				spritePrice.transform.localPosition = new Vector3( labelPrice.transform.localPosition.x + ( labelPrice.localSize.x / 2 ) + this.xPadding, spritePrice.transform.localPosition.y, 0f );
			}
		}

		public virtual void SetSpriteIcon( string iconName, string atlasName )
		{
			this.iconAtlasName = atlasName;

			if( spriteIcon != null )
			{
				spriteIcon.spriteName = iconName;
				spriteIcon.alpha = ( iconName == string.Empty )? 0f : 1f;
			}
		}

		//IMAGE MODULE
		protected void UpdateIconSprite()
		{
			//GET ATLAS ICON
			if( iconAtlasName != string.Empty && iconAtlasName != null )
				spriteIcon.atlas = UIAtlasComponent.Instance.GetAtlas( iconAtlasName );
		}

		/// <summary>
		/// Like UpdateIconSprite, skips null or empty atlas names so the sprite keeps its current
		/// atlas.
		/// </summary>
		protected void UpdatePriceSprite()
		{
			//GET ATLAS ICON
			if( priceIconAtlasName != string.Empty && priceIconAtlasName != null )
				spritePrice.atlas = UIAtlasComponent.Instance.GetAtlas( priceIconAtlasName );
		}

		//END IMAGE MODULE

		public void SetCallback( Action iOnOk )
		{
			this.onOk = iOnOk;

			// The OK button is shown even when the action is null.
			buttonOk.SetActive( true );
		}
	
		private void OkPressed( GameObject sender )
		{
			OkPressedAction();
		}

		protected virtual void OkPressedAction()
		{
			//SET ACTION ON THE RESPONSE
			UIController.Menu.OnMenuFinished -= RaiseCallback;
			// Removing before adding keeps a single subscription even if OK is pressed twice
			// before the menu finishes.
			UIController.Menu.OnMenuFinished += RaiseCallback;
			
			this.buttonType = BUTTON_TYPE.BUTTON_TYPE_OK;
			
			//SEND THE RESULT
			onPopUpPressed.Invoke( contentId );
		}

		protected void RaiseCallback( string requestid )
		{
			// Unsubscribing first makes each press run the action at most once; requestid is not
			// read.
			UIController.Menu.OnMenuFinished -= RaiseCallback;

			switch( buttonType )
			{
				case BUTTON_TYPE.BUTTON_TYPE_NONE:
					//DO NOTHING
					break;
				// onOk may be null because SetCallback accepts a null action.
				case BUTTON_TYPE.BUTTON_TYPE_OK:
					{
						if( onOk != null )
							onOk();
					}
					break;
			}
		}

		public override void Dealloc()
		{
			base.Dealloc();
		}
	}
}
