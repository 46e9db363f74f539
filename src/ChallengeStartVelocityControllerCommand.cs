/*
 * Configures the PositionAndVelocityController for the current scheduled challenge and ends at
 * once. Velocity checking follows enableVelocityCheck, and goal checking is off for basket
 * challenges and on for every other challenge type.
 */
using UnityEngine;

public class ChallengeStartVelocityControllerCommand : BaseCommand
{
	/// <summary>
	/// Defaults to true and can be set per command instance in the inspector.
	/// </summary>
	public bool enableVelocityCheck = true;
	public static new ChallengeStartVelocityControllerCommand Create()
	{
		return ScriptableObject.CreateInstance<ChallengeStartVelocityControllerCommand>();
	}
	
	protected override void Execute_pv()
	{
		PositionAndVelocityController positionController = GameplayComponents.Instance.GetObjectComponent<PositionAndVelocityController>(StaticConf.GameComponentsID.PositionAndVelocityController);
			 	
		positionController.EnableCheckVelocity = enableVelocityCheck;
		
		bool basketScene = ScheduledChallengeTraining.Instance.CurrentChallengeData.challengeType == Utils.ChallengeType.BASKETCHALLENGE;
		if(basketScene)
		{
			//Turn off goal conde detection
			positionController.EnableGoalCheck = false;
		}
		else
		{
			positionController.EnableGoalCheck = true;
		}
		
		commandEndCallback();
	}

	protected override void Interrupt_pv () 
	{
		base.Interrupt_pv();
	}
}
