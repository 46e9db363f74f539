/*
 * Single-button message popup: PopupMessageParam carries the message, result text, sprite name and
 * three optional actions, and SetParameters routes each one to its widget or field. The button
 * action runs on press, while the activate and deactivate actions run when the enter and exit
 * animations finish. Texture loading always uses the PopupContent atlas.
 */
using UnityEngine;
using System;

namespace UIMenu
{
	public class PopupMessageParam : PopUpParameters
	{
		public Action 	callback				= null;
		public Action 	callBackOnActivate		= null;
		public Action 	callBackOnDisactivate	= null;
		public string 	message					= string.Empty;

		public string 	atlasName				= string.Empty;
		public string 	spriteName				= string.Empty;
		
		public string 	result					= string.Empty;
	}

	public class PopupMessage : IPopupContent
    {
        [SerializeField] private UILabel messageLabel = null;
		[SerializeField] private UILabel result 		= null;
		[SerializeField] private UISprite spriteIcon  = null;
		
		private Action callback				= null;
		private Action callBackOnDisactivate	= null;
		private Action callBackOnActivate		= null;

		protected override void InternalUnLoadTexture()
		{
			AtlasLoader.UnloadContent( contentIdName );
		}		
		
		protected override void RegisterMenuContentId()
		{
			// The id and name are fixed to PopupContent whatever was set before, so texture load
			// and unload always use that name.
			contentId 			= "PopupContent".GetHashCode();
			contentIdName		= "PopupContent";
		}
		
		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent(contentIdName, OnTextureLoadRequestCompleted);			
		}
		
		protected override void InternalOnLoadFinished()
        {
        }
		
		public override void SetParameters (PopUpParameters param)
		{
			PopupMessageParam popupParams 	= param as PopupMessageParam;
			
			// The parameter is read through an as cast, so it has to be a PopupMessageParam or a
			// type derived from it.
			SetCallback( 	popupParams.callback 	);
			SetMessage( 	popupParams.message 	);
			SetLabelResult(popupParams.result);
			
			SetSpritePrice( popupParams.atlasName, popupParams.spriteName );
						
			callBackOnDisactivate = popupParams.callBackOnDisactivate;		
			callBackOnActivate = popupParams.callBackOnActivate;
		}
		
		public virtual 	void SetCallback		(Action callback)
		{
			this.callback = callback;
		}
		
		public virtual 	void SetMessage			(string text)
		{
			if(messageLabel != null)
			{
				messageLabel.text = text;
			}
		}
		public virtual 	void SetLabelResult			(string text)
		{
			if(result != null)
			{
				// Result text is always shown upper-cased.
				result.text = text.ToUpper();
			}
		}
		
		protected override void InternalPopUpActivate (){
			gameObject.SetActive(true);
		}
		
		// Callbacks en las animaciones de entrada y salida
		protected override void InternalAnimationEnterFinished()
		{
			// Runs when the enter animation finishes, not at the moment the popup is activated.
			if(callBackOnActivate != null)
			{
				callBackOnActivate();
			}
		}
		
		protected override void InternalAnimationExitFinished()
		{
			// Runs when the exit animation finishes, after the popup has started closing.
			if(callBackOnDisactivate != null)
			{
				callBackOnDisactivate();
			}
		}

		protected override void InternalPopUpDeactivate ()
		{
			gameObject.SetActive(false);
		}
		
		public virtual void SetSpritePrice		(string atlasName, string spriteName)
		{
			if(spriteIcon != null)
			{
				spriteIcon.spriteName = spriteName;
			}
		}

        public void ButtonPressed()
        {
            // Runs directly, with no wait for the menu to close, and does nothing when no callback
            // was given.
            if(callback != null)
            {
                callback();
            }
        }
        public override void Dealloc()
        {
            base.Dealloc();
        }
    }
}
