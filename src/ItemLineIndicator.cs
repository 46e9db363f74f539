/*
 * Each frame, compares the vertical position of an indicator transform with a list of item
 * transforms. It calls an exit callback when the current item is more than eps away and an enter
 * callback for the first item within eps. SetColliders and SetOnCollisionCallback must both run
 * before the first Update, which dereferences the list, the current transform and both callbacks.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ItemLineIndicator : MonoBehaviour 
{
    // Private
    private System.Action<GameObject> OnCollisionEnter;
    private System.Action OnCollisionExit;
    
    [SerializeField]
	private Transform indicatorObj;
    private Transform currentItemTranfs;
    private List<Transform> itemsTransf;
    public float eps = 0.1f;
    
    // Events
    void Update () 
    { 
        // Only y positions are compared, so the distance is |y1 - y2|. An indicator at y 1.00 and
        // an item at y 1.05 with eps 0.1 count as touching. Exit fires every frame the current
        // item is out of range, and a newly reached item still gets its enter call in the same
        // frame.
        if(Vector3.Distance(Vector3.up * currentItemTranfs.transform.position.y, Vector3.up * indicatorObj.transform.position.y) > eps)
        {
            OnCollisionExit();
        }

        // Enter fires again every frame while an item stays within eps, taking the first match in
        // list order. A distance exactly equal to eps triggers neither callback.
        for (int i = 0; i < itemsTransf.Count; i++)
        {
            if(Vector3.Distance(Vector3.up * indicatorObj.transform.position.y, Vector3.up * itemsTransf[i].transform.position.y) < eps)
            {
                currentItemTranfs = itemsTransf[i];
                OnCollisionEnter(currentItemTranfs.gameObject);
                return;
            }      
        }
    }
    
    public void SetOnCollisionCallback(System.Action<GameObject> callbackOnEnter, System.Action callbackOnExit)
    {
        OnCollisionEnter = callbackOnEnter;
        OnCollisionExit = callbackOnExit;
    }
    
    public void SetColliders(List<Transform> transfList, Transform currTransf)
    {
        itemsTransf = transfList;
        this.currentItemTranfs = currTransf;
    }

    private void OnDestory()
    {
        itemsTransf.Clear();
        itemsTransf = null;
        this.indicatorObj = null;
        this.currentItemTranfs = null;
    }
}
