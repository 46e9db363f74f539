/*
 * Finishes immediately when executed, calling commandEndCallback and nothing else; this code reads
 * neither mHighlighter nor the inspector flag activeState.
 */
using UnityEngine;

public class BallHighlighterSetActiveCommand : BaseCommand
{
	#region public
	public static new BallHighlighterSetActiveCommand Create()
	{
		return ScriptableObject.CreateInstance<BallHighlighterSetActiveCommand>();
	}
	#endregion
	
	#region private
	private HighlighterOnObj mHighlighter;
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
