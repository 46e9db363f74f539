using UnityEngine;

/// <summary>
/// Keeps two predicted paths of the ball, one for the human player's shot and one for the
/// computer's, each computed with the ball's BallPrediction from the kick's impulse, spin and start
/// state. PredictIsBusy is true only while a path is being computed.
/// </summary>
public class PredictBallTrajectory : MonoBehaviour
{
	/// <summary>
	/// Room for the steps of one path; the ball's BallPrediction stops at its own frame limit.
	/// </summary>
	public int maxPredictions = 1000;

	private BallPrediction.PredictionValues[] playerShoot;
	private int playerShootLength;
	private BallPrediction.PredictionResultType playerShootResult;

	private BallPrediction.PredictionValues[] aiShoot;
	private int aiShootLength;
	private BallPrediction.PredictionResultType aiShootResult;

	private bool busy;

	public bool PredictIsBusy
	{
		get { return busy; }
	}

	public void PredictPlayerShoot(Vector3 impulse, Vector2 spin, Vector3 startVelocity, Vector3 startAngularVelocity, Vector3 startPosition, Vector3 externalForce)
	{
		playerShoot = Predict(impulse, spin, startVelocity, startAngularVelocity, startPosition, externalForce, out playerShootLength, out playerShootResult);
	}

	public void PredictAIShoot(Vector3 impulse, Vector2 spin, Vector3 startVelocity, Vector3 startAngularVelocity, Vector3 startPosition, Vector3 externalForce)
	{
		aiShoot = Predict(impulse, spin, startVelocity, startAngularVelocity, startPosition, externalForce, out aiShootLength, out aiShootResult);
	}

	public BallPrediction.PredictionValues[] GetPredictionPlayerShoot(out int arrayLength, out BallPrediction.PredictionResultType resultType)
	{
		arrayLength = playerShootLength;
		resultType = playerShootResult;
		return playerShoot;
	}

	public BallPrediction.PredictionValues[] GetPredictionAIShoot(out int arrayLength, out BallPrediction.PredictionResultType resultType)
	{
		arrayLength = aiShootLength;
		resultType = aiShootResult;
		return aiShoot;
	}

	private BallPrediction.PredictionValues[] Predict(Vector3 impulse, Vector2 spin, Vector3 startVelocity, Vector3 startAngularVelocity, Vector3 startPosition, Vector3 externalForce,
		out int arrayLength, out BallPrediction.PredictionResultType resultType)
	{
		busy = true;
		GameObject ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
		BallPrediction prediction = ball.GetComponent<BallPrediction>();

		BallPrediction.PredictionValues[] values = new BallPrediction.PredictionValues[Mathf.Max(maxPredictions, prediction.maxFramePredict + 1)];
		prediction.PredictionArray = values;
		prediction.SettingForce(impulse, spin, startVelocity, startAngularVelocity, startPosition, externalForce);
		while(prediction.PredictAndStore())
		{
		}
		prediction.GetPredictionValues(out arrayLength, out resultType);

		MatchResourcesManager.Instance.ReleaseObject(ball);
		busy = false;
		return values;
	}
}
