/*
 * Frames a shot from behind the shooter, then swings around as the ball nears the action position,
 * then slowly drifts to follow it. Activation records the squared starting ball-to-action
 * distance, and each update compares the current squared distance against it. Once the ball is
 * close enough, the game slows to timeScaleFactor while the camera rotates toward the side
 * opposite the shot. Normal time then returns, and a fixed number of follow steps ease the camera
 * up and toward the ball.
 */
using UnityEngine;
using CameraBehavior;
namespace CameraBehavior
{
	[System.Serializable]
	public class KinematicShootCamera : FreeCameraBehavior
	{
  static string behaviorName = "KinematicShootCamera";
  static int id = behaviorName.GetHashCode();
  public static int BehaviourID {
    get  {
      return id;
    }
  }

  public static KinematicShootCamera Create ()
  {
    return ScriptableObject.CreateInstance<KinematicShootCamera> ();
  }

  public float cameraHeight = 1.5f;
  public float angleFromBehind = 1.0f;
  public float radius;

  Vector3 ballPlayerDirection;
  private bool startFollowBall;

  public float distanceToTimeScale = 0.5f;
  public float followLerpFactor = 0.001f;
  public float speedToTurnCamera = 0.3f;
  private float currentRotatingValue = 1.0f;
  public float upFollowParam = 1.3f;
  public float forwardFollowParam = 1.3f;
  [Range(0.0f,1.0f)]public float timeScaleFactor =0.2f;

  int followIteration = 240;

  KinematicCameraInfo.KinematicActionCameraInputTargets camTargets;

  Transform rootBoneActor;
  bool continueRotating;
  float startTargetSqrtDistanceBallPlayer ;

  protected override void FixedUpdateImplementation()
  {
  }

  public override Camera cameraUsed { 
		set {
			base.cameraUsed=value;
		}
		get{
			return base.cameraUsed;
		}
	}

	protected override void OnActivatedImpl()
	{
    currentRotatingValue = 1.0f;
    startTargetSqrtDistanceBallPlayer = Mathf.Abs ((camTargets.ball.position - camTargets.actionPosition).sqrMagnitude);

		cameraUsed.fieldOfView = fieldOfView;
    cameraUsed.nearClipPlane = nearClipPlane;
    cameraUsed.farClipPlane = farClipPlane;

    startFollowBall = false;

    continueRotating = false;

    followIteration = 240;
		UpdateImplementation();
	}

	protected override void OnDisactivatedImpl()
	{
    // This restores normal time in case the behavior is deactivated during the slow-motion phase.
    Time.timeScale = 1.0f;
  }


  public override void SetTargets(object iTarList)
  {
    camTargets = iTarList as KinematicCameraInfo.KinematicActionCameraInputTargets;

    AnimationQueue animationQueue = camTargets.playerTarget.GetComponent<AnimationQueue>();
    rootBoneActor = animationQueue.rigRoot;
    Vector3 ballPos = camTargets.ball.position;
    Vector3 jointPos = rootBoneActor.position;
    ballPos.y = 0.0f;
    jointPos.y = 0.0f;

    ballPlayerDirection = jointPos - ballPos;
    ballPlayerDirection.Normalize ();
  }

	protected override void UpdateImplementation()
	{
    float forwardFactor = angleFromBehind;

    Vector3 ballPos = camTargets.ball.position;
    Vector3 jointPos = rootBoneActor.position;

    ballPos.y = jointPos.y = 0.0f;

    float ballPlayerDistFactor = ((camTargets.ball.position - camTargets.actionPosition).sqrMagnitude) / startTargetSqrtDistanceBallPlayer;
    // Squared distances are compared with the squared threshold. With distanceToTimeScale 0.5 the
    // branch starts when the ball is at half its starting distance, which is a ratio of 0.25.
    // After that, continueRotating keeps the branch running even if the ratio rises again.
    if (ballPlayerDistFactor <= (distanceToTimeScale*distanceToTimeScale) || continueRotating)
    {
      continueRotating = true;

      Time.timeScale = timeScaleFactor;
      if (currentRotatingValue > 0.0f)
      {
        // With speedToTurnCamera 0.3 the value steps 1, 0.7, 0.4, 0.1, 0. On the next update the
        // else branch switches to following and restores normal time.
        currentRotatingValue -= speedToTurnCamera;
        currentRotatingValue = Mathf.Clamp01 (currentRotatingValue);
      }
      else
      {
        startFollowBall = true;
        continueRotating = false;
        Time.timeScale = 1.0f;

        currentRotatingValue = 0.0f;
      }
    }

		if (!startFollowBall)
		{
      forwardFactor = angleFromBehind*(currentRotatingValue);
      Vector3 dir = camTargets.shootDirection;
      dir.y = 0.0f;

      // The direction blends from the ball-to-player direction at factor 1 to the reverse of the
      // flattened shot direction at factor 0.
      Vector3 newDir = forwardFactor * ballPlayerDirection + (1.0f- forwardFactor)* -dir;
      newDir.Normalize ();

			cameraUsed.transform.position = jointPos + newDir*radius + Vector3.up*cameraHeight;

      Vector3 viewDir = ballPlayerDirection;
      if (continueRotating)
      {
        // While rotating, the camera aims at the rig root itself rather than along the fixed
        // ball-to-player direction.
        viewDir = (cameraUsed.transform.position - rootBoneActor.position).normalized;
      }

      cameraUsed.transform.forward = -viewDir;

		}
		else if (followIteration>0)
		{
			// followIteration allows at most 240 drift steps per activation. Each step lerps by
			// followLerpFactor toward a point above and ahead of the current pose, so with 0.001
			// the motion per step is very small.
			cameraUsed.transform.position = Vector3.Lerp (cameraUsed.transform.position, cameraUsed.transform.position+Vector3.up*upFollowParam +cameraUsed.transform.forward*forwardFollowParam,  followLerpFactor);
      Vector3 targetPos = camTargets.playerTarget.position;
      targetPos.y = 0.0f;
			cameraUsed.transform.forward = Vector3.Lerp (cameraUsed.transform.forward, (ballPos-targetPos).normalized,  followLerpFactor);

			followIteration--;
		}


    OnBehaviorFinishCkb();
    enabled = true;
  }

  public override void OnPostRender ()
	{
	}

	public override void Destroy()
	{
    base.Destroy ();
    rootBoneActor = null;
  }
	}
}
