/*
 * Acts as a game controller plugin that holds the match flow while tutorial life events play. Each
 * simulator notification marks it busy. While an actor is awaited, it copies the current
 * phase-program entry into LifeEventsCache. After an action has executed with no actor waiting, it
 * records the outcome and tries to extract events from the tutorial extractor. It reports finished
 * to its observers at once if nothing is available, or after every event it began has completed.
 */
using System;
using System.Collections.Generic;
using LifeEvents;

public class GamePluginMatchEvents : IObserver<MatchSimulator.Simulator>, IObservable<IGameControllerPlugin>, IGameControllerPlugin
{
    private const string PLUGIN_NAME = "GamePluginMatchEvents";
    
    private int id;
    /// <summary>
    /// Number of events from the last extraction that have not completed yet.
    /// </summary>
    private int pendingEventsCount = 0;
    
    private GameControllerPluginStatus status = GameControllerPluginStatus.PluginFinished;
    private List<IObserver<IGameControllerPlugin>> observers = new List<IObserver<IGameControllerPlugin>>();
    
    public GamePluginMatchEvents()
    {
        // Derived from the constant name, so every instance reports the same plugin id.
        id = PLUGIN_NAME.GetHashCode();
        LifeEventsManager.Instance.OnLifeEventCompleted += HandleOnLifeEventCompleted;
        LifeEventsManager.Instance.OnLifeEventContinue += HandleOnLifeEventContinue;
    }

    void HandleOnLifeEventContinue (LifeEvent lifeEvent, LifeEventChoice choice) {
    }

    void HandleOnLifeEventCompleted (LifeEvent lifeEvent, LifeEventChoice choice)
    {
        // A completion that arrives when nothing is pending is ignored. With three extracted
        // events, observers are notified on the third completion.
        if (pendingEventsCount > 0) {
            if (--pendingEventsCount <= 0) {
                NotifyController();
            }
        }
    }
    
    public void Dispose()
    {
        // Removes only the completion handler; the continue handler stays attached.
        LifeEventsManager.Instance.OnLifeEventCompleted -= HandleOnLifeEventCompleted;
    }

    ~GamePluginMatchEvents() {        
    }
    
    public int GetPluginId()
    {
        return id;
    }
    
    public GameControllerPluginStatus GetPluginStatus()
    {
        return status;
    }

    private bool ExtractEvent() 
    {
        LifeEvent[] events = null;
        if(LifeEventsManager.Instance.ExtractEventFrom(StaticConf.LifeEvents.ExtractorId.PluginTutorial, out events) == LifeEventsError.Available) {
            // The pending count is set before BeginEvents, so completions are counted against this
            // batch.
            pendingEventsCount = events.Length;
            LifeEventsManager.Instance.BeginEvents(events);
            return true;
        }        
        return false;
    }

    #region IObserver implementation

    public void OnNext (MatchSimulator.Simulator simulator)
    {            
        // Set on every notification. If neither branch below applies, the plugin stays busy until
        // a later notification finishes it.
        status = GameControllerPluginStatus.PluginBusy;
        
        if (simulator.LastContinueResult == MatchSimulator.SimulatorError.NoErrorExecute && simulator.DirectorStatus == MatchSimulator.DirectorInternalStatus.WaitingActor) {
            // This branch records data but does not notify, so the controller keeps waiting on
            // this plugin.
            LifeEventsCache.SetKey("tutorial_match_program_tag", (simulator.DirectorData as SoccerDirectorData).SpecialRules.phaseProgram.currentEntry.mainTag);
            LifeEventsCache.SetKey("tutorial_match_program_index", (simulator.DirectorData as SoccerDirectorData).SpecialRules.phaseProgram.currentEntryIndex);
            LifeEventsCache.SetKey("tutorial_match_program_required_outcome", (simulator.DirectorData as SoccerDirectorData).SpecialRules.phaseProgram.currentEntry.outcomeIds);
        }
        else if ((simulator.LastContinueResult == MatchSimulator.SimulatorError.NoErrorExecute && simulator.DirectorStatus == MatchSimulator.DirectorInternalStatus.NoWaitingActor)) {            
            SoccerResponseData responseData = (SoccerResponseData)simulator.SimulationData.ResponseData;
            LifeEventsCache.SetKey("tutorial_match_last_action_outcome", responseData.OutcomeId);
            
            if (!ExtractEvent()) {
                // When no events are available, the plugin finishes immediately so the match is
                // not held.
                NotifyController();
            }
        }
    }
 
    public void OnCompleted ()
    {
    }
 
    public void OnError (Exception e)
    {
    }

    #endregion
    
    private void NotifyController()
    {
        status = GameControllerPluginStatus.PluginFinished;
        Notify();
    }    
    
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
        // A second subscription of the same observer returns null instead of an unsubscriber.
        if(!observers.Contains(observer))
        {
            observers.Add(observer);
            return new ObservableUnsubscriber<IGameControllerPlugin>(observers, observer);
        }
        return null;
    }
        #endregion
}
