/*
 * Keeps a camera looking at a player's pelvis bone during a QTE and adds a small periodic vertical
 * bob. After a random delay, it pulls the camera toward the player while driving the global time
 * scale from a curve. SetTargets supplies a FollowPlayerQTEInputTargets, and OnActivatedImpl finds
 * the pelvis and resets the base position, the delay and the curve time. UpdateImplementation
 * applies bobbing, look-at, GoAhead and, optionally, GoDown every frame, and both movement helpers
 * shift originalCameraPos as the shared base position.
 */
using UnityEngine;
using System;

namespace CameraBehavior
{
    [Serializable]
    public class FollowPlayerCameraQTE : FreeCameraBehavior
    {

        
        /// <summary>
        /// Input passed to SetTargets; player must be set before activation.
        /// </summary>
        public class FollowPlayerQTEInputTargets {

            public Transform player;

            public FollowPlayerQTEInputTargets() {
            
            }

            ~FollowPlayerQTEInputTargets() {
                player = null;
            }
        }

        private FollowPlayerQTEInputTargets camTargets;

        private Transform rootBone;

        
        private Vector3 originalCameraPos;
        public AnimationCurve timeScaleCurve;
        private float aheadTime;
        public float aheadIncrement = 0.5f;

        /// <summary>
        /// The table is static, so every newly constructed instance rebuilds the one shared table
        /// from its own amplitude and phase.
        /// </summary>
        private static float[] breathingValue;
        public float breathingAmp = 0.2f;
        public float breathingPhase = 2f;
        private int currentBreathingIndex = 0;

        private float randomNumber;
        public float decremFactor = 0.001f;


        public Vector2 downMovFactors;
        public bool goDown;

        public FollowPlayerCameraQTE() {
            
            // Field initializers run before this body, so the defaults amp 0.2 and phase 2 give 4
            // entries, 0, 0.2, about 0 and -0.2, which is one sine cycle over four frames. A phase
            // below 1 casts to 0 and gives an empty table, and indexing an empty table throws.
            breathingValue = new float[(int)breathingPhase * 2];
            for (int i = 0; i < breathingValue.Length; i++) {
                breathingValue[i] = breathingAmp * Mathf.Sin(Mathf.PI / breathingPhase * i);
            }
        
        }

        #region static vars

        private static string behaviorName = "FollowPlayerCameraQTE";

        public static int BehaviourID
        {
            get { return id; }
        }

        private static int id = behaviorName.GetHashCode();

        private static string jt_pelvis = "jt_pelvis";

        #endregion

        public static FollowPlayerCameraQTE Create()
        {
            return ScriptableObject.CreateInstance<FollowPlayerCameraQTE>();
        }

        protected override void FixedUpdateImplementation()
        {

        }

        public override Camera cameraUsed
        {
            get
            {
                return base.cameraUsed;
            }
            set
            {
                base.cameraUsed = value;
            }
        }

        protected override void OnActivatedImpl()
        {
            cameraUsed.fieldOfView = fieldOfView;
            cameraUsed.nearClipPlane = nearClipPlane;
            cameraUsed.farClipPlane = farClipPlane;

            // FindChild looks for a direct child named jt_pelvis; if none exists it returns null,
            // and reading .transform throws.
            rootBone = camTargets.player.FindChild(jt_pelvis).transform;

            originalCameraPos = cameraUsed.transform.position;

            aheadTime = 0f;

            // Sets the delay before GoAhead starts: with decremFactor 0.001, a draw of 0.5 takes
            // 500 frames to reach zero.
            randomNumber = UnityEngine.Random.Range(0f, 1f);
        }

        protected override void OnDisactivatedImpl()
        {

        }

        public override void SetTargets(object iTarList)
        {
            camTargets = iTarList as FollowPlayerQTEInputTargets;
        }

        protected override void UpdateImplementation()
        {
            // The bob is scaled by Time.smoothDeltaTime and added to the fixed base, so it does
            // not accumulate; the index advances one entry per frame regardless of frame time.
            cameraUsed.transform.position = originalCameraPos + Vector3.up * breathingValue[currentBreathingIndex] * Time.smoothDeltaTime;
            currentBreathingIndex++;
            currentBreathingIndex %= breathingValue.Length;
            cameraUsed.transform.LookAt(rootBone);

            randomNumber -= decremFactor;
            // randomNumber keeps decreasing, so once it reaches zero GoAhead runs on every
            // following frame.
            if (randomNumber <= 0f) {
                GoAhead();
            }
            if (goDown) {
                GoDown();
            }

            OnBehaviorFinishCkb();
            enabled = true;
        }
        private void GoAhead() {
            
            Vector3 directionVector = cameraUsed.transform.position - rootBone.position;
            directionVector.y = 0;
            directionVector.Normalize();
            // The base position moves toward the pelvis only after the time scale is below 1, so a
            // call made at normal speed only sets the time scale.
            if (Time.timeScale < 1f) {
                originalCameraPos -= directionVector * aheadIncrement * Time.smoothDeltaTime;
            }
            // Time.timeScale is global, so this affects all scaled time; aheadTime advances by the
            // scaled deltaTime, so the curve is walked more slowly while time is slowed.
            Time.timeScale = timeScaleCurve.Evaluate(aheadTime);
            aheadTime += Time.deltaTime;
        
        }

        private void GoDown() {
            Vector3 directionVector = cameraUsed.transform.position - rootBone.position;
            directionVector.y = 0;
            directionVector.Normalize();
            // Moves the base downMovFactors.x toward the pelvis horizontally and downMovFactors.y
            // downward per second of smoothed frame time; when GoAhead also ran this frame,
            // aheadTime advances twice.
            originalCameraPos -= (directionVector * downMovFactors.x + downMovFactors.y * Vector3.up) * Time.smoothDeltaTime;
            Time.timeScale = timeScaleCurve.Evaluate(aheadTime);
            Debug.Log(timeScaleCurve.Evaluate(aheadTime));
            aheadTime += Time.deltaTime;
        }

        private void Breathing() {
              
        }

        public override void Destroy()
        {
            base.Destroy();
            rootBone = null;
        }

    }
}
