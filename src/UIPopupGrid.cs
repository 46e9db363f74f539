/*
 * Implements a picker over a UIGridFiller. The grid panel shows at alpha 1 and hides at alpha 0
 * unless neverClose is set. A clicked element becomes Selected, and a stripped copy of it can be
 * shown at selectedPosition. The onChange, onOpen and onClose lists fire on selection, opening and
 * closing, and clicking toggles between opening and closing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPopupGrid : MonoBehaviour
{
	
	public UIGridFiller Grid
	{ get { return elemPrefab; } }

	[SerializeField] private UIGridFiller elemPrefab;
	[SerializeField] private bool neverClose;
	[SerializeField] private GameObject selected;
	private GameObject destroyRef;
	[SerializeField] private Transform selectedPosition;
	[SerializeField] private TweenScale animation;
	[SerializeField] private Transform thumb;
	[SerializeField] private UIPanel panelGrid;
	[SerializeField] private UIScrollView view;
	public  List<EventDelegate> onChange = new List<EventDelegate>();
    public  List<EventDelegate> onClose = new List<EventDelegate>();
    public  List<EventDelegate> onOpen = new List<EventDelegate>();
    [SerializeField] private bool setDefaultElem = true;

	private void Awake()
	{
		this.enabled = false;
        ClosePopupNoFX();
	}

	private void OnDisabled()
	{

	}

	private void DestroyObject(UnityEngine.Object obj)
	{
		GameObject.Destroy(obj);
	}

	private void SetViewSelected(GameObject value)
	{
		// When selectedPosition is set, selected holds the previous copy, so the old copy is
		// destroyed here before the new one is made.
		destroyRef = selected;
		DestroyObject(destroyRef);
		destroyRef = null;

		if (value != null) {
			destroyRef = selected = GameObject.Instantiate(value) as GameObject;
			selected.name = value.name;
			// Drag-scroll and spring components are removed so the copy does not follow the scroll
			// view. Disabling its collider keeps clicks from reaching it.
			var dragS = selected.GetComponent(typeof(UIDragScrollView)) as UIDragScrollView;
			var spring = selected.GetComponent(typeof(SpringPosition)) as SpringPosition;
			if (dragS != null) {
				DestroyObject(dragS);
			}
			if (spring != null) {
				DestroyObject(spring);
			}

			selected.transform.parent = this.transform;
			selected.transform.position = selectedPosition.position;
			selected.transform.localRotation = Quaternion.identity;
			selected.transform.localScale = Vector3.one;
			selected.collider.enabled = false;
		} else {
			destroyRef = selected = null;
		}

	}

	public void SetSelectedShower(bool iActive)
	{
		if (destroyRef != null) {
			destroyRef.SetActive(iActive);
		}
	}

	public GameObject Selected
	{
		get { return selected; }
		set {
			if (value != null) {
				if (thumb != null) {
					thumb.position = value.transform.position;
				}

				if (selectedPosition != null) {
					SetViewSelected(value);
				} 
				// After SetViewSelected, selected is the copy with the same name, so selected
				// keeps the copy. Without selectedPosition, a differently named value is stored
				// directly. onChange fires on every non-null assignment.
				if (selected == null || value.name != selected.name) {
					selected = value;
				}

			    if (EventDelegate.IsValid(onChange))
			    {
			        EventDelegate.Execute(onChange);
				}
			}
		}
	}

	private void RecenterOnChild()
	{
		if (view != null) {
			elemPrefab.RealGrid.Reposition();
			view.ResetPosition();
		}
	}

	public void SetElems(params string[] elems)
	{
		SetElems(null, elems);
	}

	public void SetElems(Action<GameObject> actionOnObj,  params string[] elems)
	{
		RecenterOnChild();
		elemPrefab.DisactivateAllBut(actionOnObj, elems);
		// Count is read after the subset change, so the default selection is the first active
		// element in name order.
		if (elemPrefab.Count != 0 && setDefaultElem) {
			Selected = elemPrefab[0];
		}
		RecenterOnChild();
	}

	public void OnElemSelected(GameObject sender)
	{
		Selected = sender;

		OnClickSelected(sender);

		GameFXManager.Instance.PlayButtonClick();
	}

	public void ClosePopup()
	{
		// With neverClose the panel stays visible, but the sound and onClose still run.
		panelGrid.alpha = neverClose ? 1 : 0;
		GameFXManager.Instance.Play("popupOut");
		elemPrefab.RealGrid.Reposition();
	    if (EventDelegate.IsValid(onClose))
	    {
	        EventDelegate.Execute(onClose);
	    }
	}

    private void ClosePopupNoFX()
    {
        panelGrid.alpha = neverClose ? 1 : 0;
    }

	public void OpenPopup()
	{
		panelGrid.alpha = 1;
		RecenterOnChild();
		GameFXManager.Instance.Play("popupIn");
	    if (EventDelegate.IsValid(onOpen))
	    {
	        EventDelegate.Execute(onOpen);
		}
		RecenterOnChild();
	}

	private void OnClickSelected(GameObject sender)
	{
		// The 0.5 threshold separates the shown state (alpha 1) from the hidden state (alpha 0).
		if (panelGrid.alpha > 0.5f) {
			ClosePopup();
		} else {
			OpenPopup();
		}
	}

	private void OpenAnimation()
	{
		if (animation != null) {
			animation.ResetToBeginning();
			animation.PlayForward();
		}
	}
}
