/*
 * Holds the parameters and frame math for a curve-driven move between a start offset and an end
 * offset around the target. Its own update only advances time. SetTargets lets the base set target
 * and startFw, then turns the camera to startFw. It then expresses the start and end position and
 * forward offsets as world vectors in that frame, for subclasses to read. LerpByCurve maps a time
 * through movementSmoothness into a blend weight between two points.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CameraBehavior
{
	[System.Serializable]
	public class FollowTargetStatic : FollowTargetBehavior
	{

		[SerializeField] public AnimationCurve movementSmoothness;
		[SerializeField] public Vector3 positionFromObjectStart;
		[SerializeField] public Vector3 forwardFromObjectStart;

		public float durationMovement;  // time to get the final position
		public float durationRotation;  // time to spect the final rotation position

		protected float time;			// time pass since the system start

		protected Vector3 positionFromObjectLocal = Vector3.zero; //Local position
		protected Vector3 positionFromObjectStartLocal = Vector3.zero;//Local pos during movement
		protected Vector3 forwardFromObjectStartLocal = Vector3.zero;//Local pos facing of this
		protected Vector3 forwardFromObjectLocal = Vector3.zero;	//Local pos of this

		//CREATE Instance
		public static FollowTargetStatic Create()
		{
			return ScriptableObject.CreateInstance<FollowTargetStatic> ();
		}


		protected override void FixedUpdateImplementation()
		{
		}


		/// <summary>
		/// Only applies the lens settings. No finish callback fires here, and the public
		/// OnActivated enables updates afterwards.
		/// </summary>
		protected override void OnActivatedImpl()
		{

			cameraUsed.fieldOfView = fieldOfView;
			cameraUsed.nearClipPlane = nearClipPlane;
			cameraUsed.farClipPlane = farClipPlane;

		}


		// lerping
		protected virtual Vector3 LerpByCurve(Vector3 to, Vector3 from, float timeForCurve) 
		{
			// The curve value is not clamped, so values outside 0..1 extrapolate past the two
			// points.
			float t = movementSmoothness.Evaluate(timeForCurve);
			// Despite the parameter names, weight 0 returns to and weight 1 returns from. A weight
			// of 0.25 gives 0.75·to + 0.25·from.
			return to * (1 - t) + from * t;
		}

		protected override void UpdateImplementation ()
		{
			// time grows by each frame's duration and is set back to 0 only by Reset.
			time += Time.deltaTime;

		}



		protected override void SetParam (Dictionary<string, object> param)
		{
			base.SetParam (param);

			// The key is spelled "postionSmoothness", the same as in ObjectForSave, so the two
			// must change together.
			movementSmoothness = new AnimationCurve (AnimationCurveJSON.curveFromLoad (  DictionaryTool.GetValueClass<List<object>> (param, "postionSmoothness", new List<object>())));
			positionFromObjectStart =  Vector3Exstension.Parse(positionFromObjectStart, DictionaryTool.GetValueString (param, "positionFromObjectStart", "(0.0,0.0,0.0)"));
			forwardFromObjectStart = Vector3Exstension.Parse(forwardFromObjectStart, DictionaryTool.GetValueString (param, "forwardFromObjectStart", "(0.0,0.0,0.0)"));

			durationMovement = float.Parse (DictionaryTool.GetValueString (param, "durationMovement", "5"));
			durationRotation = float.Parse (DictionaryTool.GetValueString (param, "durationRotation", "5"));
		}


		public override Dictionary<string, object> ObjectForSave ()
		{
			Dictionary<string, object> obj = base.ObjectForSave ();
			obj ["id"] = "FollowTargetStatic";

			Dictionary<string, object> assocParam = obj ["param"] as Dictionary<string, object>;

			assocParam.Add ("positionFromObjectStart", positionFromObjectStart.ToString ());
			assocParam.Add ("forwardFromObjectStart", forwardFromObjectStart.ToString ());
			assocParam.Add ("postionSmoothness", AnimationCurveJSON.curveForSave( movementSmoothness.keys ));
			assocParam.Add ("durationMovement", durationMovement);
			assocParam.Add ("durationRotation", durationRotation);
			return obj;
		}


		public override void SetTargets(object iTarList)
		{
			base.SetTargets(iTarList);

			// Turning the camera first makes its right, up and forward the axes of the startFw
			// frame. The camera is left facing startFw.
			cameraUsed.transform.forward =  startFw;

			// right·x + up·y + forward·z rotates the offset into that frame. For example, (0,5,5)
			// becomes 5 up plus 5 along startFw.
			positionFromObjectLocal = cameraUsed.transform.right * positionFromObject.x + cameraUsed.transform.up * positionFromObject.y + cameraUsed.transform.forward * positionFromObject.z;
			positionFromObjectStartLocal = cameraUsed.transform.right * positionFromObjectStart.x + cameraUsed.transform.up * positionFromObjectStart.y + cameraUsed.transform.forward * positionFromObjectStart.z;
			forwardFromObjectStartLocal = cameraUsed.transform.right * forwardFromObjectStart.x + cameraUsed.transform.up * forwardFromObjectStart.y + cameraUsed.transform.forward * forwardFromObjectStart.z;


			forwardFromObjectLocal =  cameraUsed.transform.right * forwardFromObject.x + cameraUsed.transform.up * forwardFromObject.y + cameraUsed.transform.forward * forwardFromObject.z;
		}


		public override void Reset ()
		{
			time = 0;
		}

		public override void Destroy ()
		{
			base.Destroy ();
		}
	}
}
