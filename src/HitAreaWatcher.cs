/*
 * Counts down the remaining hits for fall areas. Each Ball entry reported through HitDetected
 * while the watcher is enabled lowers the counter and plays a sound while hits remain. At zero or
 * below it calls the given failure callback and disables itself. Every counted hit also raises
 * OnHitArea with the remaining count.
 */
using UnityEngine;
using System;

public class HitAreaWatcher : MonoBehaviour
{

    int hitCounter;

    public int Hit
    {
        get
        {
            return hitCounter;
        }
        set
        {
            hitCounter = value;
        }
    }

    [HideInInspector]
    public event Action<int> OnHitArea;

    void Awake()
    {
        enabled = false;
    }

    private void RaiseOnHitArea(int numBounce)
    {
        if (OnHitArea != null)
        {
            OnHitArea(numBounce);
        }
    }
    

    public void HitDetected(Collider other,Action OnFailure)
    {

        if (other.gameObject.tag == "Ball" && OnFailure != null)
        {
            if (enabled)
            {
                //--Pallone intercettato da area
                if (--hitCounter <= 0)
                {
                    OnFailure();
                    enabled = false;
                }
                else
                {
                    GameFXManager.Instance.Play("startClick");
                }
                RaiseOnHitArea(hitCounter);
            }
        }
    }

}
