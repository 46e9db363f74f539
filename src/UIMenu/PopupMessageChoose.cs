/*
 * Yes/No extension of the OK message popup. SetParameters fills the message, name, price and icon,
 * stores one action per button, then applies the yes/no/ok enabled flags, which override the
 * visibility SetCallback derived from which actions were given. A Yes or No press records the
 * button, subscribes RaiseCallback to OnMenuFinished and asks the menu to close through
 * onPopUpPressed; RaiseCallback then unsubscribes itself and runs the matching action.
 * Deactivation hides both buttons and restores clamped text overflow.
 */
using UnityEngine;
using System;

namespace UIMenu
{
	/// <summary>
	/// Parameters for PopupMessageChoose: one action and one enabled flag per button, with the Yes
	/// and No labels localized when the object is constructed.
	/// </summary>
	public class PopupMessageChooseParam: PopupMessageOkParam
    {
        public Action callBackYes   = null;
        public Action callBackNo    = null;

        public bool   noEnabled     = false;
        public bool   yesEnabled    = false;
        public bool   okEnabled    = false;

		public string labelName 	= string.Empty;
		
		public string yesLabel		= LanguageLabelManager.Instance().GetText( "YesMessage" );
		public string noLabel		= LanguageLabelManager.Instance().GetText( "NoMessage" );
         
    }

	/// <summary>
	/// Event-parameter variant carrying the same Yes/No actions and localized labels.
	/// </summary>
	public class PopupEventChooseParam: PopupEventParam
    {
        public Action callBackYes   = null;
        public Action callBackNo    = null;

		public string labelName 	= string.Empty;
		
		public string yesLabel		= LanguageLabelManager.Instance().GetText( "YesMessage" );
		public string noLabel		= LanguageLabelManager.Instance().GetText( "NoMessage" );
    }

    public class PopupMessageChoose : PopupMessageOk
    {
		[SerializeField] protected GameObject 		buttonYes   		= null;
		[SerializeField] protected GameObject		buttonNo   		= null;
		
		[SerializeField] protected UILabel			buttonYesLabel	= null;
		[SerializeField] protected UILabel			buttonNoLabel		= null;
		
		protected Action 				onYes = null;
		protected Action 				onNo = null;

        public override void SetParameters (PopUpParameters param)
        {
        	PopupMessageChooseParam popupParams 	= param as PopupMessageChooseParam;

		    OnPopUpPressed 						= popupParams.onPopUpPressed;
				
			SetMessage( 	popupParams.message 			);
			SetLabelName(popupParams.labelName);
			
			SetButtonYesLabel( popupParams.yesLabel );
			SetButtonNoLabel( popupParams.noLabel );
			
			SetSpriteIcon( popupParams.iconName, popupParams.atlasName );
			SetLabelPrice( popupParams.labelPriceName );
			SetSpritePrice( popupParams.iconPriceName, popupParams.atlasIconPriceName );
			
			SetCallback( 	popupParams.callBackYes, 
                                popupParams.callBackNo );

            // Runs after SetCallback, so a button is shown only if its flag is true; for example,
            // callBackYes set but yesEnabled false leaves Yes hidden.
            SetEnabledButtons( popupParams.yesEnabled, popupParams.noEnabled, popupParams.okEnabled );

		}

        protected void SetEnabledButtons(bool yes, bool no, bool ok)
        {
            if(buttonYes != null)                          buttonYes.SetActive( yes );
            if(buttonNo != null)                           buttonNo.SetActive( no );
            if(buttonOk != null)                           buttonOk.SetActive( ok );
        }
		
		protected void SetButtonYesLabel(string text)
		{
			if(buttonYesLabel != null)
			{
				buttonYesLabel.text = text.ToUpper();
				
				// Besides setting the upper-cased text, this clears the dictionary key of any
				// UILabelLocalized on the same object, leaving the label bound to no key.
				if(buttonYesLabel.GetComponent<UILabelLocalized>())
				{
					buttonYesLabel.GetComponent<UILabelLocalized>().dictionaryKey = null;
				}
			}
		}

		protected void SetButtonNoLabel(string text)
		{
			if(buttonNoLabel != null)
			{

				buttonNoLabel.text = text.ToUpper();
				
				if(buttonNoLabel.GetComponent<UILabelLocalized>())
				{
					buttonNoLabel.GetComponent<UILabelLocalized>().dictionaryKey = null;
				}
			}
		}

        protected override void InternalPopUpActivate()
        {
            base.InternalPopUpActivate();
			// Long messages shrink to fit while shown; deactivation puts ClampContent back.
			messageLabel.overflowMethod = UILabel.Overflow.ShrinkContent;
        }
			
		protected override void InternalPopUpDeactivate()
		{
			base.InternalPopUpDeactivate();
			
			// Both buttons start hidden on the next show until SetParameters enables them again.
			buttonYes.SetActive(false);
			buttonNo.SetActive(false);
			
			if(messageLabel != null)
			{
				messageLabel.overflowMethod = UILabel.Overflow.ClampContent;
			}
			
		}
		
		protected override void RegisterMenuContentId ()
		{
			contentId 			= contentIdName.GetHashCode();
		}
		
		public override void SetMessage			(string text)
		{
			base.SetMessage(text);
		}
		
		public override void SetLabelName			(string text)
		{
			base.SetLabelName(text);
		}
		
		public void SetCallback(Action iOnYes, Action iOnNo)
        {
			onYes			= iOnYes;
			onNo 			= iOnNo;
			
			// Each button is visible only when it has an action; SetEnabledButtons may then
			// override this.
			buttonYes.SetActive(		(onYes != null)	);
			buttonNo.SetActive(			(onNo != null)	);
        }

		private void YesPressed(GameObject sender)
		{
			YesPressedAction();
		}

		private void NoPressed(GameObject sender)
		{
			NoPressedAction();
		}

		/// <summary>
		/// Virtual, so subclasses can change what a No press does.
		/// </summary>
		protected virtual void NoPressedAction()
		{
			// continue execution
            UIController.Menu.OnMenuFinished -= RaiseCallback;
            UIController.Menu.OnMenuFinished += RaiseCallback;
				
            // Read later by RaiseCallback, once the menu reports it has finished.
            buttonType = PopupMessageOk.BUTTON_TYPE.BUTTON_TYPE_NO;

            onPopUpPressed(contentId);
		}
		

		protected virtual void YesPressedAction()
		{				
			// Continuar la ejecución de la app normalmente!
            UIController.Menu.OnMenuFinished -= RaiseCallback;
            UIController.Menu.OnMenuFinished += RaiseCallback;
                
            // Tags the press as Yes for RaiseCallback.
            buttonType = PopupMessageOk.BUTTON_TYPE.BUTTON_TYPE_YES;
				
            onPopUpPressed(contentId);
		}

        /// <summary>
        /// Despues de la aparición de menú, llama al método del llamante para el evento pulsado.
        /// </summary>
        protected void RaiseCallback(string requestid)
        {
            UIController.Menu.OnMenuFinished -= RaiseCallback;
				
            // Only Yes and No run an action here; NONE, OK or a missing action does nothing.
            if (buttonType != BUTTON_TYPE.BUTTON_TYPE_NONE)
            {
				if(buttonType == BUTTON_TYPE.BUTTON_TYPE_YES && onYes != null)
				{
					onYes();
				}
				else if(buttonType == BUTTON_TYPE.BUTTON_TYPE_NO && onNo != null)
				{
					onNo();
				}
            }
        }
        
		public override void Dealloc()
        {
            base.Dealloc();
        }
    }
}
