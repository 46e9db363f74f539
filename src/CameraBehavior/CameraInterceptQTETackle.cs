/*
 * Turns a stationary camera toward a tackling player without moving it. Activation stores the
 * current forward and resets the clock, and LateUpdateImplementation recomputes a look point near
 * the player's centre transform each frame. It then rotates from the stored forward toward that
 * point over duration. SetTargets supplies the player and must run before activation.
 */
namespace CameraBehavior {
    using UnityEngine;
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class CameraInterceptQTETackle : FreeCameraBehavior
    {
        InterceptQTEParam param;


        [SerializeField]
        Vector3 lookAtDisplace;
        [SerializeField]
        float duration;

        Vector3 startFw;
        float time;

        Vector3 cameraFw;

        Transform pelvis;

        public static int BehaviourID
        {
            get
            {
                return behaviourID;
            }
        }

        static int behaviourID = "CameraInterceptQTETackle".GetHashCode();

        public override int InstanceBehaviourID
        {
            get
            {
                return behaviourID;
            }
        }

        public static CameraInterceptQTETackle Create()
        {
            return ScriptableObject.CreateInstance<CameraInterceptQTETackle>();
        }
        protected override void FixedUpdateImplementation()
        {
        }


        protected override void OnActivatedImpl()
        {
            startFw = cameraUsed.transform.forward;
            time = 0;
            OnBehaviorFinishCkb();
        }

        protected override void LateUpdateImplementation()
        {
            cameraFw = pelvis.position;
            // Setting y to 0 aims at ground level under the centre transform before the offset is
            // added.
            cameraFw.y = 0;
            // Unlike the miss camera, this rotates the offset by the player's root transform
            // rather than the centre transform, so the offset follows the body's facing.
            cameraFw += param.player.transform.TransformDirection(lookAtDisplace);
            cameraFw -= cameraUsed.transform.position;
            cameraFw.Normalize();

            // With duration 0.4 the camera faces the look point fully after 0.4 seconds, and the
            // clamped Slerp keeps it tracking that point afterwards.
            cameraUsed.transform.forward = Vector3.Slerp(startFw, cameraFw, time / duration);

            time += Time.deltaTime;
        }

        protected override void UpdateImplementation()
        {
        }

        protected override void OnDisactivatedImpl()
        {
            mCamera.transform.parent = null;
        }

        public override void SetTargets(object iTarList)
        {
            param = iTarList as InterceptQTEParam;
            pelvis = param.player.GetComponent<PlayerConfiguration>().centerTarget;
        }

        public override void DataFromLoad(Dictionary<string, object> obj)
        {
        }

        protected virtual void SetParam(Dictionary<string, object> param)
        {
        }

        public override void Destroy()
        {
            param = null;
            base.Destroy();
        }

    }
}
