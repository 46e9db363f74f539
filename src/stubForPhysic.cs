/*
 * Drives a ball test from inspector flags: start, reset and stop are one-shot triggers that Update
 * acts on and clears, and Kick and Stop just set them. A start runs a prediction from the ball's
 * current rigidbody state, draws the path in red, and hands it to the force system to replay
 * kinematically.
 */
using UnityEngine;

public class stubForPhysic: MonoBehaviour 
{
	private Vector3 originalPos;
	
	public Transform ballTransform;
	public bool ballGravity = false;
	public bool start = false;
	public bool reset = false;
	public bool stop = false;
	public BallForcesSystem ballForcesSystem;
	public BallPrediction ballPrediction;
	public Vector3 impulse;
	public Vector2 relativeImpulsePos;
	public Vector3 wind;
	public float forceMagnitude;
	public float scale = 1;

	void Start () 
	{
		Stadium stadium = GameObject.FindWithTag("Stadium").GetComponent<Stadium>();
		ballForcesSystem.Init(stadium.ground.gameObject);
		ballForcesSystem.StopSystem();
		
		ballPrediction.Init();
		
		originalPos = ballTransform.position;
	}

	void OnDestroy () 
	{
	}

	void Update()
	{
		if (ballGravity)
		{
			ballForcesSystem.rigidbody.useGravity = ballGravity;
			ballGravity = false;	
		}
		
		if(start)
		{
			// Sized to 1000 entries, so maxFramePredict must not exceed that.
			BallPrediction.PredictionValues[] predictions = new BallPrediction.PredictionValues[1000];
			ballPrediction.PredictionArray = predictions;
			int arrayIndex = 0;
			
			// With no impulse nothing is predicted, arrayIndex stays 0 and the default entries go
			// to StartSystemKinematic.
			if (impulse == Vector3.zero)
			{
							
			}
			else
			{
				ballPrediction.SettingForce(impulse, relativeImpulsePos, ballPrediction.rigidbody.velocity, ballPrediction.rigidbody.angularVelocity, ballPrediction.transform.position, wind);

				// prediction
				while(ballPrediction.PredictAndStore())
				{
				}

				// storing prediction array output values
				BallPrediction.PredictionResultType result;
				predictions = ballPrediction.GetPredictionValues(out arrayIndex, out result);
				
				for(int i = 1; i < arrayIndex; i++)
				{
					// Each line lasts 1000 seconds, one per predicted step.
					Debug.DrawLine(predictions[i-1].position, predictions[i].position, Color.red, 1000);
				}
			}

			// start TEST
			ballForcesSystem.StartSystemKinematic(ref predictions, arrayIndex, Vector3.zero, false);
			forceMagnitude = impulse.magnitude;

			start = false;
		}
			
		if(reset)
		{
			ballForcesSystem.StopSystem();
			ballTransform.position = originalPos;
			reset = false;
		}
		
		if(stop)
		{
			ballForcesSystem.StopSystem();
			stop = false;
		}

		// Applied every frame, so changing scale in the inspector speeds up or slows the whole
		// game.
		Time.timeScale = scale;
	}

	public void Kick()
	{
		start = true;
	}

	public void Stop()
	{
		stop = true;
	}
}
