// Stand-in for NGUI: UICenterOnChild, springs its scroll view so the child nearest the centre of the clip region sits at
// the centre (when enabled and after each drag).
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;

	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	void OnEnable()
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (sv != null)
		{
			sv.onDragFinished -= OnDragFinished;
			sv.onDragFinished += OnDragFinished;
		}
		Recenter();
	}

	void OnDragFinished()
	{
		if (enabled)
			Recenter();
	}

	/// <summary>
	/// Unlike NGUI, Recenter is private here, and there is no onFinished callback,
	/// nextPageThreshold or CenterOn.
	/// </summary>
	void Recenter()
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (panel == null)
			return;
		Vector3[] corners = panel.worldCorners;
		Vector3 center = (corners[2] + corners[0]) * 0.5f;
		float min = float.MaxValue;
		Transform closest = null;
		Transform myTrans = transform;
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!t.gameObject.activeInHierarchy)
				continue;
			float sqrDist = (t.position - center).sqrMagnitude;
			if (sqrDist < min)
			{
				min = sqrDist;
				closest = t;
			}
		}
		mCenteredObject = closest == null ? null : closest.gameObject;
		if (closest == null)
			return;
		Transform panelTrans = panel.transform;
		Vector3 offset = panelTrans.InverseTransformPoint(closest.position) - panelTrans.InverseTransformPoint(center);
		UIScrollView sv = panel.GetComponent<UIScrollView>();
		if (sv != null)
		{
			if (!sv.canMoveHorizontally) offset.x = 0f;
			if (!sv.canMoveVertically) offset.y = 0f;
			sv.currentMomentum = Vector3.zero;
		}
		offset.z = 0f;
		SpringPanel.Begin(panel.gameObject, panelTrans.localPosition - offset, springStrength);
	}
}
