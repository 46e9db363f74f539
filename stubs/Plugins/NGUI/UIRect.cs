// Stand-in for NGUI: UIRect, the base of widgets and panels (alpha, anchors, the parent rect).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	// One edge's anchor: the transform it follows and the offset in pixels.
	[System.Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public int absolute = 0;
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();

	public abstract float alpha { get; set; }

	public abstract Vector3[] worldCorners { get; }

	public Transform cachedTransform { get { return transform; } }

	// The nearest rect on a parent object, or null.
	public UIRect parent
	{
		get
		{
			Transform t = transform.parent;
			return t == null ? null : NGUITools.FindInParents<UIRect>(t.gameObject);
		}
	}
}
