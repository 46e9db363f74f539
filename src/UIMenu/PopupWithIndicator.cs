using System.Collections.Generic;
using UnityEngine;
using StaticConf;

/// <summary>
/// Class managing a popup event with an indicator included.
/// </summary>
namespace UIMenu
{
	/// <summary>
	/// Event popup in which some pages point at an on-screen element through an indicator, keyed by
	/// page index.
	/// </summary>
	public class PopupWithIndicator : BasePopupEvent
	{
		[SerializeField]
		private Dictionary< int, LifeEvents.IndicatorInfo > indicators;

		private LifeEvents.IndicatorInfo currIndicatorInfo = null;

		[SerializeField]
		private UIIndicatorManagedObject uiIndicator;

		/// <summary>
		/// Sets popup event specific references,
		/// (To be called after SetReferences from BasePopupEvent).
		/// </summary>
		/// <param name="param">Popup parameters.</param>
		public override void SetParameters( PopUpParameters param )
		{
			base.SetParameters(param);

			this.popupParams = param as PopupEventParam;
			
			if( popupParams != null )
			{
				// Null params leave indicators unset, and NextPage would then throw on
				// ContainsKey.
				this.indicators = popupParams.indicators;
			}
		}

		/// <summary>
		/// Sets up next page of the event.
		/// </summary>
		protected void NextPage()
		{
			/// Checks if current page is an event popup page which has an indicator associated.
			/// If so it deactivates it.
			if( indicators.ContainsKey( pageIdx - 1 ) && uiIndicator != null )
			{
				DeactivateIndicator();
			}

			/// Checks if next page is an event popup event which has an indicator associated.
			/// If so it gets its info and activates it.
			if( indicators.ContainsKey( pageIdx ) )
			{
				currIndicatorInfo = indicators[ pageIdx ];
				
				ActivateIndicator( currIndicatorInfo );
			}

			// Must run last because it changes pageIdx, which the lookups above depend on.
			base.NextPage();
		}


		/// <summary>
		/// Actions to do when the popup activates.
		/// </summary>
		protected override void InternalPopUpActivate()
		{
			SetChoices();

			// The first call shows page pageIdx and its indicator, if it has one.
			NextPage();

			gameObject.SetActive(true);
		}

		/// <summary>
		/// Source for the callback connected to the page increase button.
		/// </summary>
		public void NextPressed()
		{
			NextPage();

			GameFXManager.Instance.Play( "popupIn" );
		}

		/// <summary>
		/// Source to the callback connected to the popup Ok button press.
		/// Last popup event page.
		/// </summary>
		public void OkPressed()
		{
			base.OkPressed();

			// Runs even when the last page had no indicator, so uiIndicator must always be
			// assigned.
			DeactivateIndicator();
		}

		/// <summary>
		/// Activates indicator.
		/// </summary>
		/// <param name="currIndicatorInfo">Indicator Info.</param>
		private void ActivateIndicator( LifeEvents.IndicatorInfo currIndicatorInfo )
		{
			uiIndicator.Setup( currIndicatorInfo.GetTransform() , currIndicatorInfo.GetIndicatorPressedCallback()  );
			
			uiIndicator.gameObject.SetActive( true );
			
			uiIndicator.PlayEnteringAnimation();
		}

		/// <summary>
		/// Deactivates current indicator.
		/// </summary>
		private void DeactivateIndicator()
		{
			// The object is deactivated right after the exit animation starts, so the animation
			// may not be seen.
			uiIndicator.PlayExitingAnimation();

			uiIndicator.gameObject.SetActive( false );
		}

		public void YesPressed()
		{
			base.YesPressed();
			
			DeactivateIndicator();
		}

		public void NoPressed()
		{
			base.NoPressed();
			
			DeactivateIndicator();
		}
	}
}
