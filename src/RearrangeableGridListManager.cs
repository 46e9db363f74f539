/*
 * Keeps an ordered list of item objects laid out by a UIRearrangeableGrid. Init must run before
 * any add, remove or reset, because it creates the list. Adding inserts at the head or tail and
 * positions only the new item, while removing destroys the item and lays out the rest again.
 * Activate and Deactivate toggle the grid's children and set the active state that later additions
 * copy.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * Questo componente gestisce una lista di elementi gestiti con l'uso un UIRearrangeableGrid
 */
public class RearrangeableGridListManager : MonoBehaviour
{
	[SerializeField]
	protected UIRearrangeableGrid grid;
	
	[SerializeField]
	private UIPanel clipPanel;
	
	[SerializeField]
	private Transform scrollViewTransf;
	
	private bool isActive = true;
	
	#region Propriety
	
	public UIPanel ClipPanel {
		get {
			return clipPanel;
		}
	}
	
	public Transform ScrollViewTransf {
		get {
			return scrollViewTransf;
		}
	}
	
	public List<GameObject> elementList { get; private set; }
	
	public UIGrid.Arrangement Arrangement {
		get {
			return grid.arrangement;
		}
	}
	
	public Transform GridTransform {
		get {
			return grid.transform;
		}
	}
	
	#endregion
	
	
	#region MonoBehaviours
	
	private void Awake()
	{
		enabled = false;
	}
	
	#endregion
	
	
	#region Public methods
	
	public void Init()
	{
		elementList = new List<GameObject>();
	}

	private void OnDestroy()
	{
		Destroy(grid);

		grid = null;
		
		if (elementList != null) {
			
			elementList.Clear();
			elementList = null;
		}
	}
	
	#endregion
	
	#region Activation and De-activation
	
	public void Activate() {
		
		NGUITools.SetActiveChildren(grid.gameObject, true);
		isActive = true;
	}
	
	public void Deactivate() {
		
		NGUITools.SetActiveChildren(grid.gameObject, false);
		isActive = false;
	}
	
	#endregion
	
	#region Manipulation of elements: add, remove, reset

	/*
	 * Aggiunta di un elemento
	 */
	public void AddElementAndAdaptScrollBar(GameObject itemGO, bool bottomUp) {
        
        // Bottom-up lists grow at the head, and the grid is then asked to place index 0 in the
        // bottom-up direction.
        int index = (bottomUp) ? 0 : elementList.Count;
		
		itemGO.SetActive(isActive);

		elementList.Insert(index, itemGO);
		
		grid.PositionLastElement(elementList, !bottomUp);
	}
	
	/**
	 * Rimuove un elemento dalla lista e riposiziona gli altri
	 */
	public void RemoveElement(GameObject elementToRemove)
	{
		RemoveSingleElement(elementToRemove);
		// This relayout uses the grid's default top-down direction.
		grid.RepositionAllElements(elementList);
	}
	
	/**
	 * Rimuove un elemento dalla lista di elementi e lo distrugge
	 */
	protected void RemoveSingleElement(GameObject elementToRemove)
	{
		elementList.Remove(elementToRemove);
		elementToRemove.SetActive(false);
        // Destroy takes effect at the end of the frame, so the item is unparented now to leave the
        // grid's children straight away.
        elementToRemove.transform.parent = null;
        Destroy(elementToRemove);
	}
	
	private void RemoveElement(CommentaryItem item)
	{
		RemoveElement(item.gameObject);
	}
	
	private void RemoveElementFromHead()
	{
		RemoveElement(Head());
	}
	
	private void RemoveElementFromTail()
	{
		RemoveElement(Tail());
	}
	
	public void Reset() {
		
		ResetList();
	}
	
	private void ResetList()
	{
		GameObject[] elementArray = elementList.ToArray();
		elementList.Clear();
		for (int i = 0; i < elementArray.Length; i++) {
			
			elementArray[i].SetActive(false);
			Destroy(elementArray[i]);
		}
		elementArray = null;

		// Destroyed items stay children until the frame ends, and detaching them keeps Reposition
		// from laying them out.
		grid.transform.DetachChildren();
		grid.Reposition();
	}
	
	private GameObject Head()
	{
		// Head and Tail throw on an empty list.
		return elementList[0];
	}
	
	private GameObject Tail()
	{
		return elementList[elementList.Count - 1];
	}
	
	#endregion
}
