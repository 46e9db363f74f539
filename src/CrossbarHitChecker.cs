/*
 * Pooled trigger volume that survives scene loads and raises OnSuccess(0) whenever a collider
 * tagged Ball enters it.
 */
using System;
using UnityEngine;
using ObjectsPool;

/* Hit checker class specialized for crossbar */
public class CrossbarHitChecker : TrainingManagedObject
{
    public event Action<int> OnSuccess;

    public override void OnPrewarm() {

        DontDestroyOnLoad( gameObject );

    }

    void Start()
    {
    }

    void OnDisable()
    {
        // Handlers are cleared on disable and destroy, so subscribers must re-register after each
        // reactivation.
        OnSuccess = null;
    }

    void OnDestroy()
    {
        OnSuccess = null;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Ball" && OnSuccess != null)
        {
            OnSuccess (0);
        }
    }
}
