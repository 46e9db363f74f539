/*
 * Places the camera at a point around a player's center target after a short delay and aims it at
 * a point offset from that player. SetTargets picks the center transform and fixes a horizontal
 * offset of length ray at an angle taken from real time since startup, raised by yFromTarget.
 * Activation resets the timer, and once waitBeforeMove seconds have passed each update re-places
 * the camera at that offset from the player's ground position.
 */
using UnityEngine;
using CameraBehavior;

namespace CameraBehavior
{
	[System.Serializable]
	public class KinematicCelebrateDamnCamera : FreeCameraBehavior
	{
  static string behaviorName = "KinematicCelebrateDamnCamera";
  static int id = behaviorName.GetHashCode();
  public static int BehaviourID {
    get  {
      return id;
    }
  }

  public static KinematicCelebrateDamnCamera Create ()
  {
    return ScriptableObject.CreateInstance<KinematicCelebrateDamnCamera> ();
  }

  KinematicCameraInfo.KinematicActionCameraInputTargets camTargets;
  float time;
  Transform target;
  public Vector3 displaceFromFw = Vector3.zero;
  public float ray = 2.0f;
  public float yFromTarget = 1.0f;
  public float waitBeforeMove = 0.75f;

  Vector3 localPosDis;
  Vector3 localFwDis;
  Vector3 playerStratPos=Vector3.zero;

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
    time = 0.0f;
    enabled = true;
  }

  protected override void OnDisactivatedImpl()
  {
  }


  public override void SetTargets(object iTarList)
  {
    camTargets = iTarList as KinematicCameraInfo.KinematicActionCameraInputTargets;

    target = camTargets.playerTarget.GetComponent<PlayerConfiguration>().centerTarget;

    // Elapsed real time used as the angle gives a different side on each call; e.g. an angle of 0
    // rad puts the camera at (ray, yFromTarget, 0) from the player.
    float timeAngle = Time.realtimeSinceStartup;
    localPosDis.x = Mathf.Cos(timeAngle)*ray;
    localPosDis.z = Mathf.Sin(timeAngle)*ray;
    localPosDis.y = yFromTarget;

    // The look offset is converted from the player's local axes once, here, so later turns of the
    // player do not change it.
    localFwDis = target.TransformDirection(displaceFromFw);
  }

  protected override void UpdateImplementation()
  {
    if (time > waitBeforeMove)
    {
      playerStratPos = target.position;
      playerStratPos.y = 0.0f;

      cameraUsed.transform.position = playerStratPos+localPosDis;
      cameraUsed.transform.forward = (playerStratPos+localFwDis-cameraUsed.transform.position).normalized;
    }
    

    // Time is accumulated in scaled time, so the wait gets longer whenever Time.timeScale is below
    // 1.
    time += Time.deltaTime;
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
