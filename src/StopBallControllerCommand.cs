/*
 * Turns off both the position-and-velocity controller and the action kinematic component, then
 * ends at once. Setting enabled to false stops Unity from calling their per-frame update methods
 * until something enables them again.
 */
using UnityEngine;

public class StopBallControllerCommand : BaseCommand
{
	public static StopBallControllerCommand Create()
	{
		return ScriptableObject.CreateInstance<StopBallControllerCommand>();
	}
	
	protected override void Execute_pv()
	{
        PositionAndVelocityController controller = GameplayComponents.Instance.GetObjectComponent<PositionAndVelocityController>(StaticConf.GameComponentsID.PositionAndVelocityController);
		controller.enabled = false;
        ActionKinematicComponent actionKinematicComponent = GameplayComponents.Instance.GetObjectComponent<ActionKinematicComponent>(StaticConf.GameComponentsID.ActionKinematicComponent);
        actionKinematicComponent.enabled = false;

		commandEndCallback();
	}
	
	protected override void Interrupt_pv()
	{
		base.Interrupt_pv();
	}
}
