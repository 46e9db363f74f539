/*
 * Places the camera at a stored position and rotation once on activation, then each frame backs it
 * away from an optional target that comes within a minimum distance. SetTargets must run first,
 * since activation applies the pose it copied from a CameraStaticPositionParam, and
 * UpdateImplementation keeps only the distance rule.
 */
namespace CameraBehavior {
    using UnityEngine;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Carries the values SetTargets copies into CameraStaticPosition; a null newTarget turns off
    /// the distance check in FixCameraPosition.
    /// </summary>
    public class CameraStaticPositionParam
    {
        public Vector3 newPosition;
        public Vector3 newRotation;
        public Transform newTarget;
        public float newMinDistance;
    }

    [Serializable]
    public class CameraStaticPosition : FreeCameraBehavior
    {

        Transform target;
        Vector3 newPosition;
        Vector3 newRotation;
        /// <summary>
        /// Stays 1.5 only until SetTargets runs, which overwrites it with newMinDistance even when
        /// that is zero.
        /// </summary>
        float minDistance = 1.5f;


        public static int BehaviourID
        {
            get
            {
                return behaviourID;
            }
        }

        /// <summary>
        /// One identifier shared by every instance, taken from the hash of the type name string;
        /// InstanceBehaviourID returns the same value.
        /// </summary>
        static int behaviourID = "CameraStaticPosition".GetHashCode();

        public override int InstanceBehaviourID
        {
            get
            {
                return behaviourID;
            }
        }

        public static CameraStaticPosition Create()
        {
            return ScriptableObject.CreateInstance<CameraStaticPosition>();
        }
        protected override void FixedUpdateImplementation()
        {

        }



        protected override void OnActivatedImpl()
        {
            cameraUsed.fieldOfView = fieldOfView;
            cameraUsed.nearClipPlane = nearClipPlane;
            cameraUsed.farClipPlane = farClipPlane;
            // The pose is applied once here and nothing restores it later, so the backing-off in
            // FixCameraPosition accumulates from this pose.
            mCamera.transform.position = newPosition;
            mCamera.transform.eulerAngles = newRotation;
            OnBehaviorFinishCkb();
        }

        protected override void UpdateImplementation()
        {
            FixCameraPosition();
        }

        private void FixCameraPosition()
        {
            if(target != null){
                // Example: with minDistance 1.5 and the target 1.2 units away at 60 fps, Lerp by
                // deltaTime moves the camera 1.5 / 60 = 0.025 units backwards along its own
                // forward axis per frame.
                if ((target.position - mCamera.transform.position).magnitude <= minDistance)
                {
                    mCamera.transform.position = Vector3.Lerp(mCamera.transform.position, mCamera.transform.position + mCamera.transform.forward * -minDistance, Time.deltaTime);
                }
            }
        }

        public override void SetTargets(object iTarList)
        {
            // A null argument, or one of another type, leaves param null, and the first field read
            // throws NullReferenceException.
            CameraStaticPositionParam param = iTarList as CameraStaticPositionParam;

            newPosition = param.newPosition;
            newRotation = param.newRotation;
            target = param.newTarget;
            minDistance = param.newMinDistance;
        }

        public override void DataFromLoad(Dictionary<string, object> obj)
        {
            base.DataFromLoad(obj);
            // Requires a "param" key, because the dictionary indexer throws KeyNotFoundException
            // when it is missing.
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
            target = null;
            base.Destroy();
        }

    }
}
