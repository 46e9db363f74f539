/*
 * Places the camera on the far side of the ball from the goal, looking back toward the goal, and
 * recomputes that pose from the ball's current ground position on every update. SetTargets must
 * run before activation: it stores the targets and fixes the goal-to-ball ground direction once,
 * and activation and each later update reuse that direction.
 */
using UnityEngine;
using CameraBehavior;

namespace CameraBehavior
{
	[System.Serializable]
	public class KinematicBallGoalCamera : FreeCameraBehavior
	{
  static string behaviorName = "KinematicBallGoalCameraFar";
  static int id = behaviorName.GetHashCode();
  public static int BehaviourID {
    get  {
      return id;
    }
  }

  public static KinematicBallGoalCamera Create ()
  {
    return ScriptableObject.CreateInstance<KinematicBallGoalCamera> ();
  }

  public float cameraHeight = 1.5f;
  public float rotationOnYDegree = 15f;
  public float rotationAroundBallDegree = 35f;

  KinematicCameraInfo.KinematicActionCameraInputTargets camTargets;

  Vector3 goalBallDirection ;

  public float radius;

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
		cameraUsed.fieldOfView = fieldOfView;
    cameraUsed.nearClipPlane = nearClipPlane;
    cameraUsed.farClipPlane = farClipPlane;
		
		UpdateImplementation();
	}

	protected override void OnDisactivatedImpl()
	{
	}


  public override void SetTargets (object iTarList)
  {
    camTargets = iTarList as KinematicCameraInfo.KinematicActionCameraInputTargets;

    Vector3 goalPos = camTargets.goal.position;
    goalPos.y = 0.0f;
    Vector3 ballPos = camTargets.ball.position;
    ballPos.y = 0.0f;

    // Both points are flattened to y = 0, so the direction is horizontal; e.g. goal (0,2,0) and
    // ball (3,0,4) give (3,0,4), normalized to (0.6,0,0.8).
    goalBallDirection = ballPos - goalPos;
    goalBallDirection.Normalize ();
  }

	protected override void UpdateImplementation()
	{
    Vector3 ballPos = camTargets.ball.position;
    ballPos.y = 0.0f;
    // The camera sits radius beyond the ball along that direction and cameraHeight up, then faces
    // toward the goal, tilts by rotationOnYDegree about its own right axis, and finally orbits the
    // ball's ground point by rotationAroundBallDegree about world up.
    cameraUsed.transform.position = ballPos+goalBallDirection*radius + Vector3.up*cameraHeight;
    cameraUsed.transform.forward = -goalBallDirection;
    cameraUsed.transform.Rotate (Vector3.right*rotationOnYDegree, Space.Self);
    cameraUsed.transform.RotateAround (ballPos, Vector3.up, rotationAroundBallDegree);

    OnBehaviorFinishCkb();
    enabled = true;
  }

  public override void OnPostRender ()
	{
	}

	public override void Destroy()
	{
    base.Destroy ();
  }
	}
}
