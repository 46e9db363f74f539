using System;
using UnityEngine;

/// <summary>
/// Serializable so the watcher references can be assigned in the inspector.
/// </summary>
[Serializable]
public class TrainingWatcherComponents
{
    // MonoBehaviour components that we want to expose in the editor inspector
    public PolesTrainingWatcher polesTrainingWatcher = null;
    public ConesTrainingWatcher conesTrainingWatcher = null;
    public ConesTrainingWatcher outOfAreaConesTrainingWatcher = null;
    public HitAreaWatcher hitAreaWatcher = null;
    public TrainingPointsWatcher trainingPointsWatcher = null;    
}
