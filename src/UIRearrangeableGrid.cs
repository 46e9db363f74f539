/*
 * Extends NGUI's UIGrid with layout that callers drive from their own ordered lists. Reposition is
 * deferred until Start has run; it then lays out children sorted by name or in hierarchy order and
 * refreshes any parent scroll view. RepositionAllElements places a whole list top-down or
 * bottom-up. PositionLastElement places one new element relative to its neighbour without moving
 * the others.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Grid-style layout system.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Rearrangeable Grid")]
public class UIRearrangeableGrid : UIGrid
{
	#region Private variables
	
	private bool mStartedSG = false;
	
	#endregion

	#region Monobehaviours

	/// <summary>
	/// Start is called just before any of the Update methods is called the first time.
	/// </summary>
	private new void Start ()
	{
	    mStartedSG = true;
	    base.Start();
	}
	
	/// <summary>
	/// Update is called every frame, if the MonoBehaviour is enabled.
	/// </summary>
	private new void Update ()
	{
	    // Handles, on the first Update, a Reposition that was requested before Start.
	    if (mReposition)
	    {
	        mReposition = false;
	        Reposition();
	    }
        base.Update();
    }

	#endregion	

	#region Private methods

	private new void Reposition()
	{
		if (!mStartedSG)
		{
			mReposition = true;
			return;
		}
		
		if (sorted)
		{
			List<Transform> list = getActiveAndDisplayedChildren(transform);

			// Sort the list using the desired sorting logic
			list.Sort(SortByName);
            RepositionAllElements(list);
		}
		else 
		{
            baseReposition();
		}

		//Scroll View integration
		UIScrollView drag = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (drag != null) drag.UpdateScrollbars(true);
	}
	
	/// <summary>
	/// Reposition the grid elements in the order they are specified in the sorted List (from top down)
	/// </summary>
	public void RepositionAllElements(List<Transform> sortedList, bool topDown = true)
	{
		int x = 0;
		int y = 0;
		
        // Slots fill along a line of maxPerLine and then wrap. With Horizontal, maxPerLine 3 and
        // cells of 100 by 50, the fifth item lands at x 1, y 1: (100, -50) top-down or (-100, 50)
        // bottom-up. Vertical swaps the axes, hidden inactive items take no slot, and z is kept.
        for (int i = 0, imax = sortedList.Count; i < imax; ++i)
			{
				Transform trans = sortedList[i];

				if (!NGUITools.GetActive(trans.gameObject) && hideInactive)
					continue;

				float depth = trans.localPosition.z;
                if (topDown)
                {
                    trans.localPosition = (arrangement == Arrangement.Horizontal) ?
                        new Vector3(cellWidth * x, -cellHeight * y, depth) :
                        new Vector3(cellWidth * y, -cellHeight * x, depth);
                }
                else
                {
                    trans.localPosition = (arrangement == Arrangement.Horizontal) ?
                        new Vector3(-cellWidth * x, cellHeight * y, depth) :
                        new Vector3(-cellWidth * y, cellHeight * x, depth);
                }
				// A maxPerLine of 0 never wraps.
				if (++x >= maxPerLine && maxPerLine > 0)
				{
					x = 0;
					++y;
				}
			}
	}
	
	/// <summary>
	/// Reposition the grid elements in the order they are specified in the sorted List (from top down)
	/// </summary>
	public void RepositionAllElements(List<GameObject> sortedList, bool topDown = true)
	{
		int x = 0;
		int y = 0;
		
        for (int i = 0, imax = sortedList.Count; i < imax; ++i) {
            Transform trans = sortedList[i].transform;

            if (!NGUITools.GetActive(sortedList[i]) && hideInactive)
                continue;

            float depth = trans.localPosition.z;
            if (topDown) {
                trans.localPosition = (arrangement == Arrangement.Horizontal) ?
                    new Vector3(cellWidth * x, -cellHeight * y, depth) :
                    new Vector3(cellWidth * y, -cellHeight * x, depth);
            } else {
                trans.localPosition = (arrangement == Arrangement.Horizontal) ?
                    new Vector3(-cellWidth * x, cellHeight * y, depth) :
                    new Vector3(-cellWidth * y, cellHeight * x, depth);
            }
			
            if (++x >= maxPerLine && maxPerLine > 0) {
                x = 0;
                ++y;
            }
        }
	}
	
	public void PositionLastElement(List<GameObject> sortedList, bool topDown = true)
	{
		int lastElementIndex = sortedList.Count - 1;
        int deltaY = 0;
		int deltaX = 0;
		
		float startX = 0f;
		float startY = 0f;
		
        // Top-down the new element is last and bottom-up it is first; its neighbour is the
        // adjacent index.
        int insertIndex = (topDown)? lastElementIndex : 0;
		GameObject lastGO = sortedList[insertIndex];
		float depth = lastGO.transform.localPosition.z;
		
        // A single element goes to the origin, and an empty list throws when the element is read.
        // Unlike the full relayout, inactive elements are not skipped here.
        if (lastElementIndex > 0) {
            // maxPerLine 0 is no limit: every element stays on the first line, as in the full relayout.
            int nMaxPerLine = maxPerLine > 0 ? maxPerLine : int.MaxValue;
            int prevIndex = (topDown)? insertIndex - 1 : insertIndex + 1;
			Vector3 prevElemPosition = sortedList[prevIndex].transform.localPosition;
			startX = prevElemPosition.x;
			startY = prevElemPosition.y;
			// Offsets come from the index difference. With maxPerLine 3 and five items top-down,
			// index 4 against 3 gives deltaY 0 and deltaX 1, one cell right of the neighbour.
			// Index 3 against 2 gives deltaY 1 and deltaX -2, two cells back and one row down.
			deltaY = insertIndex/nMaxPerLine - prevIndex/nMaxPerLine;
			deltaX = insertIndex%nMaxPerLine - prevIndex%nMaxPerLine;
		}

        if (topDown) {
            lastGO.transform.localPosition = (arrangement == Arrangement.Horizontal) ?
                new Vector3(startX + cellWidth * deltaX, startY - cellHeight * deltaY, depth) :
                new Vector3(startX + cellWidth * deltaY, startY - cellHeight * deltaX, depth);
        } else {
            lastGO.transform.localPosition = (arrangement == Arrangement.Horizontal) ?
                new Vector3(startX - cellWidth * deltaX, startY + cellHeight * deltaY, depth) :
                new Vector3(startX - cellWidth * deltaY, startY + cellHeight * deltaX, depth);
        }
	}

	/// <summary>
	/// Uses the same top-down layout as RepositionAllElements, over the children in hierarchy
	/// order.
	/// </summary>
	private void baseReposition()
	{
        int x = 0;
        int y = 0;

        Transform myTrans = transform;

		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);

			if (!NGUITools.GetActive(t.gameObject) && hideInactive) continue;

			float depth = t.localPosition.z;

			t.localPosition = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * x, -cellHeight * y, depth) :
				new Vector3(cellWidth * y, -cellHeight * x, depth);

			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
	
	private List<Transform> getActiveAndDisplayedChildren(Transform myTransform)
	{
        List<Transform> list = new List<Transform>();
        {
			Transform child;
			
	        for (int i = 0; i < myTransform.childCount; ++i)
	        {
	            child = myTransform.GetChild(i);
	            // The child test also rejects destroyed objects, through Unity's object truth
	            // check.
	            if (child && (!hideInactive || NGUITools.GetActive(child.gameObject)))
	                list.Add(child);
	        }
		}

		return list;
	}
	#endregion
}
