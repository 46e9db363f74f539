/*
 * Does no work of its own: executing only reports completion through commandEndCallback, and
 * interruption defers to BaseCommand.
 */
using UnityEngine;

public class CameraButtonActivateCommand : BaseCommand
{
	#region public
	public static new CameraButtonActivateCommand Create()
	{
		return ScriptableObject.CreateInstance<CameraButtonActivateCommand>();
	}
	#endregion

	#region private
	private HighlighterOnObj mHighlighter;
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
