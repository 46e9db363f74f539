// Stand-in for NGUI: UIScrollBar, the slider that shows and sets a scroll view's position.
using UnityEngine;

public class UIScrollBar : UISlider
{
	[SerializeField] float mSize = 1f;

	// The visible part of the content, 0 to 1.
	public float barSize
	{
		get { return mSize; }
		set { mSize = Mathf.Clamp01(value); }
	}
}
