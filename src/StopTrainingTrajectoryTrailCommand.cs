/*
 * Casts the command parameters to ShootParam and calls StopComponents on its trainingSetup, then
 * ends. The parameters must be a ShootParam whose training setup is set.
 */
using UnityEngine;

public class StopTrainingTrajectoryTrailCommand : BaseCommand
{
	public float simulationTime = 2f;

	public static StopTrainingTrajectoryTrailCommand Create()
	{
		return ScriptableObject.CreateInstance<StopTrainingTrajectoryTrailCommand>();
	}

	protected override void Execute_pv()
	{
		ShootParam param = parameters as ShootParam;
		param.trainingSetup.StopComponents ();

		commandEndCallback();
	}
	
	protected override void Interrupt_pv()
	{
		base.Interrupt_pv();
	}
}
