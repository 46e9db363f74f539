using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;

/// <summary>
/// Check if target (gameobjects) of the list has been hit by the ball during a training shots
/// </summary>
public class PolesTrainingWatcher : TrainingWatcher
{
    /// <summary>
    /// The check pole and the trajectory of the ball
    /// </summary>
    private CheckTargetsTrajectory checkPoles;
    private int lastTotalPairCount;
    private int lastCompletedPairCount;

    /// <summary>
    /// Gives a signal if the main target has been hit
    /// </summary>
    public override event Action OnFailure;

    /// <summary>
    /// Give a a signal if a target has been succesfully hit.
    /// </summary>
    public override event Action OnSuccess;

    /// <summary>
    /// Give a signal if a pair has been completed
    /// </summary>
    public override event Action<int> OnPairCompleted;

    /// <summary>
    /// Awake does nothing when created, need to be enabled from outside
    /// </summary>
    void Awake()
    {
        // Starts disabled so FixedUpdate does not run before Init has built checkPoles.
        this.enabled = false;
    }

    public override void Init(List<PairOfTarget<Transform>> pairOfPoles)
    {
        // Enabling lets FixedUpdate feed checkPoles from the next physics step on.
        this.enabled = true;
        var ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
        var ballRadius = ball.GetComponent<BallForcesSystem>().Radius;
        MatchResourcesManager.Instance.ReleaseObject(ball);
		// checkPoles keeps the ball's transform and radius and follows the ball through the
		// targets' points.
		checkPoles = new CheckTargetsTrajectory(Training.GetPointsFromTargets(pairOfPoles), ball.transform, ballRadius);
        checkPoles.OnFailure += Failure;
        checkPoles.OnSuccess += Succes;
        checkPoles.OnPairCompleted += PairCompleted;

    }

    void OnDisable()
    {
        // Clears every subscriber and drops checkPoles, so Init must run again and listeners must
        // resubscribe before reuse.
        OnFailure = null;
        OnSuccess = null;
        OnPairCompleted = null;
        if (checkPoles != null)
        {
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

    /// <summary>
    /// If the trajectory of the ball crosses an object, it calls the attached function
    /// </summary>
    void FixedUpdate()
    {
        // Runs only while enabled, which means between Init and disable; checkPoles is null
        // outside that window.
        checkPoles.FixedUpdate();
    }

    /// <summary>
    /// The default failure handling: Invokes the OnFail event and turn of the component
    /// </summary>
    protected override void Failure()
    {
        if (OnFailure != null)
            OnFailure();

        // Listeners are told first; disabling then stops the checks and, through OnDisable, clears
        // them.
        this.enabled = false;
    }

    /// <summary>
    /// The default succes handling: Invokes the OnSucces event and turn of the component
    /// </summary>
    protected override void Succes()
    {
        if (OnSuccess != null)
            OnSuccess();

        this.enabled = false;
    }

    /// <summary>
    /// The default pair completed handling: Invokes the Pair_Completed
    /// </summary>
    protected override void PairCompleted(int pairCount)
    {
        // Does not disable: checks go on after each completed pair until success or failure.
        if (OnPairCompleted != null)
            OnPairCompleted(pairCount);
    }

    /// <summary>
    /// Counts the total number of pairs of poles in the list
    /// </summary>
    public override int TotalPairCount
    {
        get
        {
            return checkPoles != null ? checkPoles.TotalPairCount : lastTotalPairCount;
        }
    }

    /// <summary>
    /// Gets the number of completed pairs of poles
    /// </summary>
    public override int CompletedPairCount
    {
        get
        {
            return checkPoles != null ? checkPoles.CompletedPairCount : lastCompletedPairCount;
        }
    }
}
