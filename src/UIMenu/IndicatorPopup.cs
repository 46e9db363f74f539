using UnityEngine;
using System.Collections.Generic;
using LifeEvents;

namespace UIMenu
{
	/// <summary>
	/// Event popup that places a pooled arrow over an on-screen target for pages keyed in the
	/// indicators map.
	/// </summary>
	public class IndicatorPopup : BasePopupEvent 
	{
        // Indicators data
        [SerializeField] private Dictionary<int, IndicatorInfo> indicators;
        private IndicatorInfo currIndicatorInfo;

        private GameObject currIndicatorGO;
        UIIndicatorManagedObject uiIndicator;

        public override void SetParameters(PopUpParameters param)
        {
            base.SetParameters( param ); 
			// Repeats the cast done by the base class, so popupParams is the same as after
			// base.SetParameters.
			popupParams		= param as PopupEventParam;
			if (popupParams != null)
			{
				// Indicators
				indicators		= popupParams.indicators;

			}
		}
		
		/// <summary>
		/// Overrides the base activation, so the popup's own NextPage shows the first page and sets
		/// up its indicator.
		/// </summary>
		protected override void InternalPopUpActivate()
		{
			// Actualizar las etiquetas (Textos e idconos también)
			SetChoices();
			NextPage();
			// Se activa el GameObjeto del popup. La Animación Start puesta dispara el efecto de entrada.
			gameObject.SetActive(true);
		}

		//-----------------
        //	PAGES
        //-----------------

		/// <summary>
		/// Avanza una página y actualiza su indicador y sus botones.
		/// </summary>
		protected new void NextPage()
		{			
            // Si hay un indicador en la página previa, ocultarlo.
            if (indicators.ContainsKey(pageIdx - 1) && currIndicatorGO != null && uiIndicator != null)
            {
                uiIndicator.PlayExitingAnimation();
                currIndicatorGO.SetActive(false);
            }

            // Si la página actual tiene Indicador, ponerlo.
            if (indicators.ContainsKey(pageIdx))
            {
                // Page keys are zero-based page indices, compared with pageIdx before it is
                // incremented.
                currIndicatorInfo = indicators[pageIdx];
                
                // Poner y activar la señal de indicación en el botón principal.
                GetAndSetupIndicatorObj(currIndicatorInfo);
                uiIndicator.PlayEnteringAnimation();
                currIndicatorGO.SetActive(true);
            }

            // Actualizar el mensaje del popup
            string message = string.Empty;
            string pageTitle = string.Empty;

            // The page's title and text are shown as the base class shows them, the text through
            // the typewriter.
            eventInfo.Customization.GetPage(pageIdx, ref pageTitle, ref message);
            titleLabel.text = pageTitle;
            descriptionLabel.text = message;
            SetTypewriterText(message);

            // Actualizar los botones
            ActivateChoicesButton(false);
            ActivateNextButton(false);

            if (pageIdx < eventInfo.Customization.PageCount - 1)
            {
                ActivateNextButton(true);
            }
            else
            {
                ActivateChoicesButton(true);
            }

            ++pageIdx;
		}

        public new void NextPressed()
        {
            NextPage();

            GameFXManager.Instance.Play("popupIn");
        }

        public new void OkPressed()
        {
            bool closing = !SkipTyperAnim();
            base.OkPressed();
            // The arrow goes back to the pool only when the press closes the popup, not when it
            // only skipped the typewriter.
            if (closing && currIndicatorInfo != null) ReleaseCurrentIndicatorObj();
        }

        public new void YesPressed()
        {
            bool closing = !SkipTyperAnim();
            base.YesPressed();
            if (closing && currIndicatorInfo != null) ReleaseCurrentIndicatorObj();
        }

        public new void NoPressed()
        {
            bool closing = !SkipTyperAnim();
            base.NoPressed();
            if (closing && currIndicatorInfo != null) ReleaseCurrentIndicatorObj();
        }

        protected void GetAndSetupIndicatorObj(IndicatorInfo indicator)
        {
            // The arrow is fetched from the pool once and then reused for later pages by calling
            // Setup again.
            if (currIndicatorGO == null)
            {
                currIndicatorGO = MatchResourcesManager.Instance.GetObjectByID("ArrowIndicator");
                uiIndicator = currIndicatorGO.GetComponent<UIIndicatorManagedObject>();
            }
            
            uiIndicator.Setup(indicator.GetTransform(), indicator.GetIndicatorPressedCallback());
        }

        protected void ReleaseCurrentIndicatorObj()
        {
            MatchResourcesManager.Instance.ReleaseObject(currIndicatorGO);
            // Both references are cleared after release, so a later page fetches a new object.
            currIndicatorGO = null;
            uiIndicator = null;
        }
	}
}
