/*
 * Starts the interception quick-time event. The InterceptDirector is set up from the command's
 * InterceptQTEParam and the main player's vision skill, and the ball carrier's animation plays.
 * After the parameter's shoot duration, a WaitUtils coroutine predicts the shot trajectory, starts
 * the director and the player's animation, moves the ball kinematically along the prediction and
 * shows the QTE page. The command then ends while the event keeps running.
 */
using UnityEngine;
using UIMenu;
using FootballManagement;

public class StartInterceptQTEAnimationCommand : BaseCommand {
	BallForcesSystem ballForcesystem;
	InterceptQTEParam param;
	InterceptDirector interceptDirector;
	public StartInterceptQTEAnimationCommand () {
	}

	public static StartInterceptQTEAnimationCommand Create() {
		return ScriptableObject.CreateInstance<StartInterceptQTEAnimationCommand>();
	}

	/// <summary>
	/// parameters must be an InterceptQTEParam; any other type makes param null and the next line
	/// throws.
	/// </summary>
	protected override void Execute_pv() {
		param = parameters as InterceptQTEParam;
		interceptDirector = GameplayComponents.Instance.GetObjectComponent<InterceptDirector>(StaticConf.GameComponentsID.InterceptDirector);
		ballForcesystem = param.ball.GetComponent<BallForcesSystem>();
		SetupDirector();
		param.opponentWithBall.GetComponent<Animation>().Play();

		var wait = GameplayComponents.Instance.GetObjectComponent<WaitUtils>(StaticConf.GameComponentsID.WaitUtils);

		wait.StartCoroutine(wait.Wait(param.shootDuration, StratInterceptQTE));
	}

	void StratInterceptQTE ()
	{
		PredictBallTrajectory predictBallTrajectory =
			GameplayComponents.Instance.GetObjectComponent<PredictBallTrajectory>(StaticConf.GameComponentsID.PredictBallTrajectory);
		int safeIndex;
		BallPrediction.PredictionResultType predictionResult;
		var predictionValues = predictBallTrajectory.GetPredictionPlayerShoot(out safeIndex, out predictionResult);
		interceptDirector.Start();
		param.player.GetComponent<Animation>().Play();
		ballForcesystem.StartSystemKinematic(ref predictionValues, safeIndex, new Vector3(), false);
		UIController.Menu.ShowContents(new int[] { "PageInterceptQTEEventContent".GetHashCode() });
		commandEndCallback.Invoke();
    }

	void SetupDirector() {
        interceptDirector.Param = param;
        interceptDirector.SetDifficulty(ManagementDataManager.GetInstance().MainPlayer.FootballSkillsWithEquip.Vision01);
        interceptDirector.Reset();
	}

	protected override void Interrupt_pv ()
	{
		base.Interrupt_pv ();
	}
}
