/*
 * Makes the camera trail a target, normally the ball, from behind and above, and switches to
 * higher framing presets as the target rises above the ground. Each fixed step builds a base point
 * from the eased camera x, the ground height and the target z. It picks a preset pair by height
 * and blends toward that pair along transitionCurve. It then eases the camera toward the result
 * with a weight that grows from zero after activation. SetGroundInfo keeps groundHeight current,
 * and SetTargets must run before activation because OnActivatedImpl reads target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace CameraBehavior
{
    [Serializable]
	public class SpringFollowCamera : FreeCameraBehavior
	{
		public Transform target;
		private float groundHeight;
		private Vector3 lerpPos = Vector3.forward * 35;
		private Vector3 lerpFrw = Vector3.up * 16 + Vector3.back * 17;
		public AnimationCurve transitionCurve;
		public float landingTime = 3;
		/// <summary>
		/// Looked up by the same index as positionFromObject, so it needs at least as many entries.
		/// </summary>
		public Vector3[] headOffset = new Vector3[]{
		Vector3.forward * 35,
		Vector3.forward * 40,
		Vector3.forward * 45};
		public Vector3[] positionFromObject = new Vector3[]{
		Vector3.up * 16 + Vector3.back * 17,
		Vector3.up * 24 + Vector3.back * 17,
		Vector3.up * 32 + Vector3.back * 17};
		public Vector3 startPositionFromObject = Vector3.right * 0f + Vector3.up * 32 + Vector3.forward * (-10);
		public Vector3 startHeadOffset = Vector3.right * 0f + Vector3.up * 32 + Vector3.forward * (-10f);
		public float slopeValue = 19;
		private float fov = 60;
		private float time;
		private Vector3 cameraForward;
		private float upOffset;
		private int index;
		private int prevIndex;
		private float moveTime;
		public float smoothnessHorizontal = 0.05f;
		
		public static SpringFollowCamera Create()
		{
			return ScriptableObject.CreateInstance<SpringFollowCamera>();
		}
		
		public override void SetTargets (object iTarList)
		{
			GameplayCameraManagerParam l_GameplayParam = iTarList as GameplayCameraManagerParam;
			target = l_GameplayParam.ball;
		}
		
		protected override void OnActivatedImpl ()
		{
			cameraUsed.fieldOfView = fieldOfView;
			cameraUsed.nearClipPlane = nearClipPlane;
			cameraUsed.farClipPlane = farClipPlane;
			
			// time restarts so the landing blend below begins at weight 0 and reaches 1 after
			// landingTime seconds, 3 by default.
			time = 0;
			
			lerpPos = positionFromObject [0];
			lerpFrw = headOffset [0];
			index = 0;
			prevIndex = 0;
			
			mCamera.fieldOfView = fov;
			mCamera.transform.position = target.position + startPositionFromObject;
			
			mCamera.transform.forward = (target.position + startHeadOffset - mCamera.transform.position).normalized;
		}
		protected override void FixedUpdateImplementation ()
		{
			// x covers smoothnessHorizontal of the remaining gap per step, 5% by default; y is
			// held at groundHeight, and z matches the target directly.
			Vector3 pos = Vector3.right * Mathf.Lerp (mCamera.transform.position.x, target.position.x, smoothnessHorizontal) + Vector3.up * (groundHeight) + Vector3.forward * target.position.z;
			Vector3 forward = mCamera.transform.position;
			
			// Clamping keeps the index inside the preset arrays. With slopeValue 19 and three
			// presets, upOffset lies in 0..38; a target 25 above ground gives round(1.32) = index
			// 1, and 30 gives round(1.58) = 2.
			upOffset = Mathf.Clamp (target.position.y - groundHeight, 0, slopeValue * (positionFromObject.Length - 1));
			index = Mathf.RoundToInt (upOffset / slopeValue);
			
			// moveTime restarts when the preset changes, so transitionCurve is read from its start
			// for each new preset.
			moveTime = (prevIndex != index) ? 0 : moveTime + Time.deltaTime;
			
			float t = transitionCurve.Evaluate (moveTime);
			lerpPos = Lerp (lerpPos, positionFromObject [index], t);
			lerpFrw = Lerp (lerpFrw, headOffset [index], t);
			
			forward = pos + lerpPos;
			cameraForward = pos + lerpFrw;
			
			// The weight is time / landingTime, clamped by Lerp, so with landingTime 3 the camera
			// reaches the computed pose 3 seconds after activation and tracks it fully from then
			// on.
			mCamera.transform.position = Lerp (mCamera.transform.position, forward, time / landingTime);
			mCamera.transform.forward = Lerp (mCamera.transform.forward, (cameraForward - forward).normalized, time / landingTime);
			
			time += Time.deltaTime;
			prevIndex = index;
		}
		/// <summary>
		/// Component-wise linear blend with t clamped to 0..1, so curve or time values beyond that
		/// range never overshoot.
		/// </summary>
		Vector3 Lerp (Vector3 from, Vector3 to, float t)
		{
			t = Mathf.Clamp01 (t);
			return Vector3.right * (from.x + (to.x - from.x) * t) + Vector3.up * (from.y + (to.y - from.y) * t) + Vector3.forward * (from.z + (to.z - from.z) * t);
		}
		public void SetTargetSpeed(float speed)
		{
			
		}
		/// <summary>
		/// Only the height is stored; the normal is not used.
		/// </summary>
		public void SetGroundInfo (Vector3 normal, float height)
		{
			groundHeight = height;
		}
		public override void SetParam (BaseCameraBehaviorParam iConfigParam)
		{
			
		}
		void Vector3ListFromJSON (List<object> positionFromObjectFromJSON, out Vector3[] vector3List)
		{
			vector3List = new Vector3[positionFromObjectFromJSON.Count];
				
			for (int i = 0; i < positionFromObjectFromJSON.Count; i++) {
				vector3List [i] = parseString (positionFromObjectFromJSON [i] as string);
			}
		}
		/// <summary>
		/// Every key must be present. Values are strings: vectors are "x,y,z" text, and the two
		/// arrays are lists of such strings, each rebuilt to the list's length.
		/// </summary>
		void SetParam (Dictionary<string, object> iConfigParam)
		{
			transitionCurve = new AnimationCurve (AnimationCurveJSON.curveFromLoad (iConfigParam ["transitionCurve"] as List<object>));
			slopeValue = float.Parse (iConfigParam ["slopeValue"] as string);
			smoothnessHorizontal = float.Parse (iConfigParam ["smoothnessHorizontal"] as string);
			
			startPositionFromObject = parseString (iConfigParam ["startPositionFromObject"] as string);
			startHeadOffset = parseString (iConfigParam ["startHeadOffset"] as string);
			
			
			Vector3ListFromJSON (iConfigParam ["positionFromObject"] as List<object>, out positionFromObject);
			Vector3ListFromJSON (iConfigParam ["headOffset"] as List<object>, out headOffset);
		}
		
		/// <summary>
		/// Splits on commas and reads the first three parts, so the string needs at least three
		/// numbers.
		/// </summary>
		Vector3 parseString (string str)
		{
			string[] s = str.Split (new char[]{','});
			return new Vector3 (float.Parse (s [0]), float.Parse (s [1]), float.Parse (s [2]));
		}
		
	}
}
