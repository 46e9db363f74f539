/*
 * Scrolls a parent NGUI UIScrollView so that a chosen child lands at the panel's centre, or at its
 * max or min edge midpoint. The scroll view is found lazily, and the panel's centre and edge
 * midpoints are computed from its world corners. A move shifts the panel's local position one way
 * and its clip offset the other way. The shift happens at once, or, once springMove is set, over
 * several frames in Update driven by springAnim. Disabling the component runs the pending
 * move-finished callback once.
 */
using System.Linq;
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/View On Child")]
public class UIViewChild : MonoBehaviour
{
	/// <summary>
	/// Max aligns to pointMax, the midpoint of world corners 1 and 2. Min aligns to pointMin, the
	/// midpoint of corners 0 and 3. In NGUI's corner order these are the top and bottom edge
	/// midpoints.
	/// </summary>
	public enum CenterOn
	{
		Max,
		Center,
		Min,
	}

	public UIScrollView		scrollView;
	public UIWidget			widget;
	public bool				recenter;
	public bool				reposition;
	public Vector3			widgetSize						= Vector3.zero;
	public float			springStrength					= 8.0f;
	public CenterOn			typeOfCenter					= CenterOn.Center;
	private bool			springMove;
	[SerializeField]
	private AnimationCurve	springAnim;
	private GameObject		mCenteredObject;
	private Vector3			displaceCenter;
	private Transform		panelChacedTransform;
	private Vector3			center;
	private Vector3			pointMax;
	private Vector3			pointMin;
	private Vector3			offsetCenter;
	private UIScrollView	mDrag;
	/// <summary>
	/// How many widgets of widgetSize fit across the clip region along the scroll axis. It stays 0
	/// until computed.
	/// </summary>
	private int				simultaneouslyVisibleWidgets;
	private Rect			rect							= new Rect(0, 0, 0, 0);
	private Vector2			centerForChild					= Vector2.zero;
	private System.Action	onMoveFinished;
	private float			duration;
	private Vector3			PostionToGo;
	private Vector2			ClippingOffset;

	public GameObject centeredObject { get { return mCenteredObject; } }

	void OnDragFinished()
	{
		if (reposition)
		{
		}
	}

	void Awake()
	{
		// The component starts disabled, so Update runs only while a spring move is in progress.
		enabled = false;
	}

	private void CalculateVisibleWidgets()
	{
		CalculateVisibleWidgets(widgetSize);
	}

	private void CalculateVisibleWidgets(Vector3 iWidgetSize)
	{
		if(FindDraggablePanel())
		{
			Vector2 panelSize = new Vector2(mDrag.panel.baseClipRegion.z, mDrag.panel.baseClipRegion.w);

			if (mDrag.canMoveHorizontally)
			{
				// Example: a clip region 600 wide with widgets 200 wide gives 3. Vertical
				// scrolling uses heights instead.
				simultaneouslyVisibleWidgets = Mathf.FloorToInt(panelSize.x / iWidgetSize.x);
			}
			else
			{
				simultaneouslyVisibleWidgets = Mathf.FloorToInt(panelSize.y / iWidgetSize.y);
			}
		}
	}

	public Transform ChooseBestCenterPoint(int nIdxCenteredObj, GameObject[] listObjs, Vector3 iWidgetSize)
	{
		widgetSize = iWidgetSize;
		CalculateVisibleWidgets();
		Transform child;
		
		// Example: with 10 objects and 3 visible, indices 0-2 align the first object to Max.
		// Indices 8-9 (greater than 7) align the last object to Min. Other indices are centred on
		// themselves.
		if(nIdxCenteredObj < simultaneouslyVisibleWidgets)
		{
			typeOfCenter = CenterOn.Max;
			child = listObjs[0].transform;
		}
		else if(nIdxCenteredObj > listObjs.Length - simultaneouslyVisibleWidgets)
		{
			typeOfCenter = CenterOn.Min;
			child = listObjs[listObjs.Length-1].transform;
		}
		else
		{
			typeOfCenter = CenterOn.Center;
			child = listObjs[nIdxCenteredObj].transform;
		}

		return child;
	}

	public void Recenter()
	{
		if(FindDraggablePanel())
		{
			CalculatePanelCenter();
			
			float min = float.MaxValue;
			Transform closest = null;
			Transform myTrans = transform;
			
			for(int i = 0, imax = myTrans.childCount; i < imax; ++i)
			{
				Transform t = myTrans.GetChild(i);
				// offsetCenter allows for momentum, so the chosen child is the one nearest where
				// scrolling would have settled.
				float sqrDist = Vector3.SqrMagnitude(t.position - offsetCenter);
				
				if(sqrDist < min)
				{
					min = sqrDist;
					closest = t;
				}
			}

			if(closest != null)
			{
				RecenterOnTrasform(closest, panelChacedTransform, typeOfCenter);
			}
			else
			{
				mCenteredObject = null;
			}
		}
	}

