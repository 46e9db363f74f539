// Stand-in for NGUI: SpringPanel, eases a scroll view's panel to a target position in the frame loop, then runs onFinished.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	// Starts (or retargets) the spring on the panel's object.
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null)
			sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Transform t = transform;
		UIPanel mPanel = GetComponent<UIPanel>();
		UIScrollView mDrag = GetComponent<UIScrollView>();
		Vector3 before = t.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - (float)System.Math.Exp(-strength * Time.deltaTime));
		bool done = (after - target).sqrMagnitude < 0.01f;
		if (done)
			after = target;
		Vector3 offset = after - before;
		t.localPosition = after;
		if (mPanel != null)
		{
			Vector2 co = mPanel.clipOffset;
			co.x -= offset.x;
			co.y -= offset.y;
			mPanel.clipOffset = co;
		}
		if (mDrag != null)
			mDrag.UpdateScrollbars(false);
		if (done)
		{
			enabled = false;
			if (onFinished != null)
				onFinished();
		}
	}
}
