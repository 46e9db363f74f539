/*
 * Tweens an NGUI slider linearly from its current value to a target over duration seconds in
 * FixedUpdate. It raises a start event when the value will change and a stop event on disable,
 * which also snaps the slider to the target.
 */
using System;
using UnityEngine;

public class UISliderAnimation : MonoBehaviour
{
	[SerializeField]
	protected UISlider	slider;
	protected float		newValue;
	protected float		oldValue;
	protected float		time;
	protected float		amount;
	public float		duration						= 2.0f;
	protected float		graphicIncreaseAmount			= 0.002f;

	public event Action OnStartAnimation;
	public event Action OnStopAnimation;

	public virtual float Value
	{
		get
		{
			return slider.value;
		}

		set
		{
			time	= duration;
			
			newValue = value;
			oldValue = slider.value;
			
			if(slider.value != newValue)
			{
				RaiseOnStartAnimation();
			}
			
			enabled = true;
		}
	}

	public virtual float ValueNow
	{
		set
		{
			// Sets the slider at once, with no events and no tween.
			oldValue		= value;
			newValue		= value;
			slider.value	= value;
		}
	}

	void FixedUpdate()
	{
		if(Time.timeScale > 0.0f)
		{	
			// The first step gives oldValue. Example: old 0.2, new 1, duration 2, time 0.5 gives
			// 0.2*0.25+1*0.75=0.8.
			slider.value =  oldValue * (time / duration) + newValue * (1f - time / duration);

			// The timeScale>0 guard keeps this division from dividing by zero.
			time -= Time.fixedDeltaTime / Time.timeScale;
			enabled = time > 0.0f && slider.value != newValue;
		}
	}

	void OnDestroy()
	{
	}
	
	void OnDisable()
	{
		slider.value = newValue;
		RaiseOnStopAnimation();
	}

	protected void RaiseOnStartAnimation()
	{
		if(OnStartAnimation != null)
		{
			OnStartAnimation();
		}
	}

	protected void RaiseOnStopAnimation()
	{
		if(OnStopAnimation != null)
		{
			OnStopAnimation();
		}
	}
}
