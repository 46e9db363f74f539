// Stand-in for NGUI: UIDragDropItem, an object that can be dragged (the "OnDragStart" and "OnDragEnd" messages); dropped
// on a surface it becomes that surface's child.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
	// The parent the item has: before the drag, and after a drop the new one.
	protected Transform mParent;
	bool mDragging = false;

	void OnDragStart()
	{
		if (enabled)
			OnDragDropStart();
	}

	void OnDragEnd()
	{
		if (mDragging)
			OnDragDropRelease(UICamera.hoveredObject);
	}

	protected virtual void OnDragDropStart()
	{
		mDragging = true;
		mParent = transform.parent;
	}

	// Dropped on a surface, the item becomes its child; dropped on nothing it goes back to its parent.
	protected virtual void OnDragDropRelease(GameObject surface)
	{
		mDragging = false;
		if (surface != null)
			mParent = surface.transform;
		transform.parent = mParent;
	}
}
