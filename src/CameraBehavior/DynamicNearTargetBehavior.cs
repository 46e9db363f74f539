/*
 * Moves the camera over duration seconds from its current pose to a point placed relative to the
 * ball at ground level, while turning it to a horizontal heading. SetTargets must run first to fix
 * the ball reference, the ground-level start point and the heading. OnActivatedImpl snapshots the
 * camera's current pose, and UpdateImplementation interpolates from it; when time reaches
 * duration, it disables itself and calls OnBehaviorFinishCkb. DataFromLoad and ObjectForSave read
 * and write the offsets, duration and orthoSize through the base's param dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CameraBehavior
{
    public class DynamicNearTargetBehavior : FreeCameraBehavior
    {
        public Transform target;

        /// <summary>
        /// Camera offset from the start point, in the axes of a camera facing startForward.
        /// </summary>
        public Vector3 positionFromObject;

        public Vector3 forwardFromObject = Vector3.zero;
        public float duration = 1f;
        public float orthoSize = 1.5f;

        private float time = 0f;
        /// <summary>
        /// Interpolation factor time / duration, recomputed each frame.
        /// </summary>
        private float smoothness = 1f;

        private Vector3 startForward = Vector3.zero;
        private Vector3 startPosition = Vector3.zero;

        private Matrix4x4 ortho;
        private Matrix4x4 perspective;

        private Vector3 posToGo;
        private Vector3 prevPos;
        private Vector3 fwToset;
        private Vector3 prevFw;
        private float preFov;

        private Matrix4x4 worldToLocal;

        private static string behaviorName = "DynamicNearTargetBehavior";

        public static string BehaviorName
        {
            get { return behaviorName; }
        }

        private static int id = behaviorName.GetHashCode();

        public static int BehaviourID
        {
            get { return id; }
        }

        public static DynamicNearTargetBehavior Create()
        {
            return ScriptableObject.CreateInstance<DynamicNearTargetBehavior>();
        }

        protected override void FixedUpdateImplementation()
        {

        }

        protected override void OnActivatedImpl()
        {
            cameraUsed.fieldOfView = fieldOfView;
            cameraUsed.nearClipPlane = nearClipPlane;
            cameraUsed.farClipPlane = farClipPlane;
            // The pose captured here is the fixed start of every interpolation, so the blend does
            // not compound from frame to frame.
            prevFw = cameraUsed.transform.forward;
            prevPos = cameraUsed.transform.position;
            preFov = cameraUsed.fieldOfView;
            enabled = true;
            time = 0f;
        }

        protected override void OnDisactivatedImpl()
        {

        }

        protected override void UpdateImplementation()
        {
            // The camera is briefly turned to startForward so that TransformDirection rotates
            // positionFromObject into the heading's axes; the assignment below restores the start
            // forward before blending.
            cameraUsed.transform.forward = startForward;
            posToGo = startPosition + cameraUsed.transform.TransformDirection(positionFromObject);

            fwToset = startForward;

            cameraUsed.transform.forward = prevFw;

            // Example: duration 2 and time 0.5 give 0.25, putting the camera a quarter of the way
            // from prevPos to posToGo; because time advances after the blend, the last applied
            // factor can be slightly below 1.
            smoothness = time / duration;
            cameraUsed.fieldOfView = Mathf.Lerp(preFov, fieldOfView, smoothness);

            cameraUsed.transform.position = Vector3.Lerp(prevPos, posToGo, smoothness);
            cameraUsed.transform.forward = Vector3.Slerp(prevFw, fwToset, smoothness);

            time += Time.deltaTime;
            // Disabling before the callback stops further updates, leaving the pose blended this
            // frame as the final one.
            if (time >= duration)
            {
                enabled = false;
                OnBehaviorFinishCkb();
            }
        }

        public override void SetTargets(object iTarList)
        {
            GameplayCameraManagerParam param = iTarList as GameplayCameraManagerParam;
            target = param.ball;

            // The heading is param.direction flattened onto the ground plane; a vertical or zero
            // direction normalizes to the zero vector.
            startForward = param.direction;
            startForward.y = 0;
            startForward.Normalize();

            // The start point is the ball's position at this call, dropped to height 0.
            startPosition = target.position;
            startPosition.y = 0;

        }

        public override void DataFromLoad(Dictionary<string, object> obj)
        {
            base.DataFromLoad(obj);
            SetParam(obj["param"] as Dictionary<string, object>);
        }

        void SetParam(Dictionary<string, object> param)
        {
            // Each value falls back to its default string when its key is absent; float.Parse
            // throws on text it cannot read.
            positionFromObject = Vector3Exstension.Parse(positionFromObject, DictionaryTool.GetValueString(param, "positionFromObject", "(0.0,0.0,0.0)"));
            duration = float.Parse(DictionaryTool.GetValueString(param, "duration", "1"));
            orthoSize = float.Parse(DictionaryTool.GetValueString(param, "orthoSize", "1.5"));
            forwardFromObject = Vector3Exstension.Parse(forwardFromObject, DictionaryTool.GetValueString(param, "forwardFromObject", "(0.0,0.0,0.0)"));
        }

        public override Dictionary<string, object> ObjectForSave()
        {
            Dictionary<string, object> obj = base.ObjectForSave();
            obj["id"] = "DynamicNearTargetBehavior";

            // Relies on the base having stored a dictionary under "param"; Dictionary.Add throws
            // if one of these keys is already there.
            Dictionary<string, object> param = obj["param"] as Dictionary<string, object>;
            param.Add("positionFromObject", positionFromObject.ToString());
            param.Add("forwardFromObject", forwardFromObject.ToString());
            param.Add("duration", duration);
            param.Add("orthoSize", orthoSize);


            return obj;
        }

        public override void SetParamFromEditor()
        {
            // Takes the camera's local position minus the target's world position as the new
            // offset; target must already be set by SetTargets.
            positionFromObject = mCamera.transform.localPosition - target.position;
        }


        public override void Reset()
        {
            base.Reset();
        }

        public override void Destroy()
        {
            base.Destroy();
            target = null;
        }
    }


}
