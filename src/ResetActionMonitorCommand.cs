/*
 * Resets the shared ActionMonitor fetched from GameplayComponents and completes at once; nothing
 * else is touched, and Interrupt_pv just defers to the base.
 */
using UnityEngine;

public class ResetActionMonitorCommand : BaseCommand {
	
	public ResetActionMonitorCommand () : base () { 
	}
	
	#region methods

	public static ResetActionMonitorCommand Create() {
		return ScriptableObject.CreateInstance<ResetActionMonitorCommand>();
	}
	
	#endregion
	
	#region BaseCommand
	override protected void Execute_pv() {

		ActionMonitor actionMonitor = GameplayComponents.Instance.GetObjectComponent<ActionMonitor>(StaticConf.GameComponentsID.ActionMonitor);
		actionMonitor.Reset();

		commandEndCallback();
		
	}
	
	override protected void Interrupt_pv() {
		base.Interrupt_pv();
	}
	
	#endregion
	
}
