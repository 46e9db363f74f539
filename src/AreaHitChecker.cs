/*
 * Trigger volume: when an object tagged Ball enters while the scheduled training's current status
 * is Waiting, it raises OnSuccess with the priority value and plays the silhouette's success
 * highlight. Each instance takes a sequential position in Start from a counter shared by all
 * instances, and its subscribers are dropped whenever it is disabled or destroyed.
 */
using UnityEngine;
using System;

public class AreaHitChecker : TrainingManagedObject
{
    
    private static int countPosition = 0;
    public int position = -1;
    public event Action OnFailure;
    public event Action<int> OnSuccess;

    [SerializeField]
    private HighlightSilhouette highlightSilhouette;


    void Awake()
    {
    }

    public override void OnPrewarm()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        position = countPosition++;

    }
    void OnDisable()
    {
        // Because subscribers are cleared on disable, listeners must subscribe again after the
        // object is re-enabled.
        OnFailure = null;
        OnSuccess = null;
        highlightSilhouette.Reset();
    }
    protected void OnDestroy()
    {
        OnFailure = null;
        OnSuccess = null;

        base.OnDestroy();
    }
    protected void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Ball")
        {
            if (ScheduledEnhancedTraining.Instance.CurrentData.status == ScheduledTraining.Status.Waiting)
            {
                OnSuccess(priority);
                highlightSilhouette.OnSuccess();
            }
        }

        base.OnTriggerEnter(other);
    }
}
