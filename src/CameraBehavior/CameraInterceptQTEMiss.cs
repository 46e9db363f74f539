/*
 * Swings the camera after a missed interception: starting from wherever the previous behavior left
 * it, the camera slides by a local offset and turns toward a point near the player's centre
 * transform. OnActivatedImpl snapshots the starting pose and resets the clock, and
 * LateUpdateImplementation blends from that snapshot each frame. SetTargets must supply the player
 * beforehand.
 */
namespace CameraBehavior {
    using UnityEngine;
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class CameraInterceptQTEMiss : FreeCameraBehavior
    {
        InterceptQTEParam param;

        [SerializeField]
        Vector3 lookAtDisplace;
        [SerializeField]
        Vector3 posDisplace;
        [SerializeField]
        float duration;

        Vector3 startFw;
        Vector3 startPos;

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

        static int behaviourID = "CameraInterceptQTEMiss".GetHashCode();

        public override int InstanceBehaviourID
        {
            get
            {
                return behaviourID;
            }
        }

        public static CameraInterceptQTEMiss Create()
        {
            return ScriptableObject.CreateInstance<CameraInterceptQTEMiss>();
        }
        protected override void FixedUpdateImplementation()
        {
        }


        protected override void OnActivatedImpl()
        {
            startFw = cameraUsed.transform.forward;
            startPos = cameraUsed.transform.position;
            time = 0;
            OnBehaviorFinishCkb();
        }

        protected override void LateUpdateImplementation()
        {
            // The look point is the centre transform dropped to height zero, plus lookAtDisplace
            // expressed in that transform's axes.
            cameraFw = pelvis.position;
            cameraFw.y = 0;
            cameraFw += pelvis.TransformDirection(lookAtDisplace);
            cameraFw -= cameraUsed.transform.position;
            cameraFw.Normalize();

            // Restoring the start orientation first makes TransformDirection below rotate
            // posDisplace by the same axes every frame, so the slide target stays fixed instead of
            // drifting as the camera turns.
            cameraUsed.transform.forward = startFw;
            // Lerp clamps its factor, so with duration 1 the camera is halfway along the offset at
            // 0.5 seconds and rests at the full offset from 1 second on.
            cameraUsed.transform.position = Vector3.Lerp(startPos, startPos + cameraUsed.transform.TransformDirection(posDisplace), time / duration);

            // The rotation blends from the stored forward, not from last frame's, so the turn does
            // not compound.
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
            // Requires a PlayerConfiguration on the player; its centerTarget is read every frame
            // afterwards.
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
