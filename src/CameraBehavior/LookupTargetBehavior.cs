/*
 * Holds the camera at a fixed offset from a target transform and aims it at a point beside the
 * target, easing both position and aim by smoothness. The first update after activation snaps
 * straight to the pose. Later updates follow a remembered target position that refreshes only
 * while updateTarget is on, and that flag can switch itself off after disableUpdateTargetTime
 * seconds. Settings are loaded from and saved to a "param" dictionary, and the configured flags
 * are copied into the live state on activation.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CameraBehavior
{
	[System.Serializable]
	public class LookupTargetBehavior : FreeCameraBehavior
	{
  static int behaviourID = "LookupTargetBehavior".GetHashCode ();
  public static int BehaviourID {
    get  {
      return behaviourID;
    }
  }

  /// <summary>
  /// It returns the same value as the static BehaviourID, so an instance reports its type's ID.
  /// </summary>
  public override int InstanceBehaviourID {
    get {
      return behaviourID;
    }
  }

	public static LookupTargetBehavior Create ()
	{
		return ScriptableObject.CreateInstance<LookupTargetBehavior> ();
	}

  public Transform target;
  public Vector3 positionFromObject;

  public Vector3 forwardFromObject = Vector3.zero;

  public float disableUpdateTargetTime =2.0f;
  [HideInInspector]public bool updateTargetConf;
  [HideInInspector]public bool autoDisableUpdateTargetConf;
  public float smoothness = 1.0f;
  public float fov = 60.0f;
  public float maxAspectRatioOffset;
  Transform targetToHide;
  Vector3 targetToHideOrigPos;
  Vector3 targetBeginPos;
  Vector3 fwdFromObj = Vector3.zero;

  float disableUpdateTargetTimer;

  [SerializeField]bool autoDisableUpdateTarget;
  [SerializeField]bool updateTarget;

  bool firstTime = true;

  float aspectRatioOffset;
  float fwdXOffset;

	public void EnableUpdateTarget()
	{
    EnableUpdateTarget(false);
	}

	/// <summary>
	/// With autoDisable true the countdown restarts. With false, any auto-disable already running
	/// is left as it is.
	/// </summary>
	public void EnableUpdateTarget(bool autoDisable)
	{
	  if (autoDisable)
		{
			disableUpdateTargetTimer = 0.0f;
      autoDisableUpdateTarget = true;
		}

    updateTarget = true;
	}

	public void DisableUpdateTarget()
	{
		updateTarget = false;
	}

  public bool UpdateTarget
  {
    get {return updateTarget;}
	}

  public bool AutoDisableUpdateTarget
  {
    get {return autoDisableUpdateTarget;}
  }

  protected override void FixedUpdateImplementation() {}

	protected override void OnActivatedImpl()
	{
    disableUpdateTargetTimer = 0.0f;
    updateTarget = updateTargetConf; 
    autoDisableUpdateTarget = autoDisableUpdateTargetConf;
    cameraUsed.fieldOfView = fieldOfView;
    cameraUsed.nearClipPlane = nearClipPlane;
    cameraUsed.farClipPlane = farClipPlane;

    // The offset is 1 when width/height is 1.7777778 (for example 1920×1080) and 0 at 1.3333334
    // (for example 1024×768), changing linearly in between and beyond. fwdXOffset scales
    // maxAspectRatioOffset by it to shift the aim point along x.
    aspectRatioOffset = 1.0f - (1.7777778f - Screen.width / (float)Screen.height) / 0.44444442f;

    fwdXOffset = maxAspectRatioOffset * aspectRatioOffset;
    
    firstTime = true;
	}

	/// <summary>
	/// The first update after activation places the camera relative to the target and aims it
	/// at the target.
	/// </summary>
	private void InitialSetting()
	{
    Vector3 targetPos = target.position;
    targetBeginPos = targetPos;

    cameraUsed.transform.position = targetPos + positionFromObject;

    fwdFromObj = forwardFromObject;
    fwdFromObj.x += fwdXOffset;

    cameraUsed.transform.forward = (targetPos + fwdFromObj - cameraUsed.transform.position).normalized;

    firstTime = false;
	}

	protected override void OnDisactivatedImpl()
	{
    firstTime = true;
	}

	protected override void UpdateImplementation()
	{
    if (firstTime)
      InitialSetting ();
    else
    {
      // With smoothness 1 this Lerp and the Slerp below jump straight to their goals. Smaller
      // values close only that fraction of the gap each update, so the speed depends on frame
      // rate.
      cameraUsed.transform.position = Vector3.Lerp (cameraUsed.transform.position, targetBeginPos + positionFromObject, smoothness);

      if (autoDisableUpdateTarget)
      {
        disableUpdateTargetTimer += Time.deltaTime;

        // When the timer runs out both flags clear, which freezes targetBeginPos at the last
        // position read.
        if (disableUpdateTargetTimer >= disableUpdateTargetTime)
        {
          updateTarget = autoDisableUpdateTarget = false;
        }
      }

      if (updateTarget)
      {
        targetBeginPos = target.position;
      }

      fwdFromObj = forwardFromObject;
      fwdFromObj.x += fwdXOffset;

      cameraUsed.transform.forward = Vector3.Slerp (cameraUsed.transform.forward, (targetBeginPos + fwdFromObj - cameraUsed.transform.position).normalized, smoothness);
    	// fov, loaded from the "fieldOfView" key, replaces the field of view set on activation
    	// from the second update onward.
    	cameraUsed.fieldOfView = fov;
		}
  }

  public override void SetTargets (object iTarList)
  {
    target = iTarList as Transform;
    targetBeginPos = target.position;
  }

  public override void DataFromLoad(Dictionary<string, object> obj)
  {
    base.DataFromLoad (obj);
    SetParam (obj ["param"] as Dictionary<string, object>);
  }

  /// <summary>
  /// Each value is read as a string and parsed with float.Parse or bool.Parse. These throw
  /// FormatException on malformed text, and float.Parse follows the current culture's number
  /// format.
  /// </summary>
  void SetParam(Dictionary<string, object> param)
  {
    positionFromObject = positionFromObject.Parse (DictionaryTool.GetValueString (param,"positionFromObject","(0.0,0.0,0.0)"));
    smoothness = float.Parse (DictionaryTool.GetValueString (param,"smoothness","1"));
    disableUpdateTargetTime = float.Parse(DictionaryTool.GetValueString (param,"disableUpdateTargetTime","2"));
    fov = float.Parse (DictionaryTool.GetValueString (param,"fieldOfView","45"));
    maxAspectRatioOffset = float.Parse (DictionaryTool.GetValueString (param,"maxAspectRatioOffset","0"));
    forwardFromObject = forwardFromObject.Parse (DictionaryTool.GetValueString (param,"forwardFromObject","(0.0,0.0,0.0)"));
    updateTargetConf = bool.Parse (DictionaryTool.GetValueString (param,"updateTarget","false"));
    autoDisableUpdateTargetConf = bool.Parse (DictionaryTool.GetValueString (param,"autoDisableUpdateTarget","false"));
  }

  /// <summary>
  /// It adds this behavior's keys to the "param" dictionary built by the base, and Dictionary.Add
  /// throws if a key is already present. It writes the configured flags, not the live ones.
  /// </summary>
  public override Dictionary<string, object> ObjectForSave()
  {
    Dictionary<string, object> ret = base.ObjectForSave ();
    ret ["id"] = "LookupTargetBehavior";
    Dictionary<string, object> dic = ret ["param"] as Dictionary<string, object>;
    dic.Add ("positionFromObject", positionFromObject.ToString());
    dic.Add ("forwardFromObject", forwardFromObject.ToString());
    dic.Add ("smoothness",smoothness);
    dic.Add ("maxAspectRatioOffset",maxAspectRatioOffset);
    dic.Add ("disableUpdateTargetTime",disableUpdateTargetTime);
    dic.Add ("updateTarget",updateTargetConf);
    dic.Add ("autoDisableUpdateTarget",autoDisableUpdateTargetConf);
    return ret;
  }

  public override void SetParamFromEditor ()
  {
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
