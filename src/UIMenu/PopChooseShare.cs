/*
 * Popup offering three buttons: Yes, Yes with share, and No. PopChooseShareParam carries the three
 * button texts, SetParameters copies them into the labels, and the atlas is loaded and unloaded
 * under the name PopChooseShare.
 */
using UnityEngine;

namespace UIMenu
{
	public class PopChooseShareParam : PopupMessageOkParam
	{
		public string title 					= string.Empty;
		/// <summary>
		/// Defaults are localized when the parameter object is constructed, so callers only set the
		/// texts they want to change.
		/// </summary>
		public string yesLabel				= LanguageLabelManager.Instance().GetText( "YesMessage" );
		public string yesShareLabel			= LanguageLabelManager.Instance().GetText( "YesMessageShare" );
		public string noLabel				= LanguageLabelManager.Instance().GetText( "NoMessage" );
	}

	public class PopChooseShare : IPopupContent
	{
		[SerializeField] private UILabel 	title	= null;
		[SerializeField] private UILabel 	yesLabel= null;
		[SerializeField] private UILabel 	yesShareLabel= null;
		[SerializeField] private UILabel 	noLabel	= null;

		protected override void InternalInitialize()
		{
		}

		public override void SetParameters(PopUpParameters param)
		{
			// A direct cast, so a parameter of any other type throws InvalidCastException instead
			// of being ignored.
			PopChooseShareParam popParam  = (PopChooseShareParam)param;
			yesLabel.text				  = popParam.yesLabel;
			yesShareLabel.text			  = popParam.yesShareLabel;
			noLabel.text				  = popParam.noLabel;
		}
		
		protected override void InternalStart()
		{			
		}

		protected override void InternalUnLoadTexture()
		{
			AtlasLoader.UnloadContent("PopChooseShare");
		}
		
		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent("PopChooseShare", OnTextureLoadRequestCompleted);
		}

		protected override void InternalPopUpActivate ()
		{
			gameObject.SetActive(true);
		}

		protected override void InternalPopUpDeactivate ()
		{
			gameObject.SetActive(false);
		}

		protected override void RegisterMenuContentId ()
		{
			// An empty name falls back to PopChooseShare, the same name used for the atlas, before
			// the id is hashed from it.
			if(contentIdName == string.Empty)
			{
				contentIdName = "PopChooseShare"; 
			}
			contentId 		= contentIdName.GetHashCode();
		}
		
	}
}
