/*
 * Acts as a controller plugin that inserts a short real-time pause after each executed action. A
 * simulator notification with no waiting actor resets the counter and enables the component.
 * Update then adds frame time until the configured timing is exceeded, disables itself and reports
 * finished. Any other notification marks it busy without starting the counter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GamePluginMatchTiming : MonoBehaviour, IObserver<MatchSimulator.Simulator>, IObservable<IGameControllerPlugin>, IGameControllerPlugin
{
    private float timingCounter = 0f;
    private GameControllerPluginStatus status = GameControllerPluginStatus.PluginFinished;
	private List<IObserver<IGameControllerPlugin>> observers = new List<IObserver<IGameControllerPlugin>>();
	/// <summary>
	/// Delay in seconds. GameSupervisor sets 0.11 on init and 0.001 when skipping.
	/// </summary>
	private float timing = 0.11f;
    

    void Start()
    {
        // Disabled until OnNext starts a delay, so Update does not count frame time while idle.
        enabled = false;
    }
	
    public void SetMatchTiming(float matchTiming) {
        timing = matchTiming;
    }

    #region IGameControllerPlugin implementation
    public int GetPluginId ()
    {
        return GetInstanceID();
    }
    public GameControllerPluginStatus GetPluginStatus ()
    {
        return status;
    }
    #endregion
    
    #region MonoBehaviour implementation
    void Update()
    {
        timingCounter += Time.deltaTime;
        
        // The comparison is strict. At 60 frames per second (about 0.0167 s per frame), 0.11 is
        // exceeded on the 7th frame, at about 0.117 s.
        if(timingCounter > timing)
        {
            enabled = false;
            // Reset before notifying, so an observer that starts a new delay begins from zero.
            timingCounter = 0;
			
			NotifyController();
        }
    }
    #endregion

    private void NotifyController()
    {
        status = GameControllerPluginStatus.PluginFinished;
        Notify();
    }

    #region IObserver implementation
    public void OnNext (MatchSimulator.Simulator simulator)
    {
		status = GameControllerPluginStatus.PluginBusy;
		
        if(simulator.DirectorStatus == MatchSimulator.DirectorInternalStatus.NoWaitingActor) {
            
			timingCounter = 0f;
            enabled = true;
        }        
    }
    public void OnCompleted ()
    {
    }
    public void OnError (Exception e)
    {
    }
    #endregion 
    
    private void Notify()
    {
        foreach(IObserver<IGameControllerPlugin> observer in observers)
        {
            observer.OnNext(this);
        }
    }
    
    #region IObservable implementation
    public IDisposable Subscribe (IObserver<IGameControllerPlugin> observer)
    {
        if(!observers.Contains(observer))
        {
            observers.Add(observer);
            return new ObservableUnsubscriber<IGameControllerPlugin>(observers, observer);
        }
        return null;
    }
    #endregion
}
