/*
 * Watcher for the cones training. Init enables it and builds a CheckTargetsTrajectory for the ball
 * over the given pole pairs, and each physics step is forwarded to that checker. Failure and
 * success both stop watching by disabling the component, while pair completions are passed on. On
 * disable it drops its subscribers and keeps the last pair counts, so the count properties still
 * answer after the checker is released.
 */
using System.Collections.Generic;
using UnityEngine;

public class ConesTrainingWatcher : TrainingWatcher
{
    public override event System.Action OnFailure;
    public override event System.Action OnSuccess;
    public override event System.Action<int> OnPairCompleted;

    private CheckTargetsTrajectory checkPoles;
    private int lastTotalPairCount;
    private int lastCompletedPairCount;

    void Awake()
    {
        // Starts disabled so that FixedUpdate cannot run before Init has created the checker.
        enabled = false;
    }
    public override void Init(List<Utils.PairOfTarget<Transform>> pairOfPoles)
    {
        enabled = true;
        GameObject ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
        // The ball radius is handed to the checker, which uses it to widen the height span in
        // vertical mode.
        float radius = ball.GetComponent<BallForcesSystem>().Radius;
        MatchResourcesManager.Instance.ReleaseObject(ball);

        checkPoles = new CheckTargetsTrajectory(Utils.Training.GetPointsFromTargets(pairOfPoles), ball.transform, radius);
        checkPoles.OnFailure += Failure;
        checkPoles.OnSuccess += Succes;
        checkPoles.OnPairCompleted += PairCompleted;
    }

    void OnDisable()
    {
        OnFailure = null;
        OnSuccess = null;
        OnPairCompleted = null;
        if (checkPoles != null)
        {
            // The counts are copied before the checker is dropped, so TotalPairCount and
            // CompletedPairCount keep reporting the final state.
            lastTotalPairCount = checkPoles.TotalPairCount;
            lastCompletedPairCount = checkPoles.CompletedPairCount;
        }
        checkPoles = null;
    }

    void OnDestroy()
    {
        OnFailure = null;
        OnSuccess = null;
        OnPairCompleted = null;
        checkPoles = null;
    }

    void FixedUpdate()
    {
        //fixed update in checkpoles not in this script for performances (fixedupdate already called my MonoBehaviour class)
        checkPoles.FixedUpdate();
    }

    
    protected override void Failure()
    {
        if (OnFailure != null)
        {
            OnFailure();
        }
        // Disabling stops FixedUpdate, so the checker receives no further steps after the first
        // failure or success.
        enabled = false;
    }
    protected override void Succes()
    {
        if (OnSuccess != null)
        {
            OnSuccess();
        }
        enabled = false;
    }
    protected override void PairCompleted(int pairCount)
    {
        if (OnPairCompleted != null)
        {
            OnPairCompleted(pairCount);
        }
    }

    public override int TotalPairCount
    {
        get
        {
            return checkPoles != null ? checkPoles.TotalPairCount : lastTotalPairCount;
        }
    }
    public override int CompletedPairCount
    {
        get
        {
            return checkPoles != null ? checkPoles.CompletedPairCount : lastCompletedPairCount;
        }
    }
}
