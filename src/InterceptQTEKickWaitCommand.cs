/*
 * Predicts the pass flight from the kick vector stored in InterceptQTEParam. It then places the
 * intercepting player so that running at full speed brings them into tackle range as the ball
 * arrives. The prediction can still be busy, so StartAnimationShot re-schedules itself through
 * WaitUtils until the predictor is idle; only then does it start the receiver's run clip and end
 * the command.
 */
using UnityEngine;
using AI;

public class InterceptQTEKickWaitCommand : BaseCommand {
	
	private BallForcesSystem ballForcesystem;

	private InterceptQTEParam param;

	private Animation receiveranim;

	public InterceptQTEKickWaitCommand() : base () {
	}
	
	#region methods
	
	public static InterceptQTEKickWaitCommand Create() {
		return ScriptableObject.CreateInstance<InterceptQTEKickWaitCommand>();
	}
	
	#endregion
	
	#region BaseCommand
	override protected void Execute_pv() {

		this.param = this.parameters as InterceptQTEParam;

		PredictBallTrajectory ball_trajectory = GameplayComponents.Instance.GetObjectComponent<PredictBallTrajectory>(StaticConf.GameComponentsID.PredictBallTrajectory);
		ball_trajectory.PredictPlayerShoot(param.out_direction, (Vector2)param.out_ball_spin, param.ball.rigidbody.velocity, param.ball.rigidbody.angularVelocity, param.ball.transform.position, Vector3.zero);
		this.receiveranim = param.opponentReceiver.GetComponent<Animation>();
		StartAnimationShot();

	}

	private void StartAnimationShot() {
		PredictBallTrajectory ball_trajectory = GameplayComponents.Instance.GetObjectComponent<PredictBallTrajectory>(StaticConf.GameComponentsID.PredictBallTrajectory);
		if (ball_trajectory.PredictIsBusy)
		{
			WaitUtils startShootCoroutine = GameplayComponents.Instance.GetObjectComponent<WaitUtils>(StaticConf.GameComponentsID.WaitUtils);
			// Polls again after one frame's delta time; the command stays unfinished for as long
			// as the prediction is busy.
			startShootCoroutine.StartCoroutine(startShootCoroutine.Wait(Time.deltaTime, StartAnimationShot));
		}
		else
		{
			int n_predictions_shoot;
            BallPrediction.PredictionResultType resultType;
			BallPrediction.PredictionValues[] predict_shoot = ball_trajectory.GetPredictionPlayerShoot(out n_predictions_shoot, out resultType);
			float mind = float.MaxValue;
			for (int i = 0; i < n_predictions_shoot; i++) {
				float distance = Vector3.Distance(param.trajectoryCenter, predict_shoot[i].position);
				if (distance < mind) {
					param.realTrajectoryCenter = predict_shoot[i].position;
					param.realPassDuration = predict_shoot[i].time;
				}
				mind = distance;
			}
			// The run distance is max speed times the time left after the tackle: a speed of 8, a
			// pass of 2 s and a tackle of 0.5 s give 12 units, so with tackleRadius 1 the player
			// starts 13 units out along the perpendicular, facing the trajectory.
			float runspace = param.player.GetComponent<Player>().Stat.MaxSpeed * (param.realPassDuration - param.tackleDuration);
			Vector3 plpos = param.trajectoryCenter + param.trajectoryPerpendicular * (param.tackleRadius + runspace);
			plpos.y = param.player.transform.position.y;
			param.player.transform.position = plpos;
			param.player.transform.forward = -param.trajectoryPerpendicular;
			this.receiveranim.Play();
			// Seeking to runDuration starts the receiver part-way through the run clip set up by
			// InterceptCalculateOpponentInformationCommand.
			this.receiveranim[param.runAnimationName].time = param.runDuration;
			commandEndCallback();
		}
	}



	override protected void Interrupt_pv() {
		base.Interrupt_pv();
	}
	#endregion
	
}
