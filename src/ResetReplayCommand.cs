/*
 * Ends immediately without touching any component: Execute_pv only invokes the completion
 * callback, and Interrupt_pv defers to the base.
 */
using UnityEngine;

public class ResetReplayCommand : BaseCommand {
	
	public ResetReplayCommand () : base () { 
	}
	
	#region methods

	public static ResetReplayCommand Create() {
		return ScriptableObject.CreateInstance<ResetReplayCommand>();
	}
	
	#endregion
	
	#region BaseCommand
	override protected void Execute_pv() {
		
		commandEndCallback();
		
	}
	
	override protected void Interrupt_pv() {
		base.Interrupt_pv();
	}
	
	#endregion
	
}
