/*
 * Drives a multi-page life-event popup: SetParameters stores the event and its callbacks and
 * resets the page index, activation fills the choice buttons and shows page 0, and each
 * NextPressed advances one page. Pages before the last show only the next button; the last page
 * shows OK when the event has at most one choice, or Yes and No otherwise. A choice press first
 * finishes any running typewriter text; a later press records which button was hit, asks the menu
 * to close through OnPopUpPressed and waits for OnMenuFinished. RaiseCallback then hands the event
 * id, event info and matching choice to the caller's callback.
 */
using UnityEngine;
using System;
using LifeEvents;

// Este se dispara con botón siguiente. Página 1, 2... X veces y pasa a opción única o dupla.
// En opción, no hay botón siguiente.

namespace UIMenu
{
	public class BasePopupEvent : IPopupContent {

		/// <summary>
		/// Localization keys whose translated text is passed to TryGetChoice as the default label
		/// for each choice type.
		/// </summary>
		private const string DEFAULT_KEY_CHOICE_YES 		= "YesMessage";
		private const string DEFAULT_KEY_CHOICE_NO 			= "NoMessage";
		private const string DEFAULT_KEY_CHOICE_OK 			= "OkMessage";
		

		[SerializeField] private GameObject 		buttonNext;

		[SerializeField] private GameObject 		buttonOk;

		[SerializeField] private GameObject 		buttonYes;

		[SerializeField] private GameObject 		buttonNo;

		[SerializeField] private UILabel 			buttonOkLabel;

		[SerializeField] private UILabel 			buttonYesLabel;

		[SerializeField] private UILabel 			buttonNoLabel;

		[SerializeField] protected UILabel 			titleLabel;

		[SerializeField] protected UILabel 			descriptionLabel;
		
		[SerializeField] private UILabelLocalized 	titlePopup;

		[SerializeField] private PopupEventIconDescriptor mainIcon;

		/// <summary>
		/// Optional typewriter, enter animation and particle; each use checks for null before
		/// touching them.
		/// </summary>
		[SerializeField] private UIAnimations.UITypewriterAnimation 	textAnim			= null;

		[SerializeField] private Animation 							popupAnimEnter		= null;

		[SerializeField] private ParticleSystem 					popupParticle		= null;

		//NPC change
		bool hasChangeCharacter;

		/// <summary>
		/// Serialized bundle for the main page icon: a sprite, an optional label and an atlas id.
		/// When a page has no icon the sprite is hidden through alpha 0 rather than deactivated,
		/// and its old sprite name stays in place.
		/// </summary>
		[Serializable]
		class PopupEventIconDescriptor
		{
			[SerializeField]private UISprite 	sprite;

			[SerializeField]private UILabel 	label;

			[SerializeField]private string 		atlasId;

			public void SetIcon(string iconName, string atlasName)
			{
				if(sprite != null && !string.IsNullOrEmpty(atlasName))
				{
					// The atlas is swapped only when a name is given, so an empty atlasName keeps
					// the sprite's current atlas.
					sprite.atlas = UIAtlasComponent.Instance.GetAtlas( atlasName );
				}
				
				SetIcon(iconName);
			}
			
			public void SetIcon(string iconName)
			{
				if(sprite != null)
				{		
					if(!string.IsNullOrEmpty(iconName))
					{
						sprite.spriteName = iconName;
						sprite.alpha = 1;
					}
					else
					{
						sprite.alpha = 0;
					}
				}				
			}
			
			public void SetIconLabel(string iconLabel)
			{				
				if(label != null)
				{
					// The label's visibility follows the serialized atlasId field, not the text
					// passed in: with atlasId empty the label is hidden whatever iconLabel holds.
					if(!string.IsNullOrEmpty(atlasId) )
					{					
						label.text = iconLabel;
						label.gameObject.SetActive(true);
					}
					else
					{
						label.gameObject.SetActive(false);
					}
				}
			}

			/// <summary>
			/// Returns the sprite name currently set, or empty when no sprite is assigned; NextPage
			/// compares this before and after drawing a page.
			/// </summary>
			public string GetCharacterIconName()
			{
				if(sprite != null)
				{
					return sprite.spriteName;
				}
				
				return string.Empty;
			}
		}
		
	


		/// <summary>
		/// Records which button closed the popup; RaiseCallback picks the callback and choice from
		/// it, and NONE, the starting value, calls nothing.
		/// </summary>
		public enum BUTTON_TYPE
		{
			BUTTON_TYPE_NONE,		
			BUTTON_TYPE_YES,			
			BUTTON_TYPE_NO,				
			BUTTON_TYPE_OK,	
		}
        
