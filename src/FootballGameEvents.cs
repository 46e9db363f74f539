/*
 * Wraps a GameEventsDispatcher in a Unity component that queues event notifications and hands them
 * to the dispatcher one at a time, optionally tagging each one with a CPU or human player type.
 * Awake subscribes to the ActionController's begin and end events. While an action runs, calls
 * that change cardinality limits are ignored, and when the action ends all limits are cleared. A
 * notification raised from inside a subscriber callback is only queued, and it is dispatched after
 * the current dispatch returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class FootballGameEvents : MonoBehaviour {

	/// <summary>
	/// Raised once per dequeued event, but only after any events queued behind it have been drained
	/// recursively, so the count it reports is the queue length at that later moment.
	/// </summary>
	public event Action<int> OnProcessQueue;
	
	private ActionController actionController;
	private GameEventsDispatcher eventsDispatcher;
	
	/// <summary>
	/// Shared instances reused by every parameterless CPU or human notification, so subscribers
	/// must not keep or mutate them.
	/// </summary>
	private BaseFootballGameEventsParam defaultCpuEventParam = new BaseFootballGameEventsParam();
	private BaseFootballGameEventsParam defaultHumanEventParam = new BaseFootballGameEventsParam();
	
	/// <summary>
	/// Parallel queues: every enqueue and dequeue touches both, so the nth event always pairs with
	/// the nth parameter, which may be null.
	/// </summary>
	private Queue<GameEvent> eventQ = new Queue<GameEvent>();
	private Queue<BaseFootballGameEventsParam> paramQ = new Queue<BaseFootballGameEventsParam>();

	/// <summary>
	/// True between OnActionBegin and OnActionEnd, and used to freeze the cardinality configuration
	/// for the length of an action.
	/// </summary>
	private bool actionStarted = false;
		
	private void Awake() {
		this.enabled = false;
		
		eventsDispatcher = new GameEventsDispatcher();
		
		actionController = GameplayComponents.Instance.GetObjectComponent<ActionController>(StaticConf.GameComponentsID.ActionController);
		actionController.OnActionBegin += OnActionBegin;
		actionController.OnActionEnd += OnActionEnd;
		
		defaultCpuEventParam.playerType = BaseFootballGameEventsParam.TYPE_CPU;
		defaultHumanEventParam.playerType = BaseFootballGameEventsParam.TYPE_HUMAN;
		
		// One combined mask with a limit of 1: the first of these six events to be notified uses
		// the whole budget, and the rest are dropped until the counter is reset. The first
		// OnActionEnd wipes this limit, and nothing here installs it again.
		eventsDispatcher.ConfigureEvent(1, new GameEvent[] {
			GameEvent.Interrupt, GameEvent.Timeout, GameEvent.Goal, GameEvent.OutOfPlay,
			GameEvent.Intercept, GameEvent.Block 
		});
	}
	
	private void OnActionEnd(int actionId, BaseActionParam obj) {
		actionStarted = false;
		// Clears every limit, including the default one from Awake, so each new action starts
		// unrestricted unless it is configured again before it begins.
		eventsDispatcher.ResetConfiguration();		
	}

	private void OnActionBegin(int actionId, BaseActionParam actionParam) {
		actionStarted = true;
	}
	
	/// <summary>
	/// Silently does nothing while an action is running, and a mask that is already configured
	/// keeps its first limit.
	/// </summary>
	public void ConfigureCardinality(int cardinality, params GameEvent[] gameEvents) {
		if(!actionStarted) {
			eventsDispatcher.ConfigureEvent(cardinality, gameEvents);		
		}
	}

	public void ConfigureCardinality(int cardinality, int flagMask) {
		if(!actionStarted) {
			eventsDispatcher.ConfigureEvent(cardinality, flagMask);		
		}
	}
	
	/// <summary>
	/// Zeroes the delivered counts but keeps the configured limits.
	/// </summary>
	public bool ResetNotificationCounter() {
		return eventsDispatcher.ResetNotificationCounter();
	}
	
	public void ResetConfiguration() {
		if(!actionStarted) {
			eventsDispatcher.ResetConfiguration();
		}
	}

	public void Subscribe(int subscriberId, int eventFilter, Action<GameEvent, object> onEvent) {
		eventsDispatcher.Subscribe(subscriberId, eventFilter, onEvent);
	}
	
	public void Unsubscribe(int subscriberId) {
		eventsDispatcher.Unsubscribe(subscriberId);
	}
	
	public bool IsSubscribed(int subscriberId) {
		return eventsDispatcher.IsSubscribed(subscriberId);
	}

	public void NotifyEventAsCPU(GameEvent gameEvent) {
		NotifyEventAsCPU(gameEvent, defaultCpuEventParam);
	}
	
	public void NotifyEventAsHuman(GameEvent gameEvent) {
		NotifyEventAsHuman(gameEvent, defaultHumanEventParam);
	}
	
	public void NotifyEvent(GameEvent gameEvent) {
		NotifyEvent(gameEvent, null);
	}

	/// <summary>
	/// Overwrites playerType on the caller's object before queueing it.
	/// </summary>
	public void NotifyEventAsCPU(GameEvent gameEvent, BaseFootballGameEventsParam eventParam) {
		eventParam.playerType = BaseFootballGameEventsParam.TYPE_CPU;
		NotifyEvent(gameEvent, eventParam);
	}
	
	public void NotifyEventAsHuman(GameEvent gameEvent, BaseFootballGameEventsParam eventParam) {
		eventParam.playerType = BaseFootballGameEventsParam.TYPE_HUMAN;
		NotifyEvent(gameEvent, eventParam);
	}

	public void NotifyEvent(GameEvent gameEvent, BaseFootballGameEventsParam eventParam) {
		eventQ.Enqueue(gameEvent);
		paramQ.Enqueue(eventParam);
		
		// While the dispatcher is delivering (for example when this is called from a subscriber
		// callback), the event only waits in the queue and is picked up by the ProcessQueue call
		// already on the stack.
		if(!eventsDispatcher.Notifying) {
			ProcessQueue();
		}
	}

	/// <summary>
	/// Requires a non-empty queue, because Dequeue throws on an empty one. An event that the
	/// dispatcher refuses because of a limit is still dequeued and lost.
	/// </summary>
	private void ProcessQueue() {
		GameEvent gameEvent = eventQ.Dequeue();
		BaseFootballGameEventsParam gameEventParam = paramQ.Dequeue();
			
		eventsDispatcher.NotifyEvent(gameEvent, gameEventParam);
		
		if(eventQ.Count > 0) {
			ProcessQueue();
		}
		
		if(OnProcessQueue != null) {
			OnProcessQueue(eventQ.Count);
		}
	}
	
	/// <summary>
	/// Drops pending events and zeroes the counters, but keeps subscribers and limits, and disables
	/// the component.
	/// </summary>
	public void Reset() {
		this.enabled = false;
		eventQ.Clear();
		paramQ.Clear();
		eventsDispatcher.Reset();
	}

	public bool Busy {
		get { return eventsDispatcher.Notifying; }
	}

	/// <summary>
	/// Unhooks from the controller so it stops calling into this destroyed component.
	/// </summary>
	private void OnDestroy() {
		if(actionController != null) {
			actionController.OnActionBegin -= OnActionBegin;
			actionController.OnActionEnd -= OnActionEnd;
		}
		eventsDispatcher = null;
		actionController = null;
	}
}
