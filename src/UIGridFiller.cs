/*
 * Keeps a pool of child objects under an NGUI UIGrid, plus a name-sorted list of the active ones
 * that the indexers and Count read. Subset methods toggle objects by name, then rebuild the active
 * list and reposition the grid. With fill set, Prewarm pads the pool with inactive "Empty"
 * objects, and DisactivateAllBut renames pooled objects in order instead of matching names. Start
 * prewarms once and then disables the component.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class UIGridFiller : MonoBehaviour
{
	public UIGrid RealGrid
	{ get { return grid; } }

	[SerializeField] private GameObject elemPrefab;
	[SerializeField] private UIGrid grid;
	[SerializeField] protected List<GameObject> elemsGameObject;
	[SerializeField] private int prewarm;
	[SerializeField] private bool fill;
	/// <summary>
	/// The indexers and Count read this list, so it reflects activity only as of the last
	/// SetActiveElem. AddElem appends to it without sorting.
	/// </summary>
	List<GameObject> activated = new List<GameObject>();

	public void Prewarm()
	{
		// Example: prewarm 5 with 2 pooled objects adds 3 inactive "Empty" objects; without fill
		// nothing is added, but the active list is still rebuilt.
		if (fill && elemsGameObject.Count < prewarm) {
			int times = prewarm - elemsGameObject.Count;
			for (var i = 0; i < times; i++) {
				AddElem("Empty").SetActive(false);
			}
		}

		SetActiveElem();
	}

	private void Start() 
	{
		Prewarm();
		this.enabled = false;
	}

	private void PutInGrid(Transform elem)
	{
		// Resetting the local transform after reparenting places the copy at the grid's origin;
		// the grid sets its final position on Reposition.
		elem.parent = grid.transform;

		elem.localPosition = Vector3.zero;
		elem.localRotation = Quaternion.identity;
		elem.localScale = Vector3.one;
	}

	public virtual GameObject AddElem(GameObject prefab) 
	{
		return AddElem(elemPrefab.name, prefab);
	}

	public virtual GameObject AddElem() 
	{
		return AddElem(elemPrefab.name);
	}

	public virtual GameObject AddElem(string name) 
	{
		return AddElem(name, elemPrefab);
	}

	public virtual GameObject AddElem(string name, GameObject prefab) {
		var iGridElem = GameObject.Instantiate (prefab) as GameObject;
		PutInGrid(iGridElem.transform);
		iGridElem.name = name;
		elemsGameObject.Add(iGridElem);
		activated.Add(iGridElem);
		return iGridElem;
    }

	public virtual GameObject EnableElem(string name)
	{
		// Activates the first element with that name and returns it; the active list and the
		// grid follow.
		GameObject found = elemsGameObject.Find( 
			delegate(GameObject elem) 
		    {
				// Find stops at the first match, so later objects with the same name are left as
				// they are.
				if (elem.name == name) {
					elem.SetActive(true);
					return true;
				}
				return false;
			});
		SetActiveElem();
		Reposition();
		return found;
	}

	public virtual void DisableElem(string name)
	{
		// This path does not rebuild the active list or reposition, so the indexers and Count
		// still include the object until a later call does.
		elemsGameObject.Find( 
			delegate(GameObject elem) 
		    {
				if (elem.name == name) {
					elem.SetActive(false);
					return true;
				}
				return false;
		});
	}

	public virtual void DisableAllElem()
	{
		foreach (GameObject elem in elemsGameObject) {
			elem.SetActive(false);
		}
	}

	public virtual GameObject[] AddElemRange(string[] names)
	{
		var res = new GameObject[names.Length];
		for (var i = 0; i < names.Length; i++) {
			res[i] = AddElem(names[i]);
		}
		return res;
	}

	public GameObject this[int i]
	{ get { return activated[i]; } }

	public GameObject this[string name]
	{ get { return activated.Find(elem => elem.name == name); } }

	/// <summary>
	/// Searches the whole pool, including inactive objects, unlike the string indexer.
	/// </summary>
	public GameObject GetGameObject(string iName)
	{
		return elemsGameObject.Find(elem => elem.name == iName);
	}

	public bool Contains(string iName)
	{
		return GetGameObject(iName) != null;
	}

	public int Count
	{
		get {
			return activated.Count;
		}
	}

	public virtual void ActivateSubset(params string[] elemsNames)
	{
		OnOffSubset(true, elemsNames);
	}

	public virtual void DisactivateSubset(params string[] elemsNames)
	{
		OnOffSubset(false, elemsNames);
	}

	/// <summary>
	/// Passing true turns the named objects on and all others off.
	/// </summary>
	public virtual void DisactivateAllBut(params string[] elemsNames)
	{
		OnOffSubsetBut(true, elemsNames);
	}

	public virtual void DisactivateAllBut(Action<GameObject> actionOnObject, params string[] elemsNames)
	{
		OnOffSubsetBut(true, actionOnObject, elemsNames);
	}

	public virtual void ActivateAllBut(params string[] elemsNames)
	{
		OnOffSubsetBut(false, elemsNames);
	}

	private void SetActiveElem()
	{
		// Uses activeSelf, the object's own flag. Sorting puts null names first and orders the
		// rest with string CompareTo.
		activated = elemsGameObject.FindAll(elem => elem.activeSelf);

		activated.Sort(delegate(GameObject elem1, GameObject elem2) {
			if (elem1.name == null && elem2.name == null) {
				return 0;
			} else if (elem1.name == null) {
				return -1;
			} else if (elem2.name == null) {
				return 1;
			} else {
				return elem1.name.CompareTo(elem2.name);
			}
		});
	}

	private void OnOffSubsetBut(bool iOnOff, params string[] elemsNames)
	{
		OnOffSubsetBut(iOnOff, null, elemsNames);
	}

	private void OnOffSubsetBut(bool iOnOff, Action<GameObject> actionOnObject, params string[] elemsNames)
	{
		// Positional mode: pooled object i takes name i and becomes active while i is below the
		// name count, and the rest go inactive with their names kept. Example: 5 pooled objects
		// and names {"x","y"} give two active objects named x and y and three inactive ones. Here
		// iOnOff is not consulted.
		if (fill) {
			for (int i = 0; i < elemsGameObject.Count; i++) {
				var cond = i < elemsNames.Length;
				elemsGameObject[i].SetActive(cond);
				elemsGameObject[i].name = cond ? elemsNames[i] : elemsGameObject[i].name;
				if (cond && actionOnObject != null) {
					actionOnObject(elemsGameObject[i]);
				}
			}
        } else {
			Action<GameObject> Ina = delegate(GameObject elem) 
			    {
					if (Array.Exists<string>(elemsNames,
					                         delegate(string elemName) 
					    {	
						return elem.name == elemName;
					}) )
					{
						elem.gameObject.SetActive(iOnOff);
						if (actionOnObject != null) {
							actionOnObject(elem.gameObject);
						}
					} else {
						elem.gameObject.SetActive(!iOnOff);
					}
					
					if (elem.activeSelf) {
						activated.Add(elem);
					}
				};
			elemsGameObject.ForEach(Ina);
		}
		SetActiveElem();

		Reposition();
	}

	/// <summary>
	/// Only objects whose names are listed change; every match is toggled, including duplicates,
	/// and the rest stay as they are.
	/// </summary>
	private void OnOffSubset(bool iOnOff, params string[] elemsNames)
	{
		Action<GameObject> Ina = delegate(GameObject elem) 
		    {
				if (Array.Exists<string>(elemsNames,
				                         delegate(string elemName) 
				    {	
					return elem.name == elemName;
				}) )
				{
					elem.gameObject.SetActive(iOnOff);
				} 
			};
		elemsGameObject.ForEach(Ina);
		SetActiveElem();

		Reposition();
	}

	/// <summary>
	/// With an empty list no name matches, so this only rebuilds the active list and repositions.
	/// </summary>
	private void OnOffSubsetBut(bool iOnOff)
	{
		OnOffSubset(iOnOff, new string[] {});
	}

	public void Reposition()
	{
		grid.Reposition();
	}

	void Update()
	{
	}
}
