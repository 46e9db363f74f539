/*
 * Does no work on execution and only calls commandEndCallback so the sequence continues.
 */
using UnityEngine;

public class StartVideoRecordCommand : BaseCommand
{
	public static StartVideoRecordCommand Create()
	{
		return ScriptableObject.CreateInstance<StartVideoRecordCommand>();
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
