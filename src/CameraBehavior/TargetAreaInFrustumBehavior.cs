/*
 * Moves the camera, over a short blend, to a pose that frames both the ball and a goal post with a
 * margin around each. SetTargets records the two transforms and the ball's pose at that moment.
 * OnActivatedImpl then runs DefaultPos, which moves the camera temporarily to compute an end
 * position, rotation and field of view, then puts it back. UpdateImplementation lerps from the
 * start pose toward the end pose and calls the finish callback once the blend is complete.
 * DataFromLoad and ObjectForSave carry the height limits, area sizes and two tuning offsets to and
 * from a dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace CameraBehavior
{
    [Serializable]
    public class TargetAreaInFrustumBehavior : FreeCameraBehavior
    {
        private const float initRotation = 90.0f;

        public float firstTargetArea = 3.0f;
        public float secondTargetArea = 3.0f;

        public Transform targetFirst;
        public Transform targetSecond;

        public float minHeight;
        public float maxHeight;

        public float fov = 60;

        public Vector3 forwardFromObject = Vector3.zero;

        public bool targetInFrustum = true;
        public Vector3[] frustumWorldPoint = new Vector3[4];
        public Plane targetPlane = new Plane(Vector3.up, Vector3.zero);
        public bool raycastIntersect = true;
        private Plane[] planes = new Plane[4];

        private Vector3 centerOfFrustum = Vector3.zero;
        private Vector3[] firstTargetAreaPoint = new Vector3[4];
        private Vector3[] secondTargetAreaPoint = new Vector3[4];

        private float cameraHeight;

        private Vector3 firstTargetStartPos;
        private Vector3 cameraStartPos, cameraStartFw;
        private Vector3 firstToSecondTargetDir;
        private float firstSecondTargetDistance;

        public Vector3 firstTargetStartUp;
        public Quaternion firstTargetStartRotation;
        public Vector3 firstTargetStartForward;

        private Vector3 cameraStartPosition;
        private Vector3 cameraEndPosition;
        private Quaternion cameraStartRotation;
        private Quaternion cameraEndRotation;

        private float startFov;
        private float endFov;

        /// <summary>
        /// Set by DefaultPos once the end pose is ready; UpdateImplementation blends only while it
        /// is true.
        /// </summary>
        private bool doLerp;
        private float lerpAmount;
        private float lerpSpeed = 1.0f;

        /// <summary>
        /// Offsets loaded from the "param" dictionary, or captured by DebugInfo, and added to the
        /// computed end position and forward.
        /// </summary>
        private Vector3 defaultPosOffset = Vector3.zero;
        private Vector3 defaultFwOffset = Vector3.zero;
        public static TargetAreaInFrustumBehavior Create()
        {
            return ScriptableObject.CreateInstance<TargetAreaInFrustumBehavior>();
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

            // The local pose is saved before DefaultPos moves the camera, so the blend can start
            // from where the camera was.
            cameraStartPosition = cameraUsed.transform.localPosition;
            cameraStartRotation = cameraUsed.transform.localRotation;

            // fieldOfView has just been applied, so startFov equals fieldOfView; the blend runs
            // from it to fov, and DefaultPos computes with fov before restoring startFov.
            startFov = cameraUsed.fieldOfView;

            cameraUsed.fieldOfView = fov;

            endFov = fov;

            DefaultPos();
        }
        protected override void OnDisactivatedImpl()
        {

        }
        /// <summary>
        /// Expects a GameplayCameraManagerParam: the ball is the first target and the south goal
        /// post the second. The ball's pose is copied here, so DefaultPos works from where the ball
        /// stood when targets were set; SetActiveBehavior calls this before OnActivated.
        /// </summary>
        public override void SetTargets(object iTarList)
        {
            GameplayCameraManagerParam l_GameplayParam = iTarList as GameplayCameraManagerParam;
            targetFirst = l_GameplayParam.ball;
            targetSecond = l_GameplayParam.south.goalPostTL;

            firstTargetStartForward = targetFirst.forward;
            firstTargetStartUp = targetFirst.up;
            firstTargetStartRotation = targetFirst.rotation;
            firstTargetStartPos = targetFirst.position;
        }

        /// <summary>
        /// Must run after SetTargets and while cameraUsed.fieldOfView is at fov, as OnActivatedImpl
        /// arranges.
        /// </summary>
        void DefaultPos()
        {
            // 1 - Calculate the distance to take everithing inside the frustum, using the size of area points.
            float dist = (firstTargetStartPos - targetSecond.position).magnitude + (firstTargetArea + secondTargetArea);

            // 2- Use this distance to calculate the height that the camera should take on the y axis.
            float heightCamera = Mathf.Clamp(CameraUtility.GetCameraFar(dist, cameraUsed.fieldOfView), minHeight, maxHeight);

            // 3 - If we can to take the points inside the frustum then we need to detect the the angle of the new camera rotation to getting this two points inside the frustum.
            float frustumHeight = CameraUtility.GetFrustumHeight(heightCamera, cameraUsed.fieldOfView);
            // The ratio of the needed span to the visible span drives the tilt. dist equal to
            // frustumHeight gives 0; 1.5 times gives 90 * 1.5 - 90 = 45; about 1.61 times or more
            // hits the 55 cap. The pitch below therefore stays in 35..90 degrees.
            float cameraRatio = Mathf.Clamp(initRotation * dist / frustumHeight - initRotation, 0, 55);

            // 4 - Set a new position for the target Camera
            cameraStartPos = firstTargetStartPos + Vector3.up * heightCamera;
            cameraUsed.transform.localPosition = cameraStartPos;
            cameraStartFw = (firstTargetStartPos - cameraStartPos).normalized;

            // 5 - Set a rotation to getting the points inside the frustum
            cameraUsed.transform.rotation = firstTargetStartRotation * Quaternion.Euler(initRotation - cameraRatio, 0, 0);
            // The start forward is reread after the rotation, so DebugInfo measures the forward
            // offset from the rotated direction.
            cameraStartFw = cameraUsed.transform.forward;

            // 6 - We need to calculate the area point of the two objectives, this way we can calculate the frustum frame.
            AreaToWolrdPoint(ref firstTargetAreaPoint, targetFirst, firstTargetArea);
            // Uses each target's current transform, not the ball pose saved in SetTargets.
            AreaToWolrdPoint(ref secondTargetAreaPoint, targetSecond, secondTargetArea);

            // 7 - Calculate the frustum frame using raycast and project the result in a custom plane
            CameraUtility.GetFrustumEdgePointsOnPlane(cameraUsed, ref targetPlane, ref frustumWorldPoint, ref centerOfFrustum);
            CameraUtility.GetProjectedFrustumWorldPointsOnPlane(cameraUsed, ref targetPlane, ref frustumWorldPoint, ref centerOfFrustum);
            CameraUtility.GetProjectedFrustumOnPlaneRectPlanes(frustumWorldPoint, ref targetPlane, ref planes);

            // 8 - Calculate the distance between the frame of frustum and the target area (first target) and set a new position for the camera to make contain the target.
            float[] distanceBetweenPoints;
            CameraUtility.GetPlanesPointsDistance(planes, firstTargetAreaPoint, out distanceBetweenPoints);
            // The third distance moves the camera along its own down axis by that amount (up when
            // negative), and the loaded position offset is added on top.
            cameraEndPosition = cameraStartPos + (cameraUsed.transform.up * (-distanceBetweenPoints[2])) + defaultPosOffset;

            // 9 - Apply the forward offset to the start direction to get the end rotation.
            cameraUsed.transform.forward = cameraStartFw + defaultFwOffset;

            // Only the end rotation is kept; the position and forward set above are undone next.
            cameraEndRotation = cameraUsed.transform.localRotation;

            // Restoring the saved local pose and field of view lets the blend start from the
            // camera's real pose without a jump.
            cameraUsed.transform.localPosition = cameraStartPosition;
            cameraUsed.transform.localRotation = cameraStartRotation;

            cameraUsed.fieldOfView = startFov;

            doLerp = true;
        }

        void DebugInfo()
        {
            // resForSaveDebugInfo and debug are inherited. When all three flags hold, the camera's
            // current offset from the computed start position and forward is stored, so a pose
            // adjusted by hand can be written out by ObjectForSave.
            resForSaveDebugInfo = debug && targetInFrustum && raycastIntersect;
            defaultPosOffset = resForSaveDebugInfo ? cameraUsed.transform.position - cameraStartPos : defaultPosOffset;
            defaultFwOffset = resForSaveDebugInfo ? cameraUsed.transform.forward - cameraStartFw : defaultFwOffset;
        }

        protected override void UpdateImplementation()
        {
            if (doLerp && lerpAmount <= 1)
            {
                // Advances by Time.fixedDeltaTime times lerpSpeed on each Update call. With a
                // fixed step of 0.02 and lerpSpeed 1, the blend takes 50 calls, and Lerp clamps
                // the last step that passes 1.
                lerpAmount += Time.fixedDeltaTime * lerpSpeed;
                cameraUsed.transform.localPosition = Vector3.Lerp(cameraStartPosition, cameraEndPosition, lerpAmount);
                cameraUsed.transform.localRotation = Quaternion.Lerp(cameraStartRotation, cameraEndRotation, lerpAmount);
                cameraUsed.fieldOfView = Mathf.Lerp(startFov, endFov, lerpAmount);
            }
            else
            {
                doLerp = false;
                // Resets lerpAmount so a later activation starts the blend from 0.
                lerpAmount = 0;
                OnBehaviorFinishCkb();
            }

        }

        void AreaToWolrdPoint(ref Vector3[] areaPoint, Transform target, float areaSize)
        {
            // Four points at areaSize along the target's forward, right, back and left: size 3 at
            // the origin with no rotation gives (0,0,3), (3,0,0), (0,0,-3) and (-3,0,0).
            areaPoint[0] = target.position + target.forward * areaSize;
            areaPoint[1] = target.position + target.right * areaSize;
            areaPoint[2] = target.position - target.forward * areaSize;
            areaPoint[3] = target.position - target.right * areaSize;
        }

        public override void OnPostRender()
        {

        }

        public override void OnGizmos()
        {

        }

        public override void DataFromLoad(Dictionary<string, object> obj)
        {
            base.DataFromLoad(obj);

            // This behavior's own settings are read from the nested "param" dictionary after the
            // base class has handled obj.
            SetParam(obj["param"] as Dictionary<string, object>);
        }

        private void SetParam(Dictionary<string, object> param)
        {
            // Only the heights, area sizes and three vectors are loaded here; fov, lerpSpeed and
            // the targets are not.
            minHeight = float.Parse(DictionaryTool.GetValueString(param, "minHeight", "1"));
            maxHeight = float.Parse(DictionaryTool.GetValueString(param, "maxHeight", "50"));
            firstTargetArea = float.Parse(DictionaryTool.GetValueString(param, "firstTargetArea", "5"));
            secondTargetArea = float.Parse(DictionaryTool.GetValueString(param, "secondTargetArea", "5"));

            Vector3Exstension.TryParse(forwardFromObject, DictionaryTool.GetValueString(param, "forwardFromObject", "(0.0,0.0,0.0)"), out forwardFromObject);
            Vector3Exstension.TryParse(defaultPosOffset, DictionaryTool.GetValueString(param, "defaultPosOffset", "(0.0,0.0,0.0)"), out defaultPosOffset);
            Vector3Exstension.TryParse(defaultFwOffset, DictionaryTool.GetValueString(param, "defaultFwOffset", "(0.0,0.0,0.0)"), out defaultFwOffset);
        }

        public override Dictionary<string, object> ObjectForSave()
        {
            Dictionary<string, object> obj = base.ObjectForSave();

            // This "id" string is the registry name whose GetHashCode is this behavior's key in
            // CameraBehaviorRegister.
            obj["id"] = "TargetAreaInFrustumBehavior";
            Dictionary<string, object> param = obj["param"] as Dictionary<string, object>;

            // Relies on base.ObjectForSave supplying a "param" dictionary without these keys,
            // since Add throws on a repeated key.
            param.Add("minHeight", minHeight);
            param.Add("maxHeight", maxHeight);
            param.Add("firstTargetArea", firstTargetArea);
            param.Add("secondTargetArea", secondTargetArea);
            param.Add("forwardFromObject", forwardFromObject.ToString());
            param.Add("defaultPosOffset", defaultPosOffset.ToString());
            param.Add("defaultFwOffset", defaultFwOffset.ToString());

            return obj;
        }

        public override void Destroy()
        {
            base.Destroy();

            // References are dropped after the base cleanup, so the destroyed behavior no longer
            // holds the targets or planes.
            targetFirst = null;
            targetSecond = null;
            planes = null;
        }
    }
}
