/*
 * Places the camera once, on activation, at the target's world position plus positionFromObject,
 * then leaves it there. Updates do nothing, the camera's rotation is not changed, and no finish
 * callback fires. SetTargets must supply the target before activation.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CameraBehavior
{
	/// <summary>
	/// Instant target behavior.
	/// </summary>
	[System.Serializable]
	public class InstantTargetBehavior : FreeCameraBehavior
	{
		public Transform target;//Target
		public Vector3 positionFromObject;//Pos
		private Transform targetToHide; //NO USE
		private Vector3 targetToHideOrigPos; //NO USE
		public Vector3 forwardFromObject = Vector3.zero;// Forward Target
		public float fov = 60f; //Fov

		/// <summary>
		/// Create this instance.
		/// </summary>
		public static InstantTargetBehavior Create()
		{
			return ScriptableObject.CreateInstance<InstantTargetBehavior>();
		}

		protected override void FixedUpdateImplementation()
		{
		}

		protected override void OnActivatedImpl()
		{
			cameraUsed.fieldOfView = fieldOfView;
			cameraUsed.nearClipPlane = nearClipPlane;
			cameraUsed.farClipPlane = farClipPlane;
			// The offset is added in world axes and is not rotated by any direction. For example,
			// (0,5,-10) puts the camera 5 up and 10 back along world z.
			cameraUsed.transform.position = target.position + positionFromObject;
		}

		protected override void OnDisactivatedImpl()
		{
		}

		protected override void UpdateImplementation()
		{
			// do nothing
		}

		public override void SetTargets( object iTarList )
		{
			GameplayCameraManagerParam gameplayParam = iTarList as GameplayCameraManagerParam;

			target = gameplayParam.ball;
		}
		public override void DataFromLoad(Dictionary<string, object> obj)
		{
			base.DataFromLoad(obj);
			SetParam (obj ["param"] as Dictionary<string, object>);
		}

		private void SetParam(Dictionary<string, object> param)
		{
			positionFromObject = Vector3Exstension.Parse (positionFromObject, DictionaryTool.GetValueString (param, "positionFromObject", "(0.0,0.0,0.0)"));
			// Reads the same "fieldOfView" key and default as the base, so after a load fov equals
			// fieldOfView. ObjectForSave does not write fov again, because the base already saves
			// that key.
			fov = float.Parse (DictionaryTool.GetValueString (param, "fieldOfView", "45"));
			forwardFromObject = Vector3Exstension.Parse (forwardFromObject, DictionaryTool.GetValueString (param, "forwardFromObject", "(0.0,0.0,0.0)"));
		}

		public override Dictionary<string, object> ObjectForSave()
		{
			Dictionary<string, object> obj = base.ObjectForSave ();
			// The saved id is "LookupTargetBehavior", not the class name.
			obj ["id"] = "LookupTargetBehavior";

			Dictionary<string, object> assocParam = obj ["param"] as Dictionary<string, object>;

			assocParam.Add ("positionFromObject", positionFromObject.ToString ());
			assocParam.Add ("forwardFromObject", forwardFromObject.ToString ());
			return obj;
		}

		public override void SetParamFromEditor ()
		{
		}


		public override void Reset()
		{
			base.Reset ();
		}

		public override void Destroy()
		{
			base.Destroy();
			// Clears the target after the base drops the camera, so SetTargets is needed before
			// this instance is activated again.
			target = null;
		}
	}
}
