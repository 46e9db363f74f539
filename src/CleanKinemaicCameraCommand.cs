/*
 * Deinitialises the ActionKinematicComponent, the counterpart of the Init call that
 * ActionBeforeKickAICommand makes before an AI shot, then ends the command.
 */
using UnityEngine;

public class CleanKinemaicCameraCommand : BaseCommand
{
	public static new CleanKinemaicCameraCommand Create()
	{
		return ScriptableObject.CreateInstance<CleanKinemaicCameraCommand>();
	}

	protected override void Execute_pv()
	{
		ActionKinematicComponent actionKinematic = GameplayComponents.Instance.GetObjectComponent<ActionKinematicComponent>(StaticConf.GameComponentsID.ActionKinematicComponent);
		actionKinematic.Deinit();
		
		commandEndCallback();
	}
	
	protected override void Interrupt_pv ()
	{
		base.Interrupt_pv();
	}
}
