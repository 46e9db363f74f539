/*
 * Snaps slider values to the nearest lower step in valueToRound, keeping the raw value as Value.
 * Init must run before Value or ValueNow is assigned, since their setters call the delegates Init
 * sets.
 */
using System;
using UnityEngine;

public class UISliderAnalogToDigital : MonoBehaviour
{
	[SerializeField] 
	private UISliderAnimation sliderAnim;

	[SerializeField] 
	private UISlider slider;
	[SerializeField] private float[] valueToRound;

	private Action<float> onUpdateValue;
	private Action<float> onUpdateValueNow;

	private float analogValue;

	public void Init()
	{
				if (sliderAnim != null) {
						onUpdateValue = UpdateSliderAnim;
						onUpdateValueNow = UpdateSliderAnimNow;
				} else {
						onUpdateValue = UpdateSlider;
						onUpdateValueNow = UpdateSlider;
				}
	}

	public float Value
	{ 
		get { return analogValue; }
		set {onUpdateValue(value); }
	}

	public float DigitalValue
	{ get { return sliderAnim.Value; } }

	private float GetDigitalValue(float iValue)
	{
		var res = iValue;
		// Example: steps {0, 0.5, 1} map 0.7 to 0.5 and 1 to 1. Values outside all steps pass
		// through unchanged.
		for (int i = 0; i < valueToRound.Length - 1; i++) {
			if (iValue >= valueToRound[i] && iValue <= valueToRound[i + 1]) {
				res = iValue >= valueToRound[i + 1] ? valueToRound[i + 1] : valueToRound[i];
			}
		}
		analogValue = iValue;
		return res;
	}

	public float ValueNow
	{ 	get { return analogValue; }
		set { onUpdateValueNow(value); }
	}

	private void UpdateSliderAnim(float iValue) 
	{
		analogValue = iValue;
		var digital = GetDigitalValue(iValue);
		sliderAnim.Value = digital;
	}

	private void UpdateSliderAnimNow(float iValue) 
	{
		analogValue = iValue;
		var digital = GetDigitalValue(iValue);
		sliderAnim.ValueNow = digital;
	}

	private void UpdateSlider(float iValue)
	{
		analogValue = iValue;
		var digital = GetDigitalValue(iValue);
		slider.value = digital;
	}
}