	public void CenterTo(Transform child, System.Action iOnMoveFinished)
	{
		if(FindDraggablePanel())
		{
			// Once set, springMove stays true, so every later move also animates.
			springMove					= true;
			onMoveFinished				= iOnMoveFinished;
			ExecuteMove(child);
		}
	}

	private void ExecuteMove(Transform child)
	{
		CalculatePanelCenter();
		RecenterOnTrasform(child, panelChacedTransform, typeOfCenter);
	}

	public void CenterTo(Transform child)
	{
		if(FindDraggablePanel())
		{
			ExecuteMove(child);
		}
	}

	private bool ChildIsOutOfPanel(Transform child, float xDis, float yDis)
	{
		return ChildIsOutOfPanel(child, xDis, yDis, widgetSize);
	}

	private bool ChildIsOutOfPanel(Transform child, float xDis, float yDis, Vector3 iWidgetSize)
	{
		bool childOverlap;
		bool childInside;
			
		// The panel rect is scaled by xDis and yDis around the clip centre shifted by clipOffset.
		// For example, 0.5 halves the width. The method returns true only for a child that partly
		// overlaps; a child fully outside or fully inside gives false.
		Rect panelRect						= UIPanelRectUtil.PanelRect(mDrag);
		Vector2 clipOffset                  = panelRect.center + mDrag.panel.clipOffset;
		panelRect.height					*= yDis;
		panelRect.width 					*= xDis;
		panelRect.center					= clipOffset;

		Vector3 childSizeInPanelSpace		= panelChacedTransform.InverseTransformPoint(child.position);
		centerForChild.x					= childSizeInPanelSpace.x;
		centerForChild.y					= childSizeInPanelSpace.y;
		rect.width							= iWidgetSize.x;
		rect.height							= -iWidgetSize.y;
		rect.center							= centerForChild;

		childOverlap						= RectUtility.Intersect(panelRect, rect);
		childInside							= RectUtility.Contains(panelRect, rect);

		return childOverlap && !childInside;
	}

	public void CenterClipped(Transform child)
	{
		if(IsClipped(child))
		{
			RecenterOnTrasform(child, panelChacedTransform, CalculateBestPosition(child));
		}
	}

	public bool IsClipped(Transform child)
	{
		return IsClipped(child, 1.0f, 1.0f);
	}

	public bool IsClipped(Transform child, float xDis, float yDis)
	{
		bool bRes = false;

		if(FindDraggablePanel())
		{
			CalculatePanelCenter();
			bRes = ChildIsOutOfPanel(child, xDis, yDis);
		}

		return bRes;
	}

	/// <summary>
	/// Picks the nearest of centre, max and min. On a tie, none of the three conditions holds
	/// strictly, so the result stays Center.
	/// </summary>
	CenterOn CalculateBestPosition(Transform child)
	{
		CenterOn returnType		= UIViewChild.CenterOn.Center;
		Vector3 childSInPanelS	= panelChacedTransform.InverseTransformPoint(child.position);
		Vector3 centerInPanelS	= panelChacedTransform.InverseTransformPoint(center);
		Vector3 pMaxInPanelS	= panelChacedTransform.InverseTransformPoint(pointMax);
		Vector3 pMinInPanelS	= panelChacedTransform.InverseTransformPoint(pointMin);
		Vector3 distanceFromC	= childSInPanelS-centerInPanelS;
		Vector3 distanceFromMAX	= childSInPanelS-pMaxInPanelS;
		Vector3 distanceFromMIN	= childSInPanelS-pMinInPanelS;
		
		if(distanceFromC.sqrMagnitude < distanceFromMAX.sqrMagnitude && distanceFromC.sqrMagnitude < distanceFromMIN.sqrMagnitude)
		{
			returnType = UIViewChild.CenterOn.Center;
		}
		if(distanceFromMAX.sqrMagnitude < distanceFromC.sqrMagnitude && distanceFromMAX.sqrMagnitude < distanceFromMIN.sqrMagnitude)
		{
			returnType = UIViewChild.CenterOn.Max;
		}
		if(distanceFromMIN.sqrMagnitude < distanceFromC.sqrMagnitude  && distanceFromMIN.sqrMagnitude < distanceFromMAX.sqrMagnitude)
		{
			returnType = UIViewChild.CenterOn.Min;
		}

		return returnType;
	}

	void OnDisable()
	{
		// SpringMoving disables the component when its countdown ends, so the callback runs once
		// and is then dropped.
		if(onMoveFinished != null)
		{
			onMoveFinished();
			onMoveFinished = null;
		}
	}

