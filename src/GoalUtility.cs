using UnityEngine;

[System.Serializable]
public class FunRectBorderGetter:ScriptableObject
{
	[SerializeField]
	AnimationCurve xCurve;
	[SerializeField]
	AnimationCurve yCurve;

	public Vector2 Evaluate (Rect iRect, float iTime)
	{
		Vector2 outPos = new Vector2 (0f, 0f);

		//clamp per x
		float window =  xCurve.Evaluate (iTime);

		// xCurve weights the x axis and yCurve weights the y axis, so each axis
		// follows its own curve between min and max.
		outPos.x = iRect.xMin * (1 - window) + window * iRect.xMax;
		float windowY = yCurve.Evaluate (iTime);
		outPos.y = iRect.yMin * (1 - windowY) + windowY * iRect.yMax;

		return outPos;
	}
}

public class GoalUtility : MonoBehaviour
{
	[SerializeField]
	Rect    goalRect;
	[SerializeField]
	Rect    goalRectIn;
	public Transform goal;
	public Transform goalKeeper;

	public FunRectBorderGetter rectBorder;
	public float axisValue = 0f;
	// Use this for initialization
	void Start ()
	{
	
	}

	void DrawSubrect (Rect iRect)
	{
		// Each subrect gets a colour ramp by index so the pieces can be told apart in the debug
		// view.
		Rect[] subRect = iRect.SubRect ();
		for (int i = 0; i < subRect.Length; i++) {
			Drawing.WireRectZYDebug (new Color (i / (float)subRect.Length, i / (float)subRect.Length, 0f), subRect [i], axisValue);
		}
	}

	void DrawSubrect (Rect iRect, Rect iRectIn)
	{
		Rect[] subRect = RectUtility.SubRect (iRect, iRectIn);
		for (int i = 0; i < subRect.Length; i++) {
			Drawing.WireRectZYDebug (new Color (i / (float)subRect.Length, 0f, i / (float)subRect.Length, 1f), subRect [i], axisValue);
		}
	}
	// Update is called once per frame
	void Update ()
	{
		// Redrawn every frame because the debug lines last only one frame.
		DrawSubrect (goalRect, goalRectIn);
	}

	void OnDrawinGizmos ()
	{
	
	}
}
