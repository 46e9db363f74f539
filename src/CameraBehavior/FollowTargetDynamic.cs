/*
 * Follows the ball through a smoothed point. Activation puts that point on the ball. Each update
 * blends the point toward the ball by follow, places the camera at the point plus an offset fixed
 * in SetTargets, and aims the camera straight at the ball. SetTargets must run before activation,
 * because it sets both the target and the offset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CameraBehavior
{
	[System.Serializable]
	public class FollowTargetDynamic : FollowTargetStatic
	{
		private Vector3 targetPos = Vector3.zero;  // Vector3 de contenance de position

		public float follow = 1;           // ref movement speed

		public static  FollowTargetDynamic Create()
		{
			return ScriptableObject.CreateInstance<FollowTargetDynamic> ();	//CREATE INSTANCE
		}

		public override Dictionary<string, object> ObjectForSave()
		{
			Dictionary<string, object> obj = base.ObjectForSave ();
			obj ["id"] = "FollowTargetDynamic";

			Dictionary<string, object> assocParam = obj ["param"] as Dictionary<string, object>;

			assocParam.Add ("follow", follow);

			return obj;
		}

		protected override void SetParam(Dictionary<string, object> param)
		{
			base.SetParam(param);
			// A save without "follow" loads 0 here, not the field's 1. With 0 the smoothed point
			// stays where activation put it.
			follow = float.Parse (DictionaryTool.GetValueString (param, "follow", "0"));
		}


		protected override void OnActivatedImpl()
		{

			cameraUsed.fieldOfView = fieldOfView;
			cameraUsed.nearClipPlane = nearClipPlane;
			cameraUsed.farClipPlane = farClipPlane;

			// Get the vector3 of the target position
			targetPos = target.position;

			UpdateImplementation ();

			OnBehaviorFinishCkb();
			enabled = true;
		}



		protected override void UpdateImplementation ()
		{
			// Example: with follow 0.25, the ball at (4,0,0) and targetPos at the origin,
			// targetPos becomes (1,0,0). A follow of 1 snaps to the ball every frame.
			targetPos =  follow  * target.position + targetPos * (1f - follow);

			float x = (targetPos + positionFromObjectLocal).x;
			// Mathf.Abs turns a negative height positive, so a y of -3 becomes 3.
			float y = Mathf.Abs((targetPos + positionFromObjectLocal).y);
			float z = (targetPos + positionFromObjectLocal).z;

			mCamera.transform.localPosition = new Vector3(x, y, z);
			mCamera.transform.LookAt(target.position);
		}

		public override void SetTargets(object iTarList)
		{
			GameplayCameraManagerParam gameplayParam = iTarList as GameplayCameraManagerParam;

			target = gameplayParam.ball;
			startFw = gameplayParam.direction;

			// Unlike the base SetTargets, this does not turn the camera to startFw first, so the
			// offsets use the camera's axes as they are at this call.
			positionFromObjectLocal = cameraUsed.transform.right * positionFromObject.x + cameraUsed.transform.up * positionFromObject.y + cameraUsed.transform.forward * positionFromObject.z;
			positionFromObjectStartLocal = cameraUsed.transform.right * positionFromObjectStart.x + cameraUsed.transform.up * positionFromObjectStart.y + cameraUsed.transform.forward * positionFromObjectStart.z;
		}

		public override void Reset()
		{

			base.Reset ();
		}


		public override void Destroy()
		{
			base.Destroy();
		}

	}
}
