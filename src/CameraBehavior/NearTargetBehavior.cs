/*
 * Places the camera near the ball once, on activation. SetTargets records the ball transform, its
 * current position and a direction taken from the GameplayCameraManagerParam. Activation turns the
 * camera to that direction and offsets it from the recorded position by positionFromObject in the
 * camera's own axes. Update does nothing, so the camera stays where it was placed.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CameraBehavior
{
	[System.Serializable]
  	public class NearTargetBehavior : FreeCameraBehavior
	{
  public static NearTargetBehavior Create ()
	{
    return ScriptableObject.CreateInstance<NearTargetBehavior> ();
	}

  public Transform target;
  public Vector3 positionFromObject = Vector3.zero;

  public Vector3 forwardFromObject = Vector3.zero;

  Vector3 startForward =Vector3.zero;
  Vector3 startPosition = Vector3.zero;
  protected override void FixedUpdateImplementation() {}

	protected override void OnActivatedImpl()
	{
    cameraUsed.fieldOfView = fieldOfView;
    cameraUsed.nearClipPlane = nearClipPlane;
    cameraUsed.farClipPlane = farClipPlane;

    cameraUsed.transform.forward = startForward;
    // Forward is set first because TransformDirection uses the new orientation. For example, with
    // forward along world +X, an offset of (0,1,-3) becomes (-3,1,0): 3 m behind along −X and 1 m
    // up.
    cameraUsed.transform.position = startPosition+cameraUsed.transform.TransformDirection (positionFromObject);

    OnBehaviorFinishCkb ();
	}

	protected override void OnDisactivatedImpl()
	{
	}

	protected override void UpdateImplementation()
	{
  }

  public override void SetTargets (object iTarList)
  {
    GameplayCameraManagerParam gameMngrParam = iTarList as GameplayCameraManagerParam;
    target = gameMngrParam.ball;
    startForward = gameMngrParam.direction;
    startPosition = target.position;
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
    // This uses mCamera's localPosition, which matches its world position only when the camera has
    // no parent.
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
