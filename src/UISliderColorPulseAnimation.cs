/*
 * Adds a colour pulse to the slider tween: it plays while the target is at or below
 * pulseLowerThreshold, and stops with the foreground reset to white once the target rises above
 * it.
 */
using UIAnimations;
using UnityEngine;

public class UISliderColorPulseAnimation : UISliderAnimation
{
	[SerializeField]
	private UIColorsAnimation		colorAnimation;

	public float					pulseLowerThreshold	= 0.35f;
	private bool					isAnimating;

	public override float Value
	{
		get
		{
			return slider.value;
		}

		set
		{
			// The colour reacts to the target before the tween starts.
			ColorAnimation(value);
			base.Value = value;
		}
	}
	
	public UIColorsAnimation ColorsAnimation
	{
		get
		{
			return colorAnimation;
		}
	}

	public override float ValueNow
	{
		set
		{
			oldValue		= value;
			newValue		= value;
			slider.value	= value;
			ColorAnimation(value);
		}
	}

	void ColorAnimation(float val)
	{
		// isAnimating keeps the pulse from restarting. With a threshold of 0.35, targets of 0.3
		// then 0.2 start it once, and 0.5 stops it.
		if(val <= pulseLowerThreshold && !isAnimating)
		{
			colorAnimation.ChangeAnimationState(ANIMATION_STATES.PLAY);	
			colorAnimation.PlayAnimation();
			isAnimating = true;
		}
		else if(val > pulseLowerThreshold && isAnimating)
		{
			colorAnimation.ChangeAnimationState(ANIMATION_STATES.PAUSE);
			colorAnimation.StopAnimation();
			slider.foregroundWidget.color	= Color.white;
			isAnimating						= false;
		}
	}

	void OnDestroy()
	{
		if(colorAnimation != null)
		{
			colorAnimation.StopAnimation();
		}
	}

	void OnDisable()
	{
		slider.value = newValue;
		RaiseOnStopAnimation();
	}
}
