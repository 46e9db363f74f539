/*
 * Extends shoot touch input for training. After the base setup, it installs its own touch
 * callback, sets a 0.4 end wait, and tunes the ball selector's lerp factors. In control training,
 * each touch on the sphere is scored by how close it is to the centre and reported to the training
 * points watcher. When input ends, the ball is kicked to a fixed point in front of the camera, and
 * completion notifies the watcher instead of running base completion. The ball selector is
 * restored on completion in both modes.
 */
using UnityEngine;
using Utils;

/// <summary>
/// Training shoot touch input command.
/// </summary>
public class TrainingShootTouchInputCommand : ShootTouchInputCommand
{
	/// <summary>
	/// Captured in Execute_pv and restored in CompleteCommand, so CompleteCommand needs Execute_pv
	/// to have run first.
	/// </summary>
	private BallSelectorController ballSelectorCtrl;

	///<summary>
	///Gets the new instance.
	///</summary>
    public static TrainingShootTouchInputCommand Create()
    {
        return TrainingShootTouchInputCommand.CreateInstance<TrainingShootTouchInputCommand>();
    }
	
	/// <summary>
	/// Execute the specified parameters and use this in local context.
	/// </summary>
    protected override void Execute_pv()
    {
        base.Execute_pv();
        // Assigned after the base call, so this callback is the one left in place on the detector.
        sphereTouchDetector.TouchCallBack = OnTouchCallBack;
        sphereTouchDetector.EndWaitTime = 0.4f;
        
		GameObject ballSelectorObj = MatchResourcesManager.Instance.GetObjectByID("BallSelector");
		ballSelectorCtrl = ballSelectorObj.GetComponent<BallSelectorController>();

        MatchResourcesManager.Instance.ReleaseObject(ballSelectorObj);

        ballSelectorCtrl.closeLerpFactor = 0.75f;
	    ballSelectorCtrl.openLerpFactor = 1.0f;
    }

    protected override void CompleteCommand()
    {
        // In control training, the points watcher is told the exercise ended and base completion
        // is skipped.
        if(ScheduledEnhancedTraining.Instance.IsControlType())
        {
            GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher).trainingWatcherComponents.trainingPointsWatcher.EndNotified();
        }
        else
        {
            base.CompleteCommand();
        }
   
 		ballSelectorCtrl.Restore();
    }
	
	private void OnTouchCallBack(float spinPosition_x, float spinPosition_y)
    {

        // The sentinel x value means the sphere was missed. Outside control training, touches are
        // not scored.
        if(spinPosition_x != sphereTouchDetector.SPHERE_NOT_TOUCHED && ScheduledEnhancedTraining.Instance.IsControlType())
        {
            GameObject objBall = MatchResourcesManager.Instance.GetObjectByID("Ball");
            MatchResourcesManager.Instance.ReleaseObject(objBall);

            float ballRadius = objBall.GetComponent<SphereCollider>().radius;
            // With this factor, a full radius of distance maps to 100 points.
            float maxVal = 100.0f / ballRadius;

            // Each axis scores higher the nearer it is to the centre. With radius 0.5 and |x| 0.1,
            // the score is (0.5-0.1)*200 = 80. Offsets at or beyond the radius score 0.
            float xScoreVal = (ballRadius - Mathf.Clamp(Mathf.Abs(spinPosition_x), 0, ballRadius)) * maxVal;
            float yScoreVal = (ballRadius - Mathf.Clamp(Mathf.Abs(spinPosition_y), 0, ballRadius)) * maxVal;

            // The lower of the two axis scores decides, and it is then snapped to a band.
            float resultScoreVal = Mathf.Min(xScoreVal, yScoreVal);
            resultScoreVal = CalculateScoreValue(resultScoreVal);
            if (resultScoreVal > 0)
            {
                GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher).trainingWatcherComponents.trainingPointsWatcher.UpdatePoints(Mathf.RoundToInt(resultScoreVal));
            }
        }
    }

    /// <summary>
    /// The kick runs after the base end handling, and only in control training.
    /// </summary>
    protected override void OnEndCallBack(float spinPosition_x, float spinPosition_y)
    {
        base.OnEndCallBack(spinPosition_x, spinPosition_y);
        if (ScheduledEnhancedTraining.Instance.IsControlType())
        {
            ApplyKickForce();
        }
    }

    /// <summary>
    /// Snaps a raw score upward to a band: anything up to 15 gives 5, then 25, 40, 50, 60, 70, 80
    /// and 90, and anything above 90 gives 100. For example, 33 becomes 40.
    /// </summary>
    private float CalculateScoreValue(float score)
    {
        if (score <= 15.0f)
        {
            score = 5.0f;
        }
        else if (score <= 25.0f)
        {
            score = 25.0f;
        }
        else if (score <= 40.0f)
        {
            score = 40.0f;
        }
        else if (score <= 50.0f)
        {
            score = 50.0f;
        }
        else if (score <= 60.0f)
        {
            score = 60.0f;
        }
        else if (score <= 70.0f)
        {
            score = 70.0f;
        }
        else if (score <= 80.0f)
        {
            score = 80.0f;
        }
        else if (score <= 90.0f)
        {
            score = 90.0f;
        }
        else
            score = 100.0f;
        return score;
    }

    private void ApplyKickForce()
    {
        GameObject objBall = MatchResourcesManager.Instance.GetObjectByID("Ball");
        MatchResourcesManager.Instance.ReleaseObject(objBall);
        // The target is 3 units up plus 50 units along the camera's forward, measured from the
        // world origin rather than from the ball.
        Vector3 ballPosition = new Vector3(0, 3.0f, 0);
        ballPosition += Camera.main.transform.forward * 50.0f;
        // The ball forces system is stopped, then restarted toward that point with zero passed for
        // the other two vectors.
        objBall.transform.GetComponent<BallForcesSystem>().StopSystem();
        objBall.transform.GetComponent<BallForcesSystem>().StartSystem(ballPosition, Vector3.zero, Vector3.zero);
    }
}
