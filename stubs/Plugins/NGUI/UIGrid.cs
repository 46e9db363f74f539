// Stand-in for NGUI: UIGrid, lays its children out in rows or columns of fixed-size cells.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public delegate void OnReposition();

	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	// Cells in a row (Horizontal) or column (Vertical) before a new one starts; 0 is no limit.
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	// Children laid out in name order rather than hierarchy order.
	public bool sorted = false;
	// Inactive children take no cell.
	public bool hideInactive = true;
	// Set to have the grid laid out again in the next Update.
	public bool repositionNow = false;
	public OnReposition onReposition;

	protected bool mReposition = false;

	public static int SortByName(Transform a, Transform b)
	{
		return string.Compare(a.name, b.name);
	}

	// The children that take a cell, in layout order.
	List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		Transform myTrans = transform;
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || (t && NGUITools.GetActive(t.gameObject)))
				list.Add(t);
		}
		if (sorted)
			list.Sort(SortByName);
		return list;
	}

	protected virtual void Start()
	{
		Reposition();
	}

	protected virtual void Update()
	{
		if (repositionNow || mReposition)
		{
			repositionNow = false;
			mReposition = false;
			Reposition();
		}
	}

	// Places each child at its cell: the first at (0,0), then rightwards (Horizontal) or downwards
	// (Vertical), starting a new line after maxPerLine cells. z is kept.
	public virtual void Reposition()
	{
		List<Transform> list = GetChildList();
		int x = 0;
		int y = 0;
		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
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
		if (onReposition != null)
			onReposition();
	}
}
