/*
 * A choose popup that puts an icon beside its yes and no buttons. SetParameters casts the generic
 * parameters to the icon variant and pushes each field through the base setters and this class's
 * button-sprite setters, which record atlas names. InternalUpdateSprite later resolves those names
 * into atlases for the button icons that have a sprite. The content id is hashed from
 * contentIdName instead of a fixed string.
 */
using UnityEngine;
using FootballManagement;
using StaticConf;

namespace UIMenu
{
	public class PopupMessageChooseWithIcon : PopupMessageChoose
	{
		[SerializeField]
		protected UISprite buttonYesIcon;

		[SerializeField]
		protected UISprite buttonNoIcon;

		[SerializeField]
		private UISprite littleIcon;

		//Images
		private string atlasNameYesIcon;
		private string atlasNameNoIcon;

		public override void SetParameters( PopUpParameters param )
		{
			// The parameters must be a PopupMessageChooseWithIconParam; for any other type the
			// `as` cast gives null and the field reads below throw.
			PopupMessageChooseWithIconParam parameters = param as PopupMessageChooseWithIconParam;

			//SET CALLBACK
			OnPopUpPressed = parameters.onPopUpPressed;

			//SET VALUES
			SetMessage( parameters.message );
			SetLabelName( parameters.labelName );
			SetButtonYesLabel( parameters.yesLabel );
			SetButtonNoLabel( parameters.noLabel );
			SetYesButtonSprite( parameters.spriteNameYesIcon, parameters.atlasNameYesIcon );
			SetNoButtonSprite( parameters.spriteNameNoIcon, parameters.atlasNameNoIcon );
			SetSpriteIcon( parameters.iconName, parameters.atlasName );
			SetLabelPrice( parameters.labelPriceName );
			SetSpritePrice( parameters.iconPriceName, parameters.atlasIconPriceName );
			SetCallback( parameters.callBackYes, parameters.callBackNo );
			SetEnabledButtons( parameters.yesEnabled, parameters.noEnabled, parameters.okEnabled );
			SetLittleIconHidden( parameters.disableLittleIcon );
		}

		protected void SetLittleIconHidden( bool val )
		{
			littleIcon.enabled = !val;
		}

		protected void SetYesButtonSprite( string spriteName, string atlasName )
		{
			atlasNameYesIcon = atlasName;
			buttonYesIcon.spriteName = spriteName;
			// An empty sprite name hides the icon through zero alpha; a null name is not equal to
			// string.Empty and leaves it visible.
			buttonYesIcon.alpha = ( spriteName == string.Empty ) ? 0f : 1f;
			// Places the icon half the label's width plus xPadding from the label's x, keeping its
			// own y and zeroing z; e.g. label x 10, width 100, padding 20 gives 10 + 50 + 20 = 80.
			buttonYesIcon.transform.localPosition = new Vector3( buttonYesLabel.transform.localPosition.x + ( buttonYesLabel.localSize.x / 2 ) + this.xPadding, buttonYesIcon.transform.localPosition.y, 0f );
		}

		protected void SetNoButtonSprite( string spriteName, string atlasName )
		{
			atlasNameNoIcon = atlasName;
			buttonNoIcon.spriteName = spriteName;
			buttonNoIcon.alpha = ( spriteName == string.Empty ) ? 0f : 1f;
			buttonNoIcon.transform.localPosition = new Vector3( buttonNoLabel.transform.localPosition.x + ( buttonNoLabel.localSize.x / 2 ) + this.xPadding, buttonNoIcon.transform.localPosition.y, 0f );

		}

		protected override void RegisterMenuContentId()
		{
			contentId = contentIdName.GetHashCode();
		}

		/// <summary>
		/// A button with no sprite name, or with no atlas name recorded by its setter, keeps its
		/// current atlas.
		/// </summary>
		protected override void InternalUpdateSprite()
		{
			//GET ATLAS ICON
			if( buttonYesIcon.spriteName != string.Empty && atlasNameYesIcon != null )
				buttonYesIcon.atlas = UIAtlasComponent.Instance.GetAtlas( atlasNameYesIcon );
			
			if( buttonNoIcon.spriteName != string.Empty && atlasNameNoIcon != null )
				buttonNoIcon.atlas = UIAtlasComponent.Instance.GetAtlas( atlasNameNoIcon );
		}
	}
}