        // Callbacks events
        System.Action<int> OnPopUpPressed;


		// EVENT INDEXING
		private string 			eventId;
		/// <summary>
		/// Set by SetParameters; after NextPage runs, pageIdx is one past the page on screen, that
		/// is, the index of the page a later NextPage will show.
		/// </summary>
		protected LifeEventInfo 		eventInfo;
		protected int			pageIdx;

		// Callbacks
		private Action<string, LifeEventInfo, LifeEventChoice> onOk;
		private Action<string, LifeEventInfo, LifeEventChoice> onYes;
		private Action<string, LifeEventInfo, LifeEventChoice> onNo;

		// Choices
		private LifeEventChoice choiceOk;
		/// <summary>
		/// Filled by SetChoices from eventInfo.Choices: Yes is entry 0, No is entry 1, and OK is
		/// the same choice as Yes.
		/// </summary>
		private LifeEventChoice choiceYes;
		private LifeEventChoice choiceNo;

		// Event parameter
		protected PopupEventParam popupParams;

		// Button press type
		protected BUTTON_TYPE buttonType = BUTTON_TYPE.BUTTON_TYPE_NONE;
		
		protected override void InternalUnLoadTexture()
		{
			AtlasLoader.UnloadContent( contentIdName );
		}
		
		protected override void RegisterMenuContentId()
		{
			// The content id is the hash of contentIdName and is the value passed to
			// OnPopUpPressed when a button closes the popup.
			contentId 		= contentIdName.GetHashCode();	
		}

		protected override void InternalLoadTexture()
		{
			AtlasLoader.LoadContent(contentIdName, OnTextureLoadRequestCompleted);
		}
		
		protected override void InternalOnLoadFinished()
		{
		}
		
		public override void SetParameters(PopUpParameters param)
		{
			// A parameter of another type makes the cast yield null, so the event fields,
			// callbacks and page index keep their old values.
			popupParams		= param as PopupEventParam;
			if (popupParams != null)
			{
				// Menu / Standard callbacks
				OnPopUpPressed 			= popupParams.onPopUpPressed;

				// Asign event
				eventId = popupParams.eventId;
				eventInfo		= popupParams.eventInfo;
				// Resetting to 0 makes the next activation start from the first page.
				pageIdx = 0;

				// Choice callbacks
				SetCallback(popupParams.callbackYes, popupParams.callbackNo);
			}
        }

		protected override void InternalPopUpActivate()
		{
			// Actualizar las etiquetas (Textos e idconos también)
			SetChoices();
			// NextPage reads eventInfo, so SetParameters has to run before activation.
			NextPage();
			// Se activa el GameObjeto del popup. La Animación Start puesta dispara el efecto de entrada.
			gameObject.SetActive(true);

			// While the game is paused the text is shown in full and the enter animation is held
			// on its last frame (normalizedTime 1, speed 0), so the popup appears already settled;
			// otherwise the animation plays from the start.
			if( SlowMotionManager.GetInstance.IsPaused )
			{
				if( textAnim != null )
				{
					textAnim.SkipAnimations();
				}
				
				if( popupAnimEnter != null )
				{
					// Solo se lanza la animación para el último frame
					AnimationState state	= popupAnimEnter[ popupAnimEnter.clip.name ];
					state.normalizedTime	= 1f;
					state.normalizedSpeed	= 0f;
				}
			}
			else
			{
				PlayAnimEnter();
			}
		}

		protected override void InternalPopUpDeactivate()
		{
			gameObject.SetActive(false);
		}



		//-----------------------------------------------
		//	ICONO
		//-----------------------------------------------
		private void SetPageIcons(int pageIndex)
		{
			string characterIcon 	= string.Empty;
			string interfaceIcon 	= string.Empty;

			eventInfo.Customization.GetPageIcon( pageIndex, ref characterIcon, ref interfaceIcon);

            // The interface icon name is used as the atlas name for the sprite.
            mainIcon.SetIcon( characterIcon, interfaceIcon );
			// The character icon name doubles as the localization key for the label under the
			// icon.
			mainIcon.SetIconLabel(LanguageLabelManager.Instance().GetText(characterIcon));
        }



		//-----------------------------------------------
		//	BOTONES
		//-----------------------------------------------
		protected void SetCallback(
			Action<string, LifeEventInfo, LifeEventChoice> iOnYes,
		    Action<string, LifeEventInfo, LifeEventChoice> iOnNo)
        {
			// OK and Yes share one callback, and No falls back to it when no separate No callback
			// is given, so a single callback still receives every press.
			onOk			= iOnYes;
			onYes			= iOnYes;
			onNo 			= (iOnNo != null) ? iOnNo : iOnYes;
        }
		
