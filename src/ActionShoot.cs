using System;
using UnityEngine;

/// <summary>
/// Base class for multi-program actions. Program 0 runs first; program 1 runs when an end condition
/// arrives and ends the action. An optional interrupt program can also be set.
/// </summary>
public abstract class ActionShoot : BaseActionHandler
{    
    /// <summary>
    /// The action callback.
    /// </summary>
    private Action<BaseActionParam>             actionCallback;
    
    /// <summary>        
    /// Cached singleton instances of the classes used by this action.
    /// </summary>    
    protected CommandScheduler                  scheduler;    
    protected FootballGameEvents                footballGameEvents;
    private FakePostActionWait                  postActionWait;
    private ActionTimeout                       actionTimeout;
    
    /// <summary>
    /// The InOut parameters of this action.
    /// </summary>
    protected ActionShootParam           	    inOutParam;
    
    /// <summary>
    /// The list of command shedule programs that this action must run.
    /// Each program will define a set of commands to run and the game events that will trigger the transition.
    /// </summary>    
    protected CommandSchedulerUtils.ActionBatchProgram batchPrograms;
    
    /// <summary>
    /// Mask that store the current set of end condition events of the action.
    /// </summary>
    private int 								endConditionEventsMask;
    
    /// <summary>
    /// Mask that store the current set of set timeout events of the action.
    /// </summary>
    private int 								setTimeoutEventsMask;
    
    /// <summary>
    /// Mask that store the current set of multiply timeout events of the action.
    /// </summary>
    private int 								mulTimeoutEventsMask;
    
    /// <summary>
    /// Trigger to indicate when the end condition was received.
    /// </summary>
    protected bool                              endConditionReceived;
    
    /// <summary>
    /// Store the game event that has triggered the timeout.
    /// </summary>
    private GameEvent                           timeoutEvent;
    
    /// <summary>
    /// Actions are composed by a set of command programs (used once) and configurations used on some of those commands. 
    /// This methods initialize only "one time" all programs and configurations that the action will use.
    /// </summary>
    public abstract void ConfigureBatchPrograms();
    public abstract void DisposeBatchPrograms();
    public abstract void StartingAction();
    public abstract void EndingAction();
    
    /// <summary>
    /// This last command program will be played when the action is interrupted to termitate the action.
    /// The associated program must exists on the game.
    /// </summary>	
	protected int interruptProgramIndex = -1;
    
    /// <summary>
    /// Creates and initiallizes the action instance.
    /// </summary>
    /// <param name="id">The unique action id.</param>
    public ActionShoot(int id) : base(id)
    {
        this.batchPrograms = new CommandSchedulerUtils.ActionBatchProgram();        
        // Default end conditions. InitAction replaces this mask with the one from the schema.
        this.endConditionEventsMask = GameEventsUtils.GetFlagsByEvents(new GameEvent[]{GameEvent.Goal,
                                                                                       GameEvent.OutOfPlay, 
                                                                                       GameEvent.Timeout, 
                                                                                       GameEvent.Interrupt});
    }
    
    /// <summary>
    /// Initializes the handler. This will take the references to the scheduler and football game events
    /// and also calls the programs configuration process.
    /// </summary>
    public override void InitializeHandler()
    {
        this.scheduler = GameplayComponents.Instance.GetObjectComponent<CommandScheduler>(StaticConf.GameComponentsID.Scheduler);
        this.footballGameEvents = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
        this.postActionWait = GameplayComponents.Instance.GetObjectComponent<FakePostActionWait>(StaticConf.GameComponentsID.PostActionWait);
        this.actionTimeout = GameplayComponents.Instance.GetObjectComponent<ActionTimeout>(StaticConf.GameComponentsID.ActionTimeout);
        
        // Subclasses must add their programs here; StartAction reads program index 0 and the
        // transitions read index 1.
        this.ConfigureBatchPrograms();
    }
    
    /// <summary>
    /// Terminates the handler and disposes the batch programs.
    /// </summary>
    public override void TerminateHandler()
    {
        this.DisposeBatchPrograms();
    }
    
