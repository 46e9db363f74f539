// Stand-in for NGUI: UIScrollView, moves a clipped panel over its content (the widgets under it) and keeps the content in view.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragFinished();

	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
	}

	public Movement movement = Movement.Horizontal;
	public float momentumAmount = 35f;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;
	public OnDragFinished onDragFinished;
	// The speed the content was last dragged at; a finished drag keeps none here.
	public Vector3 currentMomentum = Vector3.zero;

	UIPanel mPanel;

	public UIPanel panel
	{
		get
		{
			if (mPanel == null)
				mPanel = GetComponent<UIPanel>();
			return mPanel;
		}
	}

	public bool canMoveHorizontally
	{
		get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; }
	}

	public bool canMoveVertically
	{
		get { return movement == Movement.Vertical || movement == Movement.Unrestricted; }
	}

	// The content's extent in the panel's local space: the corners of every enabled widget under it (zero if none).
	void ContentArea(out Vector3 min, out Vector3 max)
	{
		bool any = false;
		min = max = Vector3.zero;
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
		{
			if (!w.enabled)
				continue;
			foreach (Vector3 corner in w.worldCorners)
			{
				Vector3 p = transform.InverseTransformPoint(corner);
				min = any ? Vector3.Min(min, p) : p;
				max = any ? Vector3.Max(max, p) : p;
				any = true;
			}
		}
	}

	// The clip region in the panel's local space, as min and max corners.
	void ClipArea(out Vector2 min, out Vector2 max)
	{
		Vector4 cr = panel != null ? panel.finalClipRegion : Vector4.zero;
		min = new Vector2(cr.x - cr.z * 0.5f, cr.y - cr.w * 0.5f);
		max = new Vector2(cr.x + cr.z * 0.5f, cr.y + cr.w * 0.5f);
	}

	// Moves the content by the given local offset; the clip region stays where it is.
	void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		if (panel != null)
		{
			Vector2 co = panel.clipOffset;
			co.x -= relative.x;
			co.y -= relative.y;
			panel.clipOffset = co;
		}
		UpdateScrollbars(false);
	}

	// Puts the content's top left corner at the clip region's top left corner.
	public void ResetPosition()
	{
		Vector3 bMin, bMax;
		ContentArea(out bMin, out bMax);
		Vector2 min, max;
		ClipArea(out min, out max);
		Vector3 offset = Vector3.zero;
		if (canMoveHorizontally)
			offset.x = min.x - bMin.x;
		if (canMoveVertically)
			offset.y = max.y - bMax.y;
		currentMomentum = Vector3.zero;
		if (offset.x != 0f || offset.y != 0f)
			MoveRelative(offset);
		else
			UpdateScrollbars(false);
	}

	// Brings content that has left the clip region back in (at once, or by a spring); true if it had to move.
	public bool RestrictWithinBounds(bool instant)
	{
		if (panel == null)
			return false;
		Vector3 bMin, bMax;
		ContentArea(out bMin, out bMax);
		Vector2 min, max;
		ClipArea(out min, out max);
		Vector3 offset = Vector3.zero;
		if (canMoveHorizontally)
			offset.x = ConstrainOffset(bMin.x, bMax.x, min.x, max.x, false);
		if (canMoveVertically)
			offset.y = ConstrainOffset(bMin.y, bMax.y, min.y, max.y, true);
		if (offset.sqrMagnitude < 0.0001f)
			return false;
		if (instant)
		{
			MoveRelative(offset);
			currentMomentum = Vector3.zero;
		}
		else
		{
			SpringPanel.Begin(panel.gameObject, transform.localPosition + offset, 13f);
		}
		return true;
	}

	// How far content [cMin, cMax] must move to cover the clip [min, max], or, when smaller, to sit at its
	// start (the top for a vertical axis, the left for a horizontal one).
	static float ConstrainOffset(float cMin, float cMax, float min, float max, bool fromTop)
	{
		if (cMax - cMin <= max - min)
			return fromTop ? max - cMax : min - cMin;
		if (cMin > min)
			return min - cMin;
		if (cMax < max)
			return max - cMax;
		return 0f;
	}

	// Shows the scroll position on the scroll bars: 0 at the start of the content, 1 at its end.
	public void UpdateScrollbars(bool recalculateBounds)
	{
		if (panel == null)
			return;
		Vector3 bMin, bMax;
		ContentArea(out bMin, out bMax);
		Vector2 min, max;
		ClipArea(out min, out max);
		if (horizontalScrollBar != null)
		{
			float size = bMax.x - bMin.x;
			float hidden = size - (max.x - min.x);
			horizontalScrollBar.value = hidden > 0f ? (min.x - bMin.x) / hidden : 0f;
			UIScrollBar sb = horizontalScrollBar as UIScrollBar;
			if (sb != null)
				sb.barSize = size > 0f ? (max.x - min.x) / size : 1f;
		}
		if (verticalScrollBar != null)
		{
			float size = bMax.y - bMin.y;
			float hidden = size - (max.y - min.y);
			verticalScrollBar.value = hidden > 0f ? (bMax.y - max.y) / hidden : 0f;
			UIScrollBar sb = verticalScrollBar as UIScrollBar;
			if (sb != null)
				sb.barSize = size > 0f ? (max.y - min.y) / size : 1f;
		}
	}

	// The end of a drag: the content is kept in view and onDragFinished runs.
	internal void Press(bool pressed)
	{
		if (pressed)
		{
			currentMomentum = Vector3.zero;
			return;
		}
		RestrictWithinBounds(false);
		if (onDragFinished != null)
			onDragFinished();
	}
}
