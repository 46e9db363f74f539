// Stand-in for NGUI: UIButton, a coloured button whose click (the "OnClick" message) runs onClick.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
	// The button being clicked while onClick runs.
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();

	// A disabled button ignores clicks.
	protected virtual void OnClick()
	{
		if (!isEnabled)
			return;
		UIButton prev = current;
		current = this;
		try
		{
			EventDelegate.Execute(onClick);
		}
		finally
		{
			current = prev;
		}
	}
}