    /// <summary>
    /// Initializes the action.
    /// </summary>
    /// <param name="actionInOutParam">ActionShootParam parameter (loaded previously).</param>
    public override void InitAction(BaseActionParam actionInOutParam)
    {	
        this.timeoutEvent = GameEvent.Unknown;
        this.endConditionReceived = false; 
        this.inOutParam = (ActionShootParam)actionInOutParam;
    	// The masks are taken per action from the schema bind info, so every action can listen for
    	// different events.
    	this.endConditionEventsMask = this.inOutParam.schemaBindInfo.endConditionsMask;
        this.setTimeoutEventsMask = this.inOutParam.schemaBindInfo.setTimeoutMask;
        this.mulTimeoutEventsMask = this.inOutParam.schemaBindInfo.mulTimeoutMask;
                
        // Initialize and configure InOut parameters
        this.footballGameEvents.ResetConfiguration();
        // Each end or timeout event is configured with cardinality 1.
        this.footballGameEvents.ConfigureCardinality(1, this.inOutParam.schemaBindInfo.endConditionsMask);
        this.footballGameEvents.ConfigureCardinality(1, this.inOutParam.schemaBindInfo.setTimeoutMask | this.inOutParam.schemaBindInfo.mulTimeoutMask);
        this.postActionWait.SetEndConditionsMask(this.inOutParam.schemaBindInfo.endConditionsMask);
        
        // Subscribe manager for game events        
        this.footballGameEvents.Subscribe(this.ID, endConditionEventsMask | setTimeoutEventsMask | mulTimeoutEventsMask, this.OnGameEvent);
    }
    
    /// <summary>
    /// Starts the action. 
    /// Integrates in the gameplay by sending the callback to be triggered 
    /// and by sending the request to start the action programs.
    /// </summary>
    /// <param name="actionCallback">Action callback to receive after action was properly terminated.</param>
    /// <param name="actionInOutParam">ActionShootParam parameter (loaded previously).</param>
    public override void StartAction(Action<BaseActionParam> actionCallback, BaseActionParam actionInOutParam)
    {
        this.StartingAction();
        
        this.actionCallback = actionCallback;
        // Subscribed before RunProgram, so a program that ends immediately still reaches
        // OnSchedulerProgramEnd.
        this.scheduler.OnProgramEnd += this.OnSchedulerProgramEnd;
        
        // Execute action at the first program stored
        this.batchPrograms.RunProgram(this.batchPrograms.GetOrderedProgramsID()[0], this.scheduler);
    }
    
    /// <summary>
    /// Interrupts the action. If defined, the last program will be played to let the action software be in a clean state and then end the action.
    /// </summary>
    /// <param name="actionCallback">Action callback to receive after action was properly terminated.</param>
    /// <param name="inOutParam">In out parameter for closing this action.</param>
    public override void InterruptAction (Action<BaseActionParam> actionCallback, BaseActionParam inOutParam)
    {	
		// Without an interrupt program, or when it is already running, the interrupt is ignored
		// and the earlier callback is kept.
		if(this.interruptProgramIndex != -1 && this.batchPrograms.CurrentProgram != this.interruptProgramIndex) 
        {
            // Replaced so that the controller's EndAction gets the final callback after the
            // interrupt program.
            this.actionCallback = actionCallback;
        	
        	if( this.scheduler.IsProcessingCommand() )
        	{
	        	// Flushes any running batch so the interrupt program does not run alongside it.
	        	this.scheduler.FlushCurrentBatch(true);
        	}
	        
	        inOutParam.endCondition = GameEvent.Interrupt;
	        
	        // Execute action at the last program stored
	        this.batchPrograms.RunProgram(this.interruptProgramIndex, this.scheduler);
        }
    }
    
    /// <summary>
    /// Callback function executed when any of the command programs ends. At this moment the logic to transit to the next program is retrieved.
    /// NOTE: Each action must obrigatory implement the EndAction() call to complete the action.
    /// </summary>
    /// <param name="programId">Program identifier.</param>
    protected virtual void OnSchedulerProgramEnd(int programId)
    {        
        // Both branches read indexes 0 and 1, so at least two programs must be configured.
        if (programId == this.batchPrograms.GetOrderedProgramsID()[0])
        {            
            //  Transite from the first action program to the second action program.
        }
        else if (programId == this.batchPrograms.GetOrderedProgramsID()[1])
        {
            //  Terminate the second program and end the action.
            this.EndAction();
        }
    }
    
    /// <summary>
    /// Event received when a game-event is received by a game object (usually the ball or a player) and the event to process
    /// has been recognized valid in the current context for this action.
    /// </summary>
    protected virtual void EndConditionReceived()
    {
    	// Guards against starting program 1 twice when it is already the current program.
    	if(this.batchPrograms.CurrentProgram != this.batchPrograms.GetOrderedProgramsID()[1])
    	{
	        if(this.scheduler.IsProcessingCommand())
	        {
	            this.scheduler.FlushCurrentBatch(true);
	        }
	        
	        //	Execute action at the second program because the end condition was received and properly processed.
	        this.batchPrograms.RunProgram(this.batchPrograms.GetOrderedProgramsID()[1], this.scheduler);
    	}
    }
    
