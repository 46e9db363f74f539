/*
 * Copies the two inspector flags onto the shared position-and-velocity controller's velocity and
 * goal checks, then ends at once.
 */
using UnityEngine;

public class StartVelocityControllerCommand : BaseCommand
{
	/// <summary>
	/// Both flags default to true, so an unconfigured command turns both checks on.
	/// </summary>
	public bool enableVelocityCheck = true;
	public bool enableGoalCheck = true;

	public static StartVelocityControllerCommand Create()
	{
		return ScriptableObject.CreateInstance<StartVelocityControllerCommand>();
	}

	protected override void Execute_pv()
	{
		PositionAndVelocityController controller = GameplayComponents.Instance.GetObjectComponent<PositionAndVelocityController>(StaticConf.GameComponentsID.PositionAndVelocityController);
		controller.EnableCheckVelocity = enableVelocityCheck;
		controller.EnableGoalCheck = enableGoalCheck;

		commandEndCallback();
	}

	protected override void Interrupt_pv()
	{
		base.Interrupt_pv();
	}
}
