/*
 * Does no work on execution and simply calls commandEndCallback so the sequence can continue.
 */
using UnityEngine;

public class StopVideoRecordCommand : BaseCommand
{
	public static StopVideoRecordCommand Create()
	{
		return ScriptableObject.CreateInstance<StopVideoRecordCommand>();
	}

	protected override void Execute_pv()
	{
		commandEndCallback();
	}

	protected override void Interrupt_pv()
	{
		base.Interrupt_pv();
	}
}
