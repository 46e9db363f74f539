/*
 * Turns match success and failure events into the status of the scheduled enhanced and challenge
 * trainings, and ends the simulated match once a training has succeeded. Start subscribes to
 * football game events only when one of those trainings is scheduled, and then disables the
 * component. OnGameEvent writes the result to both schedules. When a TrainingPointsWatcher is
 * initialized, its points verdict sets the enhanced status instead. As an observer of the
 * Simulator, OnNext marks the plugin busy. When the director has no waiting actor, it forces the
 * match to end on success and reports back to its own observers with the status set to finished.
 */
using UnityEngine;
using System;
using GameLogic;
using System.Collections.Generic;
using MatchSimulator;

public class TrainingPluginScoreChecker : MonoBehaviour, IObserver<Simulator>, IObservable<IGameControllerPlugin>, IGameControllerPlugin       
{
    /// <summary>
    /// The plugin starts as finished, so a controller that polls it before the first OnNext sees it
    /// as idle.
    /// </summary>
    GameControllerPluginStatus status = GameControllerPluginStatus.PluginFinished;
    /// <summary>
    /// These are the controllers that are told through Notify each time this plugin finishes a
    /// step.
    /// </summary>
    List<IObserver<IGameControllerPlugin>> observers = new List<IObserver<IGameControllerPlugin>>();

    void Start() 
    {
		if(ScheduledEnhancedTraining.Instance.IsScheduled || ScheduledChallengeTraining.Instance.IsScheduled)
		{
			FootballGameEvents events = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
			// The subscription is keyed by this instance id and passes an empty exclusion list.
			events.Subscribe(this.GetInstanceID(), GameEventsUtils.GetFlagsExceptEvents(new GameEvent[] {}), OnGameEvent);
		}
		
		// Disabling only stops Unity frame callbacks. The event delegate and the observer methods
		// below still run.
		this.enabled = false;
    }
    
    #region IGameControllerPlugin
    public int GetPluginId()
    {
        return GetInstanceID();
    }

    public GameControllerPluginStatus GetPluginStatus()
    {
        return status;
    }

    void NotifyController()
    {        
        status = GameControllerPluginStatus.PluginFinished;
        Notify();
    }

	/// <summary>
	/// The event param is ignored; only Success and Failure change any status.
	/// </summary>
	void OnGameEvent(GameEvent gameEvent, System.Object param)
	{
		// Mechanic must be compatible with TrainingPointsWatcher
		if(gameEvent == GameEvent.Success) {
			// This check has a side effect. When it returns true it has already set the enhanced
			// status from the points, and the challenge status is left as it was.
			if(!NeedCheckTrainingPointsWatcher())
			{
				ScheduledEnhancedTraining.Instance.CurrentStatus = ScheduledTraining.Status.Successfull;
				ScheduledChallengeTraining.Instance.CurrentStatus = ScheduledTraining.Status.Successfull;
			}
		}
		else if(gameEvent == GameEvent.Failure) {
			if(!NeedCheckTrainingPointsWatcher())
			{
				ScheduledEnhancedTraining.Instance.CurrentStatus = ScheduledTraining.Status.Failure;
				ScheduledChallengeTraining.Instance.CurrentStatus = ScheduledTraining.Status.Failure;
			}
		}
	}

	private bool NeedCheckTrainingPointsWatcher()
	{
		// The watcher is fetched on every call through the TrainingWatcher component, so it
		// reflects whatever state that component holds at event time.
		TrainingPointsWatcher pointsWatcher = 
			GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher).trainingWatcherComponents.trainingPointsWatcher;

		// An uninitialized watcher counts as not in use, and the plain event result is then
		// written to both schedules.
		if(pointsWatcher != null && pointsWatcher.IsInitialized())
		{	
			// A Success event can still end as Failure here if the points or the extra kicks are
			// not complete.
			if(pointsWatcher.NeededPointsComplete())
			{
				ScheduledEnhancedTraining.Instance.CurrentStatus = ScheduledTraining.Status.Successfull;				
			}
			else 
			{
				ScheduledEnhancedTraining.Instance.CurrentStatus = ScheduledTraining.Status.Failure;
			}
			return true;
		}
		return false;
	}
    #endregion
    
    #region IObserver Members
    /// <summary>
    /// The status stays busy until the director reaches NoWaitingActor. Frames before that notify
    /// no one.
    /// </summary>
    public void OnNext(Simulator simulator)
    {
        status = GameControllerPluginStatus.PluginBusy;
        if (simulator.DirectorStatus == DirectorInternalStatus.NoWaitingActor)
        {
            // Success in either schedule is enough to force the match end before the controller is
            // told the step finished.
            if (ScheduledEnhancedTraining.Instance.CurrentData.status == ScheduledTraining.Status.Successfull ||
				ScheduledChallengeTraining.Instance.CurrentData.status == ScheduledTraining.Status.Successfull)
            {                
                SimulatorTools.ForceMatchEnd(simulator);                
            }
            NotifyController();
        }
    }

    public void OnCompleted()
    {
		
    }

    public void OnError(System.Exception e)
    {
		
    }
    #endregion
    
    #region IObservable Members
    void Notify()
    {
        foreach (IObserver<IGameControllerPlugin> observer in observers)
        {
            observer.OnNext(this);
        }
    }

    /// <summary>
    /// A duplicate subscription returns null rather than a disposer, so callers must allow for a
    /// null result.
    /// </summary>
    public IDisposable Subscribe(IObserver<IGameControllerPlugin> observer)
    {
        if (!observers.Contains(observer))
        {
            observers.Add(observer);
            // The unsubscriber gets the shared list so that disposing it can remove this observer
            // from the same list.
            return new ObservableUnsubscriber<IGameControllerPlugin>(observers, observer);
        }
        return null;
    }
    #endregion
}
