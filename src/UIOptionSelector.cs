/*
 * Snap-to-item selector built on an NGUI scroll view and grid. Awake caches the grid's children
 * and their widget colors. After every drag, ReCenter picks the child nearest the panel's center
 * and springs the panel onto it, raising OnSelectionChange when the selection changes.
 * SetObjectActive can grey a child out and make it unclickable, and restores its cached color when
 * reactivated.
 */
using UnityEngine;
using System;

public class UIOptionSelector : MonoBehaviour
{	
	#region constants
	
	public const float SPRING_STRENGTH = 13f; //Recomended Spring strength = 13 (changing depending on the resolution)
	
	public Color DISABLED_COL = new Color(0.5f,0.5f,0.5f,0.5f);
	
	#endregion

	#region events
	
	public event Action OnSelectionChange;
	
	#endregion
	
	#region exposed
	
	[SerializeField]
	private UIScrollView dragPanel;
	[SerializeField]
	private UIGrid grid;
	
	#endregion
	
	#region internal
	private GameObject[] mObjList;
	private Color[] mEnabledColor;
	
	private GameObject mSelectedObject;
	
	private Vector3 mGridCenterOffset;
	private Vector3 mStartingSelectorOffset;
	
	#endregion

	#region unity_callbacks
	
	void Awake ()
	{
		mStartingSelectorOffset = dragPanel.transform.localPosition;
		int objectListSize = grid.transform.childCount;
		mObjList = new GameObject[objectListSize];
		mEnabledColor = new Color[objectListSize];
		for(int i = 0; i < objectListSize; i++){
			mObjList [i] = grid.transform.GetChild (i).gameObject;
			mEnabledColor [i] = mObjList [i].GetComponent<UIWidget> ().color;
		}
		// Assigning with = replaces any drag-finished handler already set on the scroll view.
		dragPanel.onDragFinished = OnDragFinished;
		int totalElementsInRow = grid.maxPerLine > 0 ? grid.maxPerLine : 1;
		// Integer division: 5 children in one row give 5 / 2 = 2, so the offset is two cells; the
		// half-cell correction for even counts is added later in ReCenter and OnElementPressed.
		mGridCenterOffset = grid.arrangement == UIGrid.Arrangement.Horizontal ? objectListSize / (2 * totalElementsInRow) * grid.cellWidth * Vector3.right : objectListSize / (2 * totalElementsInRow) * grid.cellHeight * Vector3.down;
		ReCenter ();
		enabled = false;
	}

	void OnDestroy ()
	{
		dragPanel = null;
		for(int i= 0; i< mObjList.Length; i++){
			mObjList[i] = null;
		}
		mObjList = null;
		mEnabledColor = null;
		mSelectedObject = null;
		grid = null;
	}
	#endregion
	
	#region getters_setters
	
	public GameObject GetSelectedObject ()
	{
		return mSelectedObject;
	}

	private void SetSelectedObject (GameObject nSelection)
	{
		// Setting the same object again raises no event.
		if (mSelectedObject != nSelection) {
			mSelectedObject = nSelection;
			if (OnSelectionChange != null)
				OnSelectionChange ();
		}
	}
	
	/// <summary>
	/// Returns false when nObj is not one of the cached grid children.
	/// </summary>
	private bool SetObjectActive (GameObject nObj, bool nActive = true)
	{
		for (int i = 0; i < mObjList.Length; i++) {
			if(nObj.Equals(mObjList[i])){
				return SetObjectActive(i, nActive);
			}
		}
		return false;
	}
		
	private bool SetObjectActive (int nObjIndex, bool nActive = true)
	{
		if (nObjIndex < 0 || nObjIndex >= mObjList.Length) {
			return false;
		}
		// Inactive items show DISABLED_COL and lose their collider so they cannot be pressed;
		// reactivation restores the color read in Awake.
		mObjList [nObjIndex].GetComponent<UIWidget>().color = nActive ? mEnabledColor[nObjIndex] : DISABLED_COL;
		mObjList [nObjIndex].collider.enabled = nActive;
		return true;
	}
	#endregion

	#region private_methods

	private void OnElementPressed (GameObject nSender)
	{
		SetSelectedObject (nSender);
		Vector3 centerOffset = (grid.transform.childCount % 2 == 0) ? 
				(grid.arrangement == UIGrid.Arrangement.Horizontal ? 
				grid.cellWidth * 0.5f * Vector3.right : 
				grid.cellHeight * 0.5f * Vector3.down) : Vector3.zero;
		UpdateDragPanelPos (nSender.transform.localPosition - mGridCenterOffset + centerOffset);
	}

	private void OnDragFinished ()
	{	
		ReCenter ();
	}
	
	private void OnSpringFinished ()
	{
		
	}

	private void ReCenter ()
	{
		Transform closestChild = null;
		float closestDistance = float.MaxValue;
		float currentDistance;
		for (int i = 0; i < mObjList.Length; i++) {
			// The panel position plus the grid center offset is compared with each child's
			// position by squared distance; on a tie, the earlier child keeps the win because the
			// test is strict.
			currentDistance = Vector3.SqrMagnitude ((dragPanel.transform.localPosition + mGridCenterOffset) - mObjList [i].transform.localPosition);
			if (currentDistance < closestDistance) { 
				closestChild = mObjList [i].transform;
				closestDistance = currentDistance;
			}
		}
		SetSelectedObject (closestChild.gameObject);
		Vector3 centerOffset = (grid.transform.childCount % 2 == 0) ? 
			(grid.arrangement == UIGrid.Arrangement.Horizontal ?
			grid.cellWidth * 0.5f * Vector3.right : 
			grid.cellHeight * 0.5f * Vector3.down) : Vector3.zero;
		
		UpdateDragPanelPos (closestChild.localPosition - mGridCenterOffset + centerOffset);
	}
	
	private void UpdateDragPanelPos (Vector3 nDisplacement)
	{
		// No spring starts when the target already equals the panel position. Locked axes are
		// pinned to the position captured in Awake, and z is set to 0.
		if (!nDisplacement.Equals (dragPanel.transform.localPosition)) {
			if (!dragPanel.canMoveHorizontally) {
				nDisplacement.x = mStartingSelectorOffset.x;
			}
			if (!dragPanel.canMoveVertically) {
				nDisplacement.y = mStartingSelectorOffset.y; 
			}
			nDisplacement.z = 0f;
			SpringPanel.Begin (dragPanel.gameObject, nDisplacement, SPRING_STRENGTH).onFinished = OnSpringFinished;
		}
	}
		
	#endregion
}
