/*
 * Moves the camera between a start pose and a close pose near the ball, depending on how far a
 * player's center target is from where the ball was. SetTargets records the ball's position, the
 * shot direction and the player. Activation saves the camera's current lens settings and computes
 * both poses. Each update maps the player's distance to a 0–1 weight that blends position, forward
 * and lens values between the two.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CameraBehavior
{
	[System.Serializable]
  	public class NearTargetBehaviorDistance : FreeCameraBehavior
	{
  /// <summary>
  /// Create this instance.
  /// </summary>
  public static NearTargetBehaviorDistance Create ()
	{
    return ScriptableObject.CreateInstance<NearTargetBehaviorDistance> ();
	}

  public Transform target;
  public Vector3 positionFromObject = Vector3.zero;
  public Vector3 forwardFromObject = Vector3.zero;
  public Vector3 startPositionFromObject = Vector3.zero;
  public Vector3 startForwardFromObject = Vector3.zero;

  Vector3 startShotForward = Vector3.zero;
  Vector3 startBallPosition = Vector3.zero;

  Vector3 finalForward = Vector3.zero; 
  Vector3 finalPosition = Vector3.zero;

  Vector3 startForward =Vector3.zero;
  Vector3 startPosition = Vector3.zero;

  public float distMinThreshold;
  public float distMaxThreshold;

  Transform player;
  float startFieldOfView;
  float startNearClipPlane;
  float startFarClipPlane;

  protected override void FixedUpdateImplementation() {}

	protected override void OnActivatedImpl()
	{
    startFieldOfView = cameraUsed.fieldOfView;
    startNearClipPlane = cameraUsed.nearClipPlane;
    startFarClipPlane = cameraUsed.farClipPlane;

    finalForward = startShotForward;
    cameraUsed.transform.forward = startShotForward;

    // Both offsets are taken in the camera's axes after it has been turned to the shot direction,
    // so reordering these lines changes where the poses land.
    startPosition = cameraUsed.transform.position+cameraUsed.transform.TransformDirection (startPositionFromObject);
    finalPosition = startBallPosition+cameraUsed.transform.TransformDirection(positionFromObject);

    startForward = ( startBallPosition-startPosition).normalized;
    // The start pose looks from its position straight at the recorded ball position.
    cameraUsed.transform.forward = startForward;

    OnBehaviorFinishCkb ();
    enabled = true;
	}

	protected override void OnDisactivatedImpl()
	{
	}

	protected override void UpdateImplementation()
	{
    float dist = (startBallPosition - player.position).magnitude;
    dist = Mathf.Clamp (dist,distMinThreshold,distMaxThreshold);
    // distMaxThreshold must be greater than distMinThreshold. For example, thresholds 2 and 10
    // with the player 6 m away give 0.5. At 2 m or less the weight is 0, so the close pose and
    // this behavior's lens values apply fully. At 10 m or more the start pose and the saved lens
    // values apply.
    float interpValue = (dist-distMinThreshold)/(distMaxThreshold-distMinThreshold);
    cameraUsed.fieldOfView = startFieldOfView*interpValue + fieldOfView*(1.0f-interpValue);
    cameraUsed.nearClipPlane = startNearClipPlane*interpValue + nearClipPlane*(1.0f-interpValue);
    cameraUsed.farClipPlane = startFarClipPlane*interpValue + farClipPlane*(1.0f-interpValue);
    // The blended forward is not normalized; setting transform.forward uses only its direction.
    cameraUsed.transform.forward = startForward*interpValue + finalForward*(1.0f-interpValue);
    cameraUsed.transform.position = startPosition*interpValue + finalPosition*(1.0f-interpValue);  
  }

  public override void SetTargets (object iTarList)
  {
    GameplayCameraManagerParam gameMngrParam = iTarList as GameplayCameraManagerParam;
    target = gameMngrParam.ball;
    startShotForward = gameMngrParam.direction;
    startBallPosition = target.position;
    // Distance is measured from the player's center target rather than from the player's root
    // transform.
    player = gameMngrParam.player.GetComponent<PlayerConfiguration>().centerTarget.transform;
  }

  public override void DataFromLoad(Dictionary<string, object> obj)
  {
    base.DataFromLoad (obj);
    SetParam (obj ["param"] as Dictionary<string, object>);
  }

  void SetParam(Dictionary<string, object> param)
  {
    positionFromObject = positionFromObject.Parse (DictionaryTool.GetValueString (param,"positionFromObject","(0.0,0.0,0.0)"));
    forwardFromObject = forwardFromObject.Parse (DictionaryTool.GetValueString (param,"forwardFromObject","(0.0,0.0,0.0)"));
  }

  public override Dictionary<string, object> ObjectForSave()
  {
    Dictionary<string, object> ret = base.ObjectForSave ();
    ret ["id"] = "NearTargetBehavior";
    Dictionary<string, object> dic = ret ["param"] as Dictionary<string, object>;
    dic.Add ("positionFromObject", positionFromObject.ToString());
    dic.Add ("forwardFromObject", forwardFromObject.ToString());

    return ret;
  }

  public override void SetParamFromEditor ()
  {
    positionFromObject = mCamera.transform.localPosition - target.position;
  }
  
  public override void Reset ()
  {
	base.Reset ();
  }

  public override void Destroy()
  {
    base.Destroy ();
    target = null;
  }

	}
}
