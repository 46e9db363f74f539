/*
 * Completes as soon as it executes: Execute_pv only calls commandEndCallback, and this code does
 * not read activeState, an inspector flag that defaults to true.
 */
using UnityEngine;

public class BallHighlightOnCollisionSetActiveCommand : BaseCommand
{
	#region public
	public static new BallHighlightOnCollisionSetActiveCommand Create()
	{
		return ScriptableObject.CreateInstance<BallHighlightOnCollisionSetActiveCommand>();
	}
	#endregion
	
	#region public & inspector
	public bool activeState = true;
	#endregion
	

	protected override void Execute_pv()
	{
		commandEndCallback();
	}
	
	protected override void Interrupt_pv ()
	{
		base.Interrupt_pv();
	}
}
