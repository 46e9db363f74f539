/*
 * One row of a relation list. SetInfo sets the optional icon, the title as a localisation key or
 * plain text, the press callback, the button's visibility and the slider's starting value.
 * UpdateValue later moves the slider, and a button press reports the row's team and relation type.
 */
using System;
using UnityEngine;

namespace UIMenu
{
	public class UIRelationElem : MonoBehaviour
	{
		[SerializeField]
		private UISprite icon;
		
		[SerializeField]
		private UILabelLocalized title;
		
		[SerializeField]
		private UISliderAnimation sliderValue;
		
		private Action< TeamType, TeamRelationType > onButtonUpPressed;
		
		[SerializeField]
		private GameObject button;

		[SerializeField]
		private Transform indicatorTransf;

		public Transform Indicator{ get { return this.indicatorTransf; } }

		public TeamType uiTeamType;

		public TeamRelationType uiTeamRelationType;
		
		private void Awake()
		{
			enabled = false;
		}
		public void SetInfo( string iTitle, string iSpriteIcon, float iValue, Action< TeamType, TeamRelationType> iOnButtonUpPressed, bool isUpper, bool showIcon, bool showButton )
		{	
			if( showIcon )
			{
				icon.spriteName = iSpriteIcon;
			}

			// When the label already has a dictionary key, iTitle is used as the new key, so
			// isUpper has no effect.
			if( title.dictionaryKey != string.Empty )
			{
				title.setKey( iTitle );
			}
			else
			{
				if( isUpper )
					title.text = iTitle.ToUpper();
				else
					title.text = iTitle;
			}
			
			this.onButtonUpPressed = iOnButtonUpPressed;
			this.button.SetActive( showButton );
			this.sliderValue.ValueNow = iValue;
		}
		
		public void UpdateValue( float iValue )
		{
			sliderValue.Value = iValue;
		}
		
		private void OnBtPressed( GameObject sender )
		{
			this.onButtonUpPressed( uiTeamType, uiTeamRelationType );
		}
		
		private void OnEnable()
		{
			sliderValue.enabled = true;
			// Becoming active re-enables the slider while this component stays disabled.
			this.enabled = false;
		}
	}
}
