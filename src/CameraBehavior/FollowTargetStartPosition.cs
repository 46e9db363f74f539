/*
 * Moves the camera from a start offset to an end offset around the ball, using the ball's position
 * at the moment targets were set. Progress comes from transitionCurve. SetTargets stores that
 * position and a flattened direction. Activation turns both offsets into world vectors in that
 * direction's frame and puts the camera at the start point. Each update then places the camera on
 * the line between the two points, using the curve's value at the elapsed time. The camera's
 * facing is left as it was.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CameraBehavior
{
    [System.Serializable]
    public class FollowTargetStartPosition : FreeCameraBehavior
    {
        public Transform target;
        public AnimationCurve transitionCurve;
        public AnimationCurve rotationCurve;
        public Vector3 positionFromObject = Vector3.zero; //Final Point non lisse
        public Vector3 positionFromObjectStart = Vector3.zero; //Position origin non lisse
		private float time;
		private Vector3 startForward = Vector3.zero;
		private Vector3 startPos = Vector3.zero;
        private Vector3 positionFromObjectLocal = Vector3.zero;
        private Vector3 positionFromObjectStartLocal = Vector3.zero;

        public static FollowTargetStartPosition Create()
        {
            return ScriptableObject.CreateInstance<FollowTargetStartPosition>();
        }


        public override void SetTargets(object iTarList)
        {
			GameplayCameraManagerParam gameplayParam = iTarList as GameplayCameraManagerParam;
            target = gameplayParam.ball;
			startPos = gameplayParam.ball.position;
			startForward = gameplayParam.direction;
			// Dropping y keeps the frame level. A purely vertical direction normalizes to zero.
			startForward.y = 0;
			startForward.Normalize ();
        }

        protected override void OnActivatedImpl()
        {
            cameraUsed.fieldOfView = fieldOfView;
            cameraUsed.nearClipPlane = nearClipPlane;
            cameraUsed.farClipPlane = farClipPlane;
            Vector3 startForwardTmp = cameraUsed.transform.forward; //fw of object
            // The camera faces startForward only for the two TransformDirection calls, so the
            // offsets are relative to that direction. Its original forward is restored right
            // after.
            cameraUsed.transform.forward = startForward; //Lock the perpendicular vector on the blue line.

            positionFromObjectLocal = cameraUsed.transform.TransformDirection(positionFromObject);
            positionFromObjectStartLocal = cameraUsed.transform.TransformDirection(positionFromObjectStart);
            cameraUsed.transform.position = startPos + positionFromObjectStartLocal;
            cameraUsed.transform.forward = startForwardTmp; //USE start FW

            OnBehaviorFinishCkb();
            enabled = true;
            // time counts seconds since activation and is the curve's input. Reset also sets it
            // back to 0.
            time = 0f;
        }

        protected override void UpdateImplementation()
        {
            // Vector3.Lerp clamps the curve value to 0..1, so curve values past that range hold
            // the camera at an end point. Later ball movement has no effect, because startPos was
            // copied in SetTargets.
            cameraUsed.transform.position = Vector3.Lerp(startPos + positionFromObjectStartLocal, startPos + positionFromObjectLocal, transitionCurve.Evaluate(time));
            time += Time.deltaTime;
        }


        public override Dictionary<string, object> ObjectForSave()
        {
            Dictionary<string, object> obj = base.ObjectForSave();
            obj["id"] = "FollowTargetStartPosition";

            Dictionary<string, object> assocParam = obj["param"] as Dictionary<string, object>;
            assocParam.Add("transitionCurve", AnimationCurveJSON.curveForSave(transitionCurve.keys));
            assocParam.Add("rotationCurve", AnimationCurveJSON.curveForSave(rotationCurve.keys));
            assocParam.Add("positionFromObject", positionFromObject);
            assocParam.Add("positionFromObjectStart", positionFromObjectStart);
            return obj;
        }
		public override void DataFromLoad(Dictionary<string, object> obj)
		{
			base.DataFromLoad (obj);

			Dictionary<string, object> paramObj = obj  ["param"] as Dictionary<string, object>;

			// A missing curve key is read as an empty list of curve data.
			transitionCurve = new AnimationCurve (AnimationCurveJSON.curveFromLoad (DictionaryTool.GetValueClass<List<object>> (paramObj, "transitionCurve",  new List<object>())));
			rotationCurve = new AnimationCurve (AnimationCurveJSON.curveFromLoad (DictionaryTool.GetValueClass<List<object>> (paramObj, "rotationCurve", new List<object>())));
			positionFromObject = Vector3Exstension.Parse(positionFromObject, DictionaryTool.GetValueString (paramObj, "positionFromObject", "(0.0,0.0,0.0)"));
			positionFromObjectStart =  Vector3Exstension.Parse(positionFromObject, DictionaryTool.GetValueString (paramObj, "positionFromObjectStart", "(0.0,0.0,0.0)"));

		}

		public override void Reset()
		{
			time = 0;
		}


        public override void Destroy ()
        {
            target = null;
        }
    }
}
