/*
 * Moves the camera with a player's head during an interception run while turning it toward the
 * ball. Activation records the current camera pose and resets the clock. LateUpdateImplementation
 * then follows the head offset each frame, easing only the height from the recorded start, and
 * blends the view from the recorded forward to the ball direction. SetTargets must run before
 * activation, and again after deactivation, because deactivation releases param.
 */
namespace CameraBehavior {
    using UnityEngine;
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class CameraInterceptQTERun : FreeCameraBehavior
    {
        InterceptQTEParam param;

        [SerializeField]
        Vector3 displaceFromHead;

        Transform head;

        Vector3 startForward;
        Vector3 startPos;

        Vector3 currentForward;

        [SerializeField]
        float duration;
        float time;

        public static int BehaviourID
        {
            get
            {
                return behaviourID;
            }
        }

        static int behaviourID = "CameraInterceptQTERun".GetHashCode();

        public override int InstanceBehaviourID
        {
            get
            {
                return behaviourID;
            }
        }

        public static CameraInterceptQTERun Create()
        {
            return ScriptableObject.CreateInstance<CameraInterceptQTERun>();
        }
        protected override void FixedUpdateImplementation()
        {
        }

        

        protected override void OnActivatedImpl()
        {
            cameraUsed.nearClipPlane = nearClipPlane;
            cameraUsed.farClipPlane = farClipPlane;
            cameraUsed.fieldOfView = fieldOfView;

            startForward = cameraUsed.transform.forward;
            startPos = cameraUsed.transform.position;

            time = 0;

            // UpdateImplementation has an empty body in this class, so this call changes nothing.
            UpdateImplementation();

            OnBehaviorFinishCkb();
        }

        protected override void LateUpdateImplementation()
        {
            // Example: duration 0.5 and time 0.25 give a progress of 0.5; Mathf.Lerp and Slerp
            // clamp it to 1 once time passes duration.
            float progress = time / duration;

            Vector3 playerPos = head.position + head.TransformDirection(displaceFromHead);
            Vector3 pos = playerPos;
            // The horizontal position snaps to the head offset at once, while the height moves
            // from the starting camera height to head height.
            pos.y = Mathf.Lerp(startPos.y, playerPos.y, progress);
            cameraUsed.transform.position = pos;

            // The view direction is measured from the head point, which differs from the camera
            // position while the height is still easing.
            currentForward = param.ball.transform.position;
            currentForward -= playerPos;
            currentForward.Normalize();

            cameraUsed.transform.forward = Vector3.Slerp(startForward, currentForward, progress);

            time += Time.deltaTime;
        }

        protected override void UpdateImplementation()
        {
        }

        

        protected override void OnDisactivatedImpl()
        {
            mCamera.transform.parent = null;
            param = null;
        }

        public override void SetTargets(object iTarList)
        {
            param = iTarList as InterceptQTEParam;
            // Requires an AnimationQueue on the player; its head transform is read every frame
            // afterwards.
            head = param.player.GetComponent<AnimationQueue>().head;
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
