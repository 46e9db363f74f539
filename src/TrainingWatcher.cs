/*
 * Abstract base for watchers that take pairs of pole transforms in Init, track how many pairs are
 * done against a total, and report failure, success and each completed pair count through events.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Utils;

public abstract class TrainingWatcher : MonoBehaviour 
{
    public abstract event Action OnFailure;
    public abstract event Action OnSuccess;
    public abstract event Action<int> OnPairCompleted;

    public abstract void Init(List<PairOfTarget<Transform>> pairOfPoles);
    protected abstract void Failure();
    protected abstract void Succes();
    protected abstract void PairCompleted(int pairCount);

    public abstract int TotalPairCount { get; }
	public abstract int CompletedPairCount { get; }
}