		protected void SetChoices()
        {
            // Preparar choices
			choiceYes 		= (eventInfo.Choices.Length > 0) ? eventInfo.Choices[0] : null;
			// With zero choices all three stay null; with one, Yes, No and OK all refer to that
			// same choice.
			choiceNo 		= (eventInfo.Choices.Length > 1) ? eventInfo.Choices[1] : choiceYes; // Si solo hay 1 escogencia, sera lo mismo
			choiceOk 		= choiceYes;
			
			string valueKey	= string.Empty;
			string valueIcon= string.Empty;

			// Only buttons whose type appears among the choices get a label; valueKey and
			// valueIcon are shared across iterations and passed by reference to each TryGetChoice
			// call.
			for(int i = 0; i < eventInfo.Choices.Length; ++i)
			{
				if(eventInfo.Choices[i].Type == LifeEvents.Choices.Yes)
				{
					eventInfo.Customization.TryGetChoice( LifeEvents.Choices.Yes, ref valueKey, ref valueIcon, LanguageLabelManager.Instance().GetText(DEFAULT_KEY_CHOICE_YES), string.Empty );
					SetChoiceButton( buttonYesLabel, null, valueKey, valueIcon );
				}
				else if(eventInfo.Choices[i].Type == LifeEvents.Choices.No)
				{
					eventInfo.Customization.TryGetChoice( LifeEvents.Choices.No, ref valueKey, ref valueIcon, LanguageLabelManager.Instance().GetText(DEFAULT_KEY_CHOICE_NO), string.Empty );
					SetChoiceButton( buttonNoLabel, null, valueKey, valueIcon );
				}
				else if(eventInfo.Choices[i].Type == LifeEvents.Choices.Ok)
				{
					eventInfo.Customization.TryGetChoice( LifeEvents.Choices.Ok, ref valueKey, ref valueIcon, LanguageLabelManager.Instance().GetText(DEFAULT_KEY_CHOICE_OK), string.Empty );
					SetChoiceButton( buttonOkLabel, null, valueKey, valueIcon );
				}
			}
		}
		
		/// <summary>
		/// The calls in SetChoices pass a null sprite, so there only the label is set, upper-cased.
		/// </summary>
		private void SetChoiceButton(UILabel uiLabel, UISprite uiIcon, string label, string icon)
		{
			if(uiLabel != null)
			{
				uiLabel.text = label.ToUpper();
			}
			
			if( uiIcon != null)
			{
				uiIcon.spriteName = icon;
			}
		}

		
		/// <summary>
		/// Avanza una página y actualiza sus textos, iconos y botones.
		/// </summary>
		protected void NextPage()
		{
			string message 			= string.Empty;
			string pageTitle		= string.Empty;
			string pageTitlePopup	= string.Empty;
			string characterIcon	= string.Empty;
			string interfaceIcon	= string.Empty;

			// Captures the icon shown before this page; at the end hasChangeCharacter becomes true
			// only when the new page's icon name is non-empty and differs from this one, and
			// NextPressed then replays the enter animation.
			string arrowIcon 		= mainIcon.GetCharacterIconName();

			eventInfo.Customization.GetPage( pageIdx, ref pageTitle, ref message, ref characterIcon, ref interfaceIcon, ref pageTitlePopup );

			titleLabel.text 		= pageTitle;
			descriptionLabel.text 	= message;

			if(titlePopup != null)
			{
				titlePopup.text 	= pageTitlePopup;
			}
			
			SetPageIcons( pageIdx );
            ActivateChoicesButton( false );
			ActivateNextButton( false );

			// Example with PageCount 3: pageIdx 0 and 1 show the next button, pageIdx 2 shows the
			// choice buttons; a single-page event goes straight to the choices.
			if( pageIdx < eventInfo.Customization.PageCount - 1)
			{
				ActivateNextButton( true );
			}
			else
			{
				ActivateChoicesButton( true );	
			}

			// Incremented after drawing, so pageIdx now names the following page.
			++pageIdx;
			
			SetTypewriterText( message );

			// NPC Change
			hasChangeCharacter	= (mainIcon.GetCharacterIconName() != string.Empty && mainIcon.GetCharacterIconName() != arrowIcon);
		}
		
		protected void ActivateNextButton(bool activate)
		{
			if(buttonNext != null)
			{
				buttonNext.SetActive(activate);
			}
		}
		
