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

		// Only xCurve is sampled, and the same weight drives both axes, so results lie on the rect
		// diagonal from min to max.
		outPos.x = iRect.xMin * (1 - window) + window * iRect.xMax;
		outPos.y = iRect.yMin * (1 - window) + window * iRect.yMax;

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
			Drawing.WireRectZYDebug (new Color ((float)i / (float)subRect.Length, (float)i / (float)subRect.Length, 0f), subRect [i], axisValue);
		}
	}

	void DrawSubrect (Rect iRect, Rect iRectIn)
	{
		Rect[] subRect = RectUtility.SubRect (iRect, iRectIn);
		for (int i = 0; i < subRect.Length; i++) {
			Drawing.WireRectZYDebug (new Color ((float)i / (float)subRect.Length, 0f, (float)i / (float)subRect.Length, 1f), subRect [i], axisValue);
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
