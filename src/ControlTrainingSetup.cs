/*
 * Points-based training. Init reads the needed points from the scheduled training and subscribes
 * to the shared points watcher's success and failure events. It also sets the watcher's target and
 * priority and shows the target in the training info menu. Either event ends the training through
 * the base-class exits, and Clean removes both subscriptions.
 */
using UnityEngine;


public class ControlTrainingSetup : InGameTrainingSetup
{
    public ControlTrainingSetup() : base(StaticConf.Training.SetupsNames.Control)
    {
    }

    public static ControlTrainingSetup Create()
    {
        return new ControlTrainingSetup();
    }

    public override void Init()
    {
        // Read once here so that the watcher and the menu get the same value; PointsInfo never
        // returns a value below zero.
        PointsInfo info = ScheduledEnhancedTraining.Instance.GetPointsTrainingInfo();
       
        GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher)
                           .trainingWatcherComponents
                           .trainingPointsWatcher.OnSuccess += OnSuccess;

        GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher)
                           .trainingWatcherComponents
                           .trainingPointsWatcher.OnFailure += OnFailure;

        GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher)
                           .trainingWatcherComponents
                           .trainingPointsWatcher.PointsNeeded = info.NeededPoints;

        GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher)
                           .trainingWatcherComponents
                           .trainingPointsWatcher.priority = 0;

        UIController.Menu.GetMenuContent<UIMenu.TrainingInfoMenuContent>("TrainingInfoMenuContent".GetHashCode()).NeededPoints = info.NeededPoints;
    }

    #region Events
    /// <summary>
    /// The int argument from the watcher is unused; any success ends the training.
    /// </summary>
    private void OnSuccess(int i)
    {
        ExitWithSuccess();
    }
    private void OnFailure()
    {
        ExitWithFailure();
    }
    #endregion

    /// <summary>
    /// There is nothing to stop here; the watcher subscriptions are removed in Clean instead.
    /// </summary>
    public override void StopComponents()
    {
    }

    ~ControlTrainingSetup()
    {
    }

    /// <summary>
    /// The base exits may call this more than once. Removing a handler that is no longer attached
    /// leaves a C# event unchanged, so repeated calls change nothing.
    /// </summary>
    protected override void Clean()
    {
        GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher)
                           .trainingWatcherComponents
                           .trainingPointsWatcher.OnSuccess -= OnSuccess;

        GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher)
                           .trainingWatcherComponents
                           .trainingPointsWatcher.OnFailure -= OnFailure;
    }
}
