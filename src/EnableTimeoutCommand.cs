/*
 * Starts the shared action timer and completes at once, so the sequence continues while the timer
 * runs. When the timer expires, the configured game event is raised through the football events
 * component. Both the wait (default 60) and the event (default Timeout) are serialized, so each
 * asset instance can use its own.
 */
using UnityEngine;

public class EnableTimeoutCommand : BaseCommand {
	
	[SerializeField]
	public float timeout = 60;

	[SerializeField]
	public GameEvent gameEvent = GameEvent.Timeout;
	
	public EnableTimeoutCommand () : base () { 
	}
	
	#region methods

	public static EnableTimeoutCommand Create() {
		return ScriptableObject.CreateInstance<EnableTimeoutCommand>();
	}
	
	#endregion
	
	#region BaseCommand
	override protected void Execute_pv() {
		
		ActionTimeout actTimeout = GameplayComponents.Instance.GetObjectComponent<ActionTimeout>(StaticConf.GameComponentsID.ActionTimeout);
		actTimeout.WaitStart(timeout, OnTimeout);
		
		commandEndCallback();
		
	}

	/// <summary>
	/// Runs later, as the ActionTimeout callback, after this command has already ended.
	/// </summary>
	void OnTimeout() {
		FootballGameEvents footballGameEvents = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
		footballGameEvents.NotifyEvent(gameEvent);
	}
	
	override protected void Interrupt_pv() {
		base.Interrupt_pv();
	}
	
	#endregion
	
}