    /// <summary>
    /// Terminates the action. 
    /// CAREFUL! this method must be always executed at the end of the action, if not the game will lock and the action will stop responding.
    /// </summary>
    protected void EndAction()
    {
        // Unsubscribes before the callback so that the next action's programs do not trigger this
        // handler.
        this.scheduler.OnProgramEnd -= this.OnSchedulerProgramEnd;
        
        // Reset the events and unsubscribe the event manager
        this.footballGameEvents.Unsubscribe(this.ID); 
        this.footballGameEvents.Reset();
        
        this.EndingAction();
        
        // Call the callback that will properly terminate the action        
        this.actionCallback(this.inOutParam);        
    }
    
    /// <summary>
    /// Callback action function executed when an in game event is thrown from any game object and 
    /// it's important for the action in the runtime and the active context.
    /// </summary>
    /// <param name="gameEvent">Ingame event received.</param>
    /// <param name="eventParam">Extra parameter related to the ingame event.</param>
    private void OnGameEvent(GameEvent gameEvent, object eventParam)
    {
        // One event can match several masks, so all three checks run. The timeout checks come
        // first so timeoutEvent is set before an end condition reads it.
        if((this.setTimeoutEventsMask & (int)gameEvent) > 0)
        {
            this.timeoutEvent = gameEvent;
            this.OnSetTimeout(gameEvent, eventParam);
        }
        
        if((this.mulTimeoutEventsMask & (int)gameEvent) > 0)
        {
            this.timeoutEvent = gameEvent;
            this.OnMulTimeout(gameEvent, eventParam);
        }
        
        if((this.endConditionEventsMask & (int)gameEvent) > 0)
        {
            this.OnEndCondition(gameEvent, eventParam);
        }
    }
    
    private void OnSetTimeout(GameEvent gameEvent, object eventParam)
    {
        float time = 0.0f;
        // The timeout restarts only when the schema defines a value for this event.
        if(this.inOutParam.schemaBindInfo.GetTimeoutSetValue(gameEvent, ref time))
        {
            this.actionTimeout.WaitRestart(time);
        }
    }
        
    private void OnMulTimeout(GameEvent gameEvent, object eventParam)
    {
        // A multiplier of 1.0 leaves the timeout as it is. For example, a current timeout of 4 s
        // with a multiplier of 0.5 gives a restart at 2 s.
        float time = 1.0f;
        if(this.inOutParam.schemaBindInfo.GetTimeoutMulValue(gameEvent, ref time))
        {
            this.actionTimeout.WaitRestart(this.actionTimeout.CurrentTimeout * time);
        }
    }
       
    private void OnEndCondition(GameEvent gameEvent, object eventParam)
    {    	
        this.actionTimeout.WaitStop();
        // A timeout is reported as the event that last set it. For example, if event E set the
        // timeout and it then expired, endCondition is E.
        this.inOutParam.endCondition = gameEvent == GameEvent.Timeout && this.timeoutEvent != 0 ? this.timeoutEvent : gameEvent;
               
    	// Only the first end condition subscribes; later ones only update endCondition.
    	if(!this.endConditionReceived)
    	{    		
    		// Do not execute end condition callback here! Delegate to wait to the queue process terminate.
    		this.endConditionReceived = true;
    		this.footballGameEvents.OnProcessQueue += this.OnProcessQueue;
    	}
    }
    
    private void OnProcessQueue(int queueCount)
    {
		// Stays subscribed while the queue still holds events. Once it is empty it unsubscribes, so
		// this transitions at most once per subscription.
		if(queueCount > 0)
			return;
		this.footballGameEvents.OnProcessQueue -= this.OnProcessQueue;
		if(this.endConditionReceived)
		{
        	this.EndConditionReceived();
        }        
    }
    
    /// <summary>
    /// Class destructor.
    /// </summary>
    ~ActionShoot()
    {
        this.actionCallback = null;
        this.scheduler = null;
        this.inOutParam = null;
        this.footballGameEvents = null;
        this.postActionWait = null;
        this.actionTimeout = null;
        this.batchPrograms = null;
    }
}
