// Stand-in for NGUI: UIPopupList, a drop-down list of strings; choosing an item (value) runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	// The list whose onChange is running.
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] string mSelectedItem;

	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value)
				return;
			mSelectedItem = value;
			UIPopupList prev = current;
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

	// A click on the list picks its next item.
	void OnClick()
	{
		if (!enabled || items.Count == 0)
			return;
		int i = items.IndexOf(mSelectedItem);
		value = items[(i + 1) % items.Count];
	}
}
