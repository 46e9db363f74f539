/*
 * A command that does no work of its own: Execute_pv only reports completion, so the sequence
 * moves straight on, and Interrupt_pv defers to the base.
 */
using UnityEngine;
using AI;

public class EnableAICommand : BaseCommand {
	
	public EnableAICommand () : base () { 
	}
	
	#region methods

	public static EnableAICommand Create() {
		return ScriptableObject.CreateInstance<EnableAICommand>();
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
