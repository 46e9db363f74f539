/*
 * Fall-area trigger that passes every entering collider, together with its own OnFailure event, to
 * the shared hit-area watcher, which decides whether the entry counts and when to call the
 * failure. As in AreaHitChecker, each instance gets a sequential position from a static counter in
 * Start and loses its subscribers when disabled or destroyed.
 */
using UnityEngine;
using System;

public class BounceAreaHitChecker : TrainingManagedObject
{

    private static int countPosition = 0;
    public int position = -1;
    public event Action OnFailure;
    public event Action<int> OnSuccess;

    private Vector4 colorDefault;
    private Vector4 colorSuccess;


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
        OnFailure = null;
        OnSuccess = null;
    }
    protected void OnDestroy()
    {
        OnFailure = null;
        OnSuccess = null;

        base.OnDestroy();
    }
    public override void OnActivate()
    {
        base.OnActivate();
    }
    void OnTriggerEnter(Collider other)
    {

        HitAreaWatcher hitAreaWatcher = GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher)
                                                                   .trainingWatcherComponents
                                                                   .hitAreaWatcher;

        // The delegate is passed as it stands at this moment; if nothing is subscribed it is null,
        // and the watcher then ignores the hit.
        hitAreaWatcher.HitDetected(other,OnFailure);
    }
}
