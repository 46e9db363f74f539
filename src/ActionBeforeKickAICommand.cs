/*
 * Starts the AI shot simulation only once the trajectory predictor is free. While PredictIsBusy,
 * StartAnimationShot pauses the field animation and calls itself again after 0.01 s through the
 * WaitUtils coroutine. Once free, it reads the ShootParam, starts the simulation with its schema
 * logic type and ends the command.
 */
using UnityEngine;

public class ActionBeforeKickAICommand : BaseCommand
{
	
	private SoccerPlayingField playingField;
	
	public static new ActionBeforeKickAICommand Create()
	{	
		return ScriptableObject.CreateInstance<ActionBeforeKickAICommand>();
	}
	
	protected override void Execute_pv()
	{		
		StartAnimationShot();		
	}
	
	private void StartAnimationShot()
	{
		PredictBallTrajectory predictBallTrajectory = GameplayComponents.Instance.GetObjectComponent<PredictBallTrajectory>(StaticConf.GameComponentsID.PredictBallTrajectory);
		playingField = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
		ActionKinematicComponent actionKinematicCamera = GameplayComponents.Instance.GetObjectComponent<ActionKinematicComponent>(StaticConf.GameComponentsID.ActionKinematicComponent);
		
		// Runs on every poll, so while the predictor stays busy the camera is initialised again
		// every 0.01 s.
		actionKinematicCamera.Init();
		
		if (predictBallTrajectory.PredictIsBusy) 
		{
			//If there's a previous shoot that is still being forecast we wait to start the new shot
			playingField.PauseAnimation(true);
			WaitUtils waitHandler = GameplayComponents.Instance.GetObjectComponent<WaitUtils>(StaticConf.GameComponentsID.WaitUtils);
			waitHandler.StartCoroutine(waitHandler.Wait(0.01f, StartAnimationShot));
		} 
		else 
		{
			//We're ready to start the actions.
			ShootParam param = parameters as ShootParam;
			
			// Only PowerShoot lifts the pause; for other power-ups a pause set by the busy branch
			// stays in place.
			if(param.powerUpSelected == ShootPowerUp.PowerShoot)
			{
				playingField.PauseAnimation(false);
			}
			
			this.playingField.StartAISimulation(param.schemaLogicType);
			
			commandEndCallback();
		}
	}

	protected override void Interrupt_pv () 
	{
		base.Interrupt_pv();
	}
}
