using System;
using System.Collections.Generic;
using UnityEngine;

namespace CameraBehavior
{
    [System.Serializable]
    public class FollowTargetBehavior : FreeCameraBehavior
    {
        [SerializeField] public Transform target;                       // Le joueur le ballon ect
        [SerializeField] public Vector3 positionFromObject;             //Position par rapport a l'objet de la camera (0;5;5) par defaut
        [SerializeField] public Vector3 forwardFromObject;              //Direction de la camera par rapport au faceon (0;0;0) par default
        /// <summary>
        /// With smoothness 1 each frame jumps straight to the target pose; at 0.1 it closes a tenth
        /// of the remaining gap per frame, so the rate depends on frame rate.
        /// </summary>
        [SerializeField] public float smoothness = 1f;                  //Le facteur pour qui spécifie la progression entre deux etat de la camera

        public static FollowTargetBehavior Create()
        {
            return ScriptableObject.CreateInstance<FollowTargetBehavior>();
        }

        protected override void FixedUpdateImplementation()
        {

        }

        protected Vector3 startFw = Vector3.zero;       //direction initial propre a chaque this
        protected override void OnActivatedImpl()
        {
            // Runs OnBehaviorFinishCkb, which sets enabled to false, so enabled is set back to
            // true right after it or Update would never call UpdateImplementation.
            startFw = target.forward;      //enregistre la direction initial

            OnBehaviorFinishCkb();
            enabled = true;
        }

        protected override void UpdateImplementation ()
        {
            cameraUsed.fieldOfView = fieldOfView;
            cameraUsed.nearClipPlane = nearClipPlane;
            cameraUsed.farClipPlane = farClipPlane;

            // The forward is reset to startFw first so TransformDirection below turns
            // positionFromObject relative to the starting direction, not to the angle slerped on
            // the last frame.
            Vector3 previousFw = mCamera.transform.forward;
            mCamera.transform.forward = startFw;

            mCamera.transform.localPosition = Vector3.Lerp(mCamera.transform.localPosition,target.position + cameraUsed.transform.TransformDirection(positionFromObject), smoothness);

            mCamera.transform.forward = Vector3.Slerp(previousFw, (target.position + forwardFromObject- mCamera.transform.position).normalized, smoothness);
        }

        public override void SetTargets(object iTarList)
        {
            // Throws a NullReferenceException when iTarList is not a GameplayCameraManagerParam,
            // because gameplayParam is then null.
            GameplayCameraManagerParam gameplayParam = iTarList as GameplayCameraManagerParam;

            target = gameplayParam.ball;
            startFw = gameplayParam.direction;
        }

        public override void DataFromLoad(Dictionary<string, object> obj)
        {
            base.DataFromLoad (obj);

            // The key "param" must be present, since the base class reads it and SetParam reads
            // its entries.
            SetParam(obj ["param"] as Dictionary<string, object>);
        }

        

        protected virtual void SetParam(Dictionary<string, object> param)
        {
            positionFromObject = Vector3Exstension.Parse(positionFromObject, DictionaryTool.GetValueString(param, "positionFromObject", "(0.0,0.0,0.0)"));
            forwardFromObject = Vector3Exstension.Parse(forwardFromObject, DictionaryTool.GetValueString(param, "forwardFromObject", "(0.0,0.0,0.0)"));
            // GetValueString turns a loaded number into text in the current culture, and
            // float.Parse reads it back in that same culture.
            smoothness = float.Parse(DictionaryTool.GetValueString(param, "smoothness", "1"));
        }

        
        public override Dictionary<string, object> ObjectForSave()
        {
            Dictionary<string, object> obj = base.ObjectForSave ();
            obj ["id"] = "FollowTargetBehavior";

            Dictionary<string, object> assocParam = obj ["param"] as Dictionary<string, object>;

            assocParam.Add ("positionFromObject", positionFromObject.ToString());
            assocParam.Add ("forwardFromObject", forwardFromObject.ToString());
            // Stored as a float while the vectors are stored as strings; SetParam reads both back
            // with GetValueString.
            assocParam.Add ("smoothness", smoothness);
            return obj;
        }

        public override void SetParamFromEditor ()
        {
            // Records the current editor camera pose as offsets from the target, in world axes,
            // not turned by startFw.
            positionFromObject = mCamera.transform.localPosition - target.position+Vector3.zero;
            forwardFromObject = (mCamera.transform.localPosition+ mCamera.transform.forward * positionFromObject.magnitude) - target.position+Vector3.zero;
        }

        public override void Destroy ()
        {
            base.Destroy ();

            target = null;
        }
    }
}
