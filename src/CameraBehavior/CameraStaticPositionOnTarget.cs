/*
 * Places the camera once relative to the ball and aims it at another ball-relative point, then
 * does nothing per frame. SetTargets copies the ball's position and forward from a
 * GameplayCameraManagerParam, and OnActivatedImpl uses both to compute the pose.
 */
namespace CameraBehavior {
    using UnityEngine;
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class CameraStaticPositionOnTarget : FreeCameraBehavior
    {
        /// <summary>
        /// Offset of the camera from the ball, in the axes the camera has after being turned to the
        /// ball's forward.
        /// </summary>
        public Vector3 displaceFromTarget;
        /// <summary>
        /// Offset of the look point from the ball, in the same axes.
        /// </summary>
        public Vector3 displaceFwFromTarget;

        Vector3 newPosition = Vector3.zero;
        Vector3 startForward = Vector3.zero;


        public static int BehaviourID
        {
            get
            {
                return behaviourID;
            }
        }

        static int behaviourID = "CameraStaticPositionOnTarget".GetHashCode();

        public override int InstanceBehaviourID
        {
            get
            {
                return behaviourID;
            }
        }

        public static CameraStaticPositionOnTarget Create()
        {
            return ScriptableObject.CreateInstance<CameraStaticPositionOnTarget>();
        }
        protected override void FixedUpdateImplementation()
        {

        }



        protected override void OnActivatedImpl()
        {
            cameraUsed.fieldOfView = fieldOfView;
            cameraUsed.nearClipPlane = nearClipPlane;
            cameraUsed.farClipPlane = farClipPlane;
            // Turning mCamera to the ball's forward first means the TransformDirection calls below
            // use ball-aligned axes when mCamera and cameraUsed share a transform.
            mCamera.transform.forward = startForward;
            mCamera.transform.position = newPosition + cameraUsed.transform.TransformDirection(displaceFromTarget);

            // Example: a ball at the origin facing +z, displaceFromTarget (0,2,-4) and a zero
            // displaceFwFromTarget put the camera at (0,2,-4), looking down and forward at the
            // ball. The right side is evaluated before forward is assigned, so both offsets use
            // the same axes.
            mCamera.transform.forward = (newPosition + cameraUsed.transform.TransformDirection(displaceFwFromTarget) - mCamera.transform.position).normalized;
            OnBehaviorFinishCkb();
        }

        protected override void UpdateImplementation()
        {
            

        }

        public override void SetTargets(object iTarList)
        {
            GameplayCameraManagerParam param = iTarList as GameplayCameraManagerParam;

            // Only the ball's pose at this call is kept, so later ball movement does not move the
            // camera.
            startForward = param.ball.forward;
            newPosition = param.ball.position;
        }

        public override void DataFromLoad(Dictionary<string, object> obj)
        {
            base.DataFromLoad(obj);
            SetParam(obj["param"] as Dictionary<string, object>);
        }

        protected virtual void SetParam(Dictionary<string, object> param)
        {
        }

        public override Dictionary<string, object> ObjectForSave()
        {
            Dictionary<string, object> obj = base.ObjectForSave();
            obj["id"] = "CameraStaticPosition";
            return obj;
        }

        public override void Destroy()
        {
            base.Destroy();
        }

    }
}