		protected void ActivateChoicesButton(bool activate)
		{
			// Zero or one choice uses the single OK button; two or more use Yes and No. With
			// activate false all three end up hidden whatever the count.
			if(eventInfo.Choices.Length <= 1)
			{
				if(buttonYes != null)							buttonYes.SetActive( false );
				if(buttonNo != null)							buttonNo.SetActive( false );

				if(buttonOk != null) 							buttonOk.SetActive( activate );
			}
			else
			{
				if(buttonYes != null)							buttonYes.SetActive( activate );
				if(buttonNo != null)							buttonNo.SetActive( activate );
				
				if(buttonOk != null) 							buttonOk.SetActive( false );
			}

		}
		
		/// <summary>
		/// Advances a page, replays the enter animation only when the character icon changed, then
		/// plays the popupIn effect.
		/// </summary>
		public void NextPressed()
		{
			NextPage();

			// NPC CHANGE
			if(hasChangeCharacter)
			{
				PlayAnimEnter();
			}


			GameFXManager.Instance.Play("popupIn");
		}
		
		public void OkPressed()
		{
			// A press while the typewriter still runs only completes the text; the popup stays
			// open and the button must be pressed again.
			if(!SkipTyperAnim())
			{
				// The callback is deferred until the menu reports it has finished closing. Any
				// earlier subscription is removed first, so only one is ever held.
				UIController.Menu.OnMenuFinished -= RaiseCallback;
				UIController.Menu.OnMenuFinished += RaiseCallback;

				// Recorded here and read later by RaiseCallback to choose the OK callback and
				// choice.
				buttonType = BUTTON_TYPE.BUTTON_TYPE_OK;

				OnPopUpPressed(contentId);
			}
			else
			{
				textAnim.SkipAnimations();
			}
		}

		public void YesPressed()
		{
			// Same flow as OkPressed, tagging the press as Yes.
			if(!SkipTyperAnim())
			{
				UIController.Menu.OnMenuFinished -= RaiseCallback;
				UIController.Menu.OnMenuFinished += RaiseCallback;
				
				buttonType = BUTTON_TYPE.BUTTON_TYPE_YES;
				
				OnPopUpPressed(contentId);
			}
			else
			{
				textAnim.SkipAnimations();
			}
		}
		
		public void NoPressed()
		{
			// Same flow as OkPressed, tagging the press as No.
			if(!SkipTyperAnim())
			{
				UIController.Menu.OnMenuFinished -= RaiseCallback;
				UIController.Menu.OnMenuFinished += RaiseCallback;
				
				buttonType		= BUTTON_TYPE.BUTTON_TYPE_NO;
				
				OnPopUpPressed(contentId);
			}
			else
			{
				textAnim.SkipAnimations();
			}
		}
		
		protected void SetTypewriterText(string text)
		{
			if( textAnim != null )
			{
				textAnim.SetText( text );
				textAnim.StartAnimations();
			}
		}
		
		/// <summary>
		/// Returns true while the typewriter is still animating and false when there is no
		/// typewriter, so presses then go straight to closing.
		/// </summary>
		protected bool SkipTyperAnim()
		{
			if( textAnim != null )
			{
				return textAnim.IsAnimating();
			}
			
			return false;
		}
		
		private void PlayAnimEnter()
		{
			if(popupAnimEnter != null)
			{
				// Rewinding first restarts the clip even if it has already played.
				popupAnimEnter.Rewind();
				popupAnimEnter.Play();
			}
		}

		private void PlayParticle()
		{
			if(popupParticle != null)
			{
				popupParticle.Play();
			}
		}
		
		 /// <summary>
        /// Despues de la aparición de menú, llama al método del llamante para el evento de ok.
        /// </summary>
        private void RaiseCallback(string requestid)
        {
            // Unsubscribing first means the handler runs once per press, even if OnMenuFinished
            // fires again for later menus.
            UIController.Menu.OnMenuFinished -= RaiseCallback;

            // BUTTON_TYPE_NONE matches no case, so nothing is called; each case also skips a null
            // callback.
            switch (buttonType)
			{
			case BUTTON_TYPE.BUTTON_TYPE_OK:
				if(onOk != null) onOk(eventId, eventInfo, choiceOk);
				break;

			case BUTTON_TYPE.BUTTON_TYPE_YES:
				if(onYes != null) onYes(eventId, eventInfo, choiceYes); // choices[0]
				break;
			case BUTTON_TYPE.BUTTON_TYPE_NO:
				if(onNo != null) onNo(eventId, eventInfo, choiceNo); // choices[1]
				break;
			}
        }
	}
}
