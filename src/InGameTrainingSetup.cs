using UnityEngine;


/// <summary>
/// Base of all training setups: Init subscribes, and the first exit sends one Success or Failure
/// game event then calls Clean.
/// </summary>
public abstract class InGameTrainingSetup
{ 
    public readonly int ID;
    private FootballGameEvents gameEvents;
    private bool gameEventExecuted;
    public abstract void Init();
    public abstract void StopComponents();
    protected abstract void Clean();
    public InGameTrainingSetup(int id)
    {
        ID = id;
        // Needs GameplayComponents ready when the setup is built.
        gameEvents = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);

    }

    ~InGameTrainingSetup()
    {
        gameEvents = null;
    }
    protected bool ExitWithSuccess()
    {
        if (!gameEventExecuted)
        {
            
            this.gameEvents.NotifyEvent(GameEvent.Success);
            this.gameEventExecuted = true;
            this.Clean();
            // Cleared once Clean has unsubscribed through it; the exit flag keeps later exits from
            // notifying through it.
            this.gameEvents = null;
            return true;
        }
        // Repeat exits still run Clean, with the game events already cleared, so Clean must handle
        // being called more than once.
        this.Clean();
        return false;
    }

    protected bool ExitWithFailure()
    {

        if (!gameEventExecuted)
        {
            
            this.gameEvents.NotifyEvent(GameEvent.Failure);
            this.gameEventExecuted = true;
            this.Clean();
            this.gameEvents = null;
            return true;
        }

        this.Clean();
        return false;
    }

    protected bool IsSubscribed(int subscriberID)
    {
        return this.gameEvents.IsSubscribed(subscriberID);
    }    
    protected void Unsubscribe(int subscriberID)
    {
        this.gameEvents.Unsubscribe(subscriberID);
    }
    protected void Subscribe(int subscriberId, int eventFilter, System.Action<GameEvent, object> onEvent)
    {
        this.gameEvents.Subscribe(subscriberId, eventFilter, onEvent);
    }
}