	void CalculatePanelCenter()
	{
		panelChacedTransform		= mDrag.panel.cachedTransform;
		
		Vector3[] worldCorners		= mDrag.panel.worldCorners;
		center						= (worldCorners[2] + worldCorners[0]) * 0.5f;
		pointMax					= (worldCorners[1] + worldCorners[2]) * 0.5f;
		pointMin					= (worldCorners[0] + worldCorners[3]) * 0.5f;
		// Clearing currentMomentum stops the scroll view's leftover momentum from moving the panel
		// after this recentering.
		offsetCenter				= center - mDrag.currentMomentum * (mDrag.momentumAmount * 0.1f);
		mDrag.currentMomentum		= Vector3.zero;
	}
	bool FindDraggablePanel()
	{
		bool bResult											= true;
		// On the first find, OnDragFinished is hooked into the scroll view and its scrollbars. A
		// missing scroll view logs a warning and disables this component. A found scroll view with
		// no panel still returns false.
		if(mDrag == null)
		{
			mDrag												= NGUITools.FindInParents<UIScrollView>(gameObject);
			if(mDrag == null)
			{
				Debug.LogWarning(GetType() + " requires " + typeof(UIScrollView) + " on a parent object in order to work", this);
				enabled											= false;
				bResult											= false;
			}
			else
			{
				mDrag.onDragFinished							= OnDragFinished;
				
				if(mDrag.horizontalScrollBar != null)
				{
					mDrag.horizontalScrollBar.onDragFinished	= OnDragFinished;
				}
				if(mDrag.verticalScrollBar != null)
				{
					mDrag.verticalScrollBar.onDragFinished		= OnDragFinished;
				}
				
				bResult											= true;
			}
		}
		
		if(mDrag == null || mDrag.panel == null)
		{
			bResult												= false;
		}

		return bResult;
	}

	void RecenterOnTrasform(Transform child, Transform panelChacedTransform, CenterOn iTypeOfCenter)
	{
		RecenterOnTrasform(child, panelChacedTransform, iTypeOfCenter, widgetSize);
	}

	void RecenterOnTrasform(Transform child, Transform panelChacedTransform, CenterOn iTypeOfCenter, Vector3 iWidgetSize)
	{
		mCenteredObject									= child.gameObject;
		Vector3 childSizeInPanelSpace					= panelChacedTransform.InverseTransformPoint(child.position);
		Vector3 offsetInLocalSpace						= panelChacedTransform.InverseTransformPoint(center);
		
		switch(iTypeOfCenter)
		{
		case CenterOn.Max:
			offsetInLocalSpace							= panelChacedTransform.InverseTransformPoint(pointMax);
			// Half the widget size and the clip softness are pulled inward, so the child sits just
			// inside the edge rather than with its centre on it.
			offsetInLocalSpace							-= iWidgetSize/2.0f;
			offsetInLocalSpace.x						-= mDrag.panel.clipSoftness.x;
			offsetInLocalSpace.y						-= mDrag.panel.clipSoftness.y;
			break;
			
		case CenterOn.Min:
			offsetInLocalSpace							= panelChacedTransform.InverseTransformPoint(pointMin);
			offsetInLocalSpace							+= iWidgetSize/2.0f;
			offsetInLocalSpace.x						+= mDrag.panel.clipSoftness.x;
			offsetInLocalSpace.y						+= mDrag.panel.clipSoftness.y;
			break;
		}
		
		Vector3 offsetFC								= childSizeInPanelSpace - offsetInLocalSpace;
		
		// Axes the scroll view cannot move along get no offset.
		if (!mDrag.canMoveHorizontally)
		{
			offsetFC.x									= 0f;
		}
		
		if (!mDrag.canMoveVertically)
		{
			offsetFC.y									= 0f;
		}
		
		offsetFC.z										= 0f;

		MovePanel(panelChacedTransform, offsetFC);
	}
		
	void Update()
	{
		SpringMoving();
		// Note that bounds are restricted on the public scrollView field, not on the found mDrag.
		scrollView.RestrictWithinBounds(true);
	}

	void SpringMoving()
	{
		// duration counts down from the curve's last key time. Each frame lerps from the current
		// values using the curve evaluated at the remaining time, so progress compounds across
		// frames.
		float dispFactor		= springAnim.Evaluate(duration);
		mDrag.panel.clipOffset	= Vector3.Lerp(mDrag.panel.clipOffset, ClippingOffset, dispFactor);
		panelChacedTransform.localPosition			= Vector3.Lerp(panelChacedTransform.localPosition, PostionToGo, dispFactor);
		duration				-= Time.deltaTime;
		
		enabled					= duration >= 0.0f;
	}

	void MovePanel(Transform panelChacedTransform, Vector3 offset)
	{
		Vector3 lastPos			= panelChacedTransform.localPosition;
		// panelDisplace equals -offset. Example: an offset of (100,0) moves the panel x by -100
		// and clipOffset.x by +100, so the clip region follows the content.
		Vector3 panelDisplace	= (panelChacedTransform.localPosition - offset) - lastPos;
		Vector2 tempClip		= mDrag.panel.clipOffset;
		tempClip.x				-= panelDisplace.x;
		tempClip.y				-= panelDisplace.y;
		
		if(springMove)
		{
			// The spring path only stores the targets and enables Update; the instant path applies
			// them now.
			duration				= springAnim.keys.Last().time;
			PostionToGo				= panelChacedTransform.localPosition - offset;
			ClippingOffset			= tempClip;

			enabled					= true;
		}
		else
		{
			mDrag.panel.clipOffset				= tempClip;
			panelChacedTransform.localPosition	= panelChacedTransform.localPosition - offset;
		}
	}
}
