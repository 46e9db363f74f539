// Stand-in for NGUI: UIInput, a text field shown by a label; a submit runs onSubmit with UIInput.current set.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	// The input whose onSubmit is running.
	public static UIInput current;

	public UILabel label;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	[SerializeField] string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value ?? "";
			if (label != null)
				label.text = mValue;
		}
	}

	// The field gains (true) or loses (false) the focus (the "OnSelect" message).
	protected virtual void OnSelect(bool isSelected)
	{
		if (isSelected)
			OnSelectEvent();
		else
			OnDeselectEvent();
	}

	// No on-screen keyboard here: gaining or losing the focus changes nothing else.
	protected void OnSelectEvent()
	{
	}

	protected void OnDeselectEvent()
	{
	}

	public void Submit()
	{
		UIInput prev = current;
		current = this;
		try
		{
			EventDelegate.Execute(onSubmit);
		}
		finally
		{
			current = prev;
		}
	}
}
