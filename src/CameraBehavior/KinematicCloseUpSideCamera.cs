/*
 * Keeps the camera around an animated player's root bone, starting on the side away from the ball
 * and swinging toward the player's side as the ball gets close. SetTargets reads the rig root from
 * the player's AnimationQueue and records the ball-to-player ground direction and a first side
 * axis. Activation resets the approach state and runs one update. Each update smooths the root
 * position, turns the ball distance into a 0–1 closeness factor, and uses that factor to blend
 * direction, radius and view.
 */
using UnityEngine;
using CameraBehavior;
namespace CameraBehavior
{
	[System.Serializable]
	public class KinematicCloseUpSideCamera : FreeCameraBehavior
	{
  static string behaviorName = "KinematicActionCamera";
  static int id = behaviorName.GetHashCode();
  public static int BehaviourID {
    get  {
      return id;
    }
  }

  public static KinematicCloseUpSideCamera Create ()
  {
    return ScriptableObject.CreateInstance<KinematicCloseUpSideCamera> ();
  }

  public float cameraHeight = 1.5f;
  public float angleFromBehind = 1.0f;
  public float angleCamera = 1.0f;
  public float radius;

  public float startToCurveFactor = 0.5f;
  public float minRadiusFactor = 0.5f;
  public float jointPositionLerp = 0.5f;


  Vector3 ballPlayerDirection;
  Vector3 rightDirection;

  private bool updateVectors;

  KinematicCameraInfo.KinematicActionCameraInputTargets camTargets;

  Transform rootBoneActor;

  Vector3 previusJointPositionNoY;


  float previousBallPlayerDist=10000.0f;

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
    previousBallPlayerDist = 10000.0f;
    updateVectors = false;

		cameraUsed.fieldOfView = fieldOfView;
    cameraUsed.nearClipPlane = nearClipPlane;
    cameraUsed.farClipPlane = farClipPlane;
		
		UpdateImplementation();
	}

	protected override void OnDisactivatedImpl()
	{
  }


  public override void SetTargets(object iTarList)
  {
    camTargets = iTarList as KinematicCameraInfo.KinematicActionCameraInputTargets;

    AnimationQueue animationQueue = camTargets.playerTarget.GetComponent<AnimationQueue>();
    rootBoneActor = animationQueue.rigRoot;

    previusJointPositionNoY = rootBoneActor.position;
    previusJointPositionNoY.y = 0.0f;

    Vector3 ballPos = camTargets.ball.position;
    Vector3 jointPos = rootBoneActor.position;
    ballPos.y = 0.0f;
    jointPos.y = 0.0f;

    ballPlayerDirection = jointPos - ballPos;
    ballPlayerDirection.Normalize ();
    rightDirection = Vector3.Cross (ballPlayerDirection, Vector3.up);
  }

	protected override void UpdateImplementation()
	{
    float r = radius;
    float forwardFactor = angleFromBehind;
    float forwardCam = angleCamera;

    Vector3 ballPos = camTargets.ball.position;

    Vector3 jointPositionNoY = rootBoneActor.position;

    ballPos.y = 0.0f;
    jointPositionNoY.y = 0.0f;
    // Each update moves only jointPositionLerp of the way toward the new root position, so 0.5
    // moves halfway. The smoothed value is stored as the next update's starting point.
    jointPositionNoY = Vector3.Lerp (previusJointPositionNoY, jointPositionNoY, jointPositionLerp);
    previusJointPositionNoY = jointPositionNoY;

    // The distance is scaled and clamped to 0–1. With startToCurveFactor 0.5, a ball 1 m away
    // gives 0.5, and a ball 2 m or more away gives 1.
    float ballPlayerDist = Mathf.Abs ((ballPos - jointPositionNoY).magnitude)*startToCurveFactor;
    ballPlayerDist = Mathf.Clamp01 (ballPlayerDist);

    // Only the smallest factor seen since activation is kept, so the blend moves only toward the
    // close-up and does not reverse if the ball moves away again.
    previousBallPlayerDist = previousBallPlayerDist > ballPlayerDist? ballPlayerDist: previousBallPlayerDist;
    forwardFactor = angleFromBehind*previousBallPlayerDist;
    forwardCam = angleCamera*previousBallPlayerDist + (1.0f-previousBallPlayerDist);

    // The radius runs from radius at factor 1 down to minRadiusFactor*radius at factor 0; e.g.
    // radius 4, minRadiusFactor 0.5 and factor 0.5 give 2 + 1 = 3.
    r = radius*previousBallPlayerDist + (1.0f-previousBallPlayerDist)*minRadiusFactor*radius;
    // The first time the factor drops below 1, the side axis is replaced by the root bone's
    // flattened right vector, and it then stays fixed until the next activation.
    if (previousBallPlayerDist<1.0f && !updateVectors)
    {
      rightDirection = rootBoneActor.right;
      rightDirection.y = 0.0f;
      rightDirection.Normalize ();
      updateVectors = true;
    }
    Vector3 rightDir = rootBoneActor.right;
    rightDir.y = 0.0f;
	
		Vector3 newDir = forwardFactor * ballPlayerDirection + (1.0f- forwardFactor)* rightDirection;
    newDir.Normalize ();

		cameraUsed.transform.position = jointPositionNoY + newDir*r + Vector3.up*cameraHeight;

    Vector3 viewDir = (forwardCam)*newDir.normalized + (1.0f-forwardCam)*ballPlayerDirection;
    cameraUsed.transform.forward = -viewDir;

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
