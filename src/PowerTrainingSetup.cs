using UnityEngine;
/// <summary>
/// This class contains an implementation of the factory method. Is a specialization of InGameTrainingSetup and encapsulrates instancing of power trainings. 
/// ********************* INTERFACE ************************
/// 1) Provides the the methods: Init(), StopComponents(),Clean().
/// 2) Generates a callback to the scheduled training to report of the result of the training.
/// 3) Make the distinction between failure and completed explicit (It gets over and loses the same (by invoking the goal scored and time-out) but the reason is different)
/// *********************************************************
/// </summary>
public class PowerTrainingSetup : InGameTrainingSetup
{
    // Constructor.
    // Create() can also be used to create an instance of this object
    public PowerTrainingSetup() : base(StaticConf.Training.SetupsNames.Power)
    {   
	}
		// Factory method to setup a power training
    public static PowerTrainingSetup Create()
    {
        return new PowerTrainingSetup();
    }

    // Implementation of the template method. Creates specific components
    public override void Init()
    {
        // Drops any earlier subscription before subscribing again.
        Clean();
		var gameEvents = GameplayComponents.Instance.
            GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
        // Only Goal and Timeout reach OnGameEvent; the power setup name identifies this
        // subscription.
        gameEvents.Subscribe
			(StaticConf.Training.SetupsNames.Power,
             GameEventsUtils.GetFlagsByEvents(new GameEvent[] { GameEvent.Goal, GameEvent.Timeout }),
             OnGameEvent
        );
	}

    // This method is an event handler subscribed to the FootballGameEvents class.
	// It receives notifications about events that generate the end of a match 	
	// We use it to obtain the result of the training, and send that result through the callback
    void OnGameEvent(GameEvent iEvent, object iParam)
    {
        // A goal ends the training as a success; any other event, which here can only be Timeout,
        // ends it as a failure.
        if(iEvent == GameEvent.Goal)
        {
            ExitWithSuccess();
        }
        else
        {
            ExitWithFailure();
        }
    }

    // Implementation of the template method. StopComponents do nothing here, because we use builtin components
    // The substitution of components are done when the training ends
    public override void StopComponents()
    {
       
    }

    // Destructor
   ~PowerTrainingSetup(){}

    // Implementation of the template method.  
	// Clean specific subscriptions
    protected override void Clean()
    {
        var gameEnvents = GameplayComponents.Instance.
           GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
        gameEnvents.Unsubscribe(StaticConf.Training.SetupsNames.Power.GetHashCode()); 
	}
}
