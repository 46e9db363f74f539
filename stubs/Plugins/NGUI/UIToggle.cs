// Stand-in for NGUI: UIToggle, a check box; a click (the "OnClick" message) flips value, and a change of value runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	// The toggle whose onChange is running.
	public static UIToggle current;

	public bool startsActive = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	bool mIsActive;
	bool mAwake;

	public bool value
	{
		get { return mAwake ? mIsActive : startsActive; }
		set
		{
			// A value set before the toggle wakes (on a hidden page) is the one it starts with.
			if (!mAwake)
			{
				startsActive = value;
				return;
			}
			if (mIsActive == value)
				return;
			mIsActive = value;
			UIToggle prev = current;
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
	}

	// The toggle starts as startsActive, without running onChange.
	void Awake()
	{
		mIsActive = startsActive;
		mAwake = true;
	}

	void OnClick()
	{
		if (enabled)
			value = !value;
	}
}
