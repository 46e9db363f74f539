using UnityEngine;
using System;
using System.Collections.Generic;
using LifeEvents;

namespace UIMenu
{
	/// <summary>
	/// Single-choice event popup where the on-screen indicator also serves as the Next and Ok
	/// button.
	/// </summary>
	public class PopupIndicatorEvent : IPopupContent
	{
		[SerializeField] private UIIndicatorManagedObject 	uiIndicator;

		// EVENT INDEXING
		private string 			eventId;
		protected LifeEventInfo 		eventInfo;
		protected int			pageIdx;

		// Choices
		protected LifeEventChoice choiceOk;

		// Event parameter
		protected PopupEventParam popupParams;

		// Button press type
		protected BasePopupEvent.BUTTON_TYPE buttonType = BasePopupEvent.BUTTON_TYPE.BUTTON_TYPE_NONE;

		// Indicators data
        private Dictionary<int, IndicatorInfo> indicators;
        private IndicatorInfo currIndicatorInfo;

        // Callbacks events
        System.Action<int> OnPopUpPressed;
		Action<string, LifeEventInfo, LifeEventChoice> onOk;

		GameObject indicatorGO;

		
		
		protected override void InternalUnLoadTexture()
		{
			AtlasLoader.UnloadContent( contentIdName );
		}
		
		protected override void RegisterMenuContentId()
		{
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
			popupParams	= param as PopupEventParam;

			if (popupParams != null)
			{
                // Menu / Standard callbacks
                OnPopUpPressed 				= popupParams.onPopUpPressed;

				// Asign event
				eventId						= popupParams.eventId;
				eventInfo					= popupParams.eventInfo;
				pageIdx						= 0;
                indicators					= popupParams.indicators;
            }
			
			// This runs outside the null check, so a parameter that is not an event parameter
			// throws here.
			onOk = popupParams.callbackYes;
		}

		protected override void InternalPopUpActivate()
		{
			// The indicator object is captured on activation. Before that, ActivateIndicator does
			// nothing.
			indicatorGO = uiIndicator.gameObject;

			// Preparar choices
			choiceOk = (eventInfo.Choices.Length > 0) ?  eventInfo.Choices[0] : null;

			NextPage();
			// Se activa el GameObjeto del popup. La Animación Start puesta dispara el efecto de entrada.
			gameObject.SetActive(true);

		}
		
		protected override void InternalPopUpDeactivate()
		{
			gameObject.SetActive(false);
		}
		

		//-----------------
		//	PAGES
		//-----------------
		
		/// <summary>
		/// Avanza una página y actualiza su indicador.
		/// </summary>
		protected void NextPage()
		{
            // Actualizar Indicador, de ser necesario
			UpdateIndicator();

			// Actualizar el mensaje del popup
			string message = string.Empty;
			string pageTitle = string.Empty;
			
			eventInfo.Customization.GetPage(pageIdx, ref message, ref pageTitle);
			
			// Actualizar el indicador
			ActivateIndicator(false);

            // The indicator stays visible on any page that has one, and on every page but the
            // last. On a last page without an entry it stays hidden, leaving nothing to press.
            if (indicators.ContainsKey(pageIdx) || pageIdx < eventInfo.Customization.PageCount - 1)
            {
			    ActivateIndicator(true);
            }


			
			++pageIdx;
		}

		void IndicatorPressed()
		{
            // pageIdx is already one past the shown page here, so the shown page is pageIdx - 1.
            if (pageIdx - 1 < eventInfo.Customization.PageCount - 1)
            {
                NextPressed();
            }
            else
            {
                OkPressed();
            }

		}
			
		public void NextPressed()
		{
			NextPage();
			
			GameFXManager.Instance.Play("popupIn");
		}
		
		public void OkPressed()
		{			
			UIController.Menu.OnMenuFinished -= RaiseCallback;
			UIController.Menu.OnMenuFinished += RaiseCallback;
			
			buttonType = BasePopupEvent.BUTTON_TYPE.BUTTON_TYPE_OK;
			
			// OnPopUpPressed is only set from event parameters; it is null otherwise.
			OnPopUpPressed(contentId);
		}
			

		protected void ActivateIndicator(bool activate)
		{
			if(indicatorGO != null)							indicatorGO.SetActive( activate );
		}
					

		/// <summary>
        /// Despues de la aparición de menú, llama al método del llamante para el evento de ok.
        /// </summary>
        private void RaiseCallback(string requestid)
        {
            UIController.Menu.OnMenuFinished -= RaiseCallback;

			// The call is not null-checked, unlike in BasePopupEvent, so a missing callbackYes
			// throws when the menu finishes.
			onOk(eventId, eventInfo, choiceOk);
        }

        private void UpdateIndicator()
        {
            // Si hay un indicador en la página previa, ocultarlo.
            if (indicators.ContainsKey(pageIdx - 1))
            {
                HideIndicator();
                uiIndicator.OnIndicatorPressed -= HideIndicator;
                uiIndicator.OnIndicatorPressed -= IndicatorPressed;
            }

            // Si la página actual tiene Indicador, ponerlo.
            if (indicators.ContainsKey(pageIdx))
            {
                currIndicatorInfo = indicators[pageIdx];

                uiIndicator.Setup(currIndicatorInfo.GetTransform(), currIndicatorInfo.GetIndicatorPressedCallback());
                // HideIndicator is added first, so the arrow hides before the page advances.
                uiIndicator.OnIndicatorPressed += HideIndicator;
                uiIndicator.OnIndicatorPressed += IndicatorPressed;
                
                // Poner y activar la señal de indicación en el botón principal.
                ShowIndicator();
            }
        }

        private void ShowIndicator()
        {
            uiIndicator.gameObject.SetActive(true);
            uiIndicator.PlayEnteringAnimation();
        }
        
        private void HideIndicator()
        {
            // The object is deactivated at once, so the exit animation may not be seen.
            uiIndicator.PlayExitingAnimation();
            uiIndicator.gameObject.SetActive(false);
        }
	}
}
