/*
 * Drives a head-mounted camera during an interception: it sits at an offset from a player's head
 * and turns from looking toward a receiving opponent to looking toward the opponent with the ball.
 * SetTargets resolves the head and both opponents' centre transforms, and OnActivatedImpl places
 * the camera and starts the clock. LateUpdateImplementation then re-aims every frame after
 * animation has moved the bones, and calls OnBehaviorFinishCkb once a set fraction of the run time
 * has passed.
 */
namespace CameraBehavior {
    using UnityEngine;
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class CameraInterceptQTE : FreeCameraBehavior
    {
        /// <summary>
        /// Kept so that OnActivatedImpl can read runDuration; Destroy releases it.
        /// </summary>
        InterceptQTEParam param;

        [SerializeField]
        Vector3 displaceFromHead;
        [SerializeField]
        float displaceFromReceiver;
        [SerializeField]
        float displaceFromWithBall;
        /// <summary>
        /// Serialized, but every activation replaces it with param.runDuration.
        /// </summary>
        [SerializeField]
        float duration;
        [SerializeField]
        float multiplier;

        Transform head;

        Vector3 withBallForward;
        Vector3 reciverForward;

        Vector3 playerPos;

        float time;

        /// <summary>
        /// Fraction of duration after which the finish callback fires; for example, 0.8 with a 2
        /// second run fires after 1.6 seconds.
        /// </summary>
        [SerializeField]
        float callbacktime;

        public static int BehaviourID
        {
            get
            {
                return behaviourID;
            }
        }

        static int behaviourID = "CameraInterceptQTE".GetHashCode();

        Transform centerTargetOpponent;
        Transform centerTargetReceiver;

        
        
        private static readonly Vector3 upDisplace = Vector3.up;
        [SerializeField]
        private float height = 1.8f;
        /// <summary>
        /// Horizontal unit vector from the receiver toward the opponent with the ball, set in
        /// OnActivatedImpl and read by CalculateForward.
        /// </summary>
        Vector3 direction;
        
        public override int InstanceBehaviourID
        {
            get
            {
                return behaviourID;
            }
        }

        public static CameraInterceptQTE Create()
        {
            return ScriptableObject.CreateInstance<CameraInterceptQTE>();
        }
        protected override void FixedUpdateImplementation()
        { 
        }

        private void CalculateForward()
        {
            // Aims height units above the opponent with the ball and displaceFromWithBall toward
            // the receiver, since -direction points that way; subtracting the camera point turns
            // the look point into a view direction.
            withBallForward = centerTargetOpponent.position + upDisplace * height + -direction * displaceFromWithBall;
            withBallForward -= playerPos;
            withBallForward.Normalize();

            // Mirrors the line above: the receiver look point is shifted displaceFromReceiver
            // toward the opponent with the ball.
            reciverForward = centerTargetReceiver.position + upDisplace * height + direction * displaceFromReceiver;
            reciverForward -= playerPos;
            reciverForward.Normalize();
        }

        protected override void OnActivatedImpl()
        {
            cameraUsed.nearClipPlane = nearClipPlane;
            cameraUsed.farClipPlane = farClipPlane;
            cameraUsed.fieldOfView = fieldOfView;

            // TransformDirection rotates displaceFromHead into the head's axes, so the camera
            // offset turns with the head.
            playerPos = head.position + head.TransformDirection(displaceFromHead);

            CalculateForward();

            direction = centerTargetOpponent.position;
            direction -= centerTargetReceiver.position;
            direction.y = 0;
            direction.Normalize();

            cameraUsed.transform.position = playerPos;
            cameraUsed.transform.forward = withBallForward;


            duration = param.runDuration;
            time = 0;
            enabled = true;
        }

        

        protected override void LateUpdateImplementation()
        {
            CalculateForward();

            playerPos = head.position + head.TransformDirection(displaceFromHead);
            cameraUsed.transform.position = playerPos;
            // Slerp clamps its factor to 0..1, so the view starts on the receiver and stays on the
            // opponent with the ball once time reaches duration.
            cameraUsed.transform.forward = Vector3.Slerp(reciverForward, withBallForward, time / duration);

            time += Time.deltaTime;
            // Once the threshold is passed, this condition stays true, so the call repeats on each
            // frame this method keeps running.
            if (time > duration * callbacktime)
            {
                OnBehaviorFinishCkb();
            }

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

            // The player needs an AnimationQueue and both opponents a PlayerConfiguration;
            // otherwise GetComponent returns null and the member read throws.
            head = param.player.transform.GetComponent<AnimationQueue>().head;

            centerTargetOpponent = param.opponentWithBall.GetComponent<PlayerConfiguration>().centerTarget;
            centerTargetReceiver = param.opponentReceiver.GetComponent<PlayerConfiguration>().centerTarget;

        }

        /// <summary>
        /// Loading leaves every field as it is and does not call the base implementation.
        /// </summary>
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
