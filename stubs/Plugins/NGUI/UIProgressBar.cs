// Stand-in for NGUI: UIProgressBar, a value from 0 to 1 (optionally in steps) shown by a foreground widget; a change runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public delegate void OnDragFinished();

	// The bar whose onChange is running.
	public static UIProgressBar current;

	public UIWidget foregroundWidget;
	// 0 or 1: any value; 2 or more: the value snaps to that many evenly spaced steps.
	public int numberOfSteps = 0;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public OnDragFinished onDragFinished;

	[SerializeField] float mValue = 1f;

	public float value
	{
		get
		{
			if (numberOfSteps > 1)
				return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return mValue;
		}
		set { Set(value, true); }
	}

	void Set(float val, bool notify)
	{
		float before = value;
		mValue = Mathf.Clamp01(val);
		float after = value;
		if (notify && before != after)
		{
			UIProgressBar prev = current;
			current = this;
			try
			{
				EventDelegate.Execute(onChange);
			}
			finally
			{
				current = prev;
			}
		}
		ForceUpdate();
	}

	// Shows the value: a filled sprite's fill amount follows it.
	void ForceUpdate()
	{
		UISprite sprite = foregroundWidget as UISprite;
		if (sprite != null)
			sprite.fillAmount = value;
	}
}
