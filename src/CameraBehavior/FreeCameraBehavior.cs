/*
 * Abstract base for camera behaviors. It owns the camera reference, the lens settings, an enabled
 * flag and a one-shot finish callback. The public Update, FixedUpdate and LateUpdate run their
 * virtual Implementation hooks only while enabled is true. OnActivated and OnDisactivated wrap the
 * Impl hooks and set the flag. ObjectForSave and DataFromLoad use a dictionary with "name", "id"
 * and a "param" sub-dictionary; subclasses extend it after calling the base.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace CameraBehavior
{
    [System.Serializable]
    public abstract class FreeCameraBehavior : ScriptableObject
    {
        /* Instance properties */
        protected int mID = 0;
        [SerializeField]
        protected Camera mCamera = null;						//CAMERA
        [SerializeField]
        public bool debug = false;                     //DEBUG
        public bool resForSaveDebugInfo = false;

        private Action onBehaviorFinish = null;		//SAVE ACTION 

        public float fieldOfView;
        public float nearClipPlane;
        public float farClipPlane;

        /// <summary>
        /// Gates the three update hooks. OnActivated sets it to true after OnActivatedImpl, so an
        /// activation always ends with updates enabled.
        /// </summary>
        protected bool enabled = true;

        public FreeCameraBehavior()
        {
        }

        public FreeCameraBehavior(string iName)
        {
            Name = iName;
        }

        //to over-ride by child classes -> override InstanceBehaviourID in child classes
        //it is important to for the editor!
        public virtual int InstanceBehaviourID {
            get { return 0; }
        }

        //get and set for the 'onBehaviorFinish'
        public Action OnBehaviorFinish
        {
            get { return this.onBehaviorFinish; }
            set { this.onBehaviorFinish = value; }
        }

        //Activate action with save
        protected void OnBehaviorFinishCkb()
        {
            // The callback runs while updates are disabled and is cleared afterward, so it fires
            // at most once per assignment. A handler assigned from inside the callback is cleared
            // as well.
            enabled = false;

            if (this.onBehaviorFinish != null)
                this.onBehaviorFinish();
            this.onBehaviorFinish = null;
        }


        //name
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                // The ID is the name's hash, so two behaviors with equal names share an ID. A null
                // name throws here.
                mID = value.GetHashCode();
                name = value;
            }
        }

        //id
        public int ID
        {
            get { return mID; }
        }

        //Camera used
        public virtual Camera cameraUsed
        {
            get { return mCamera; }
            set { mCamera = value; }
        }


        /* Manager instancing */
        public static FreeCameraBehavior Create()
        {
            return ScriptableObject.CreateInstance<FreeCameraBehavior>();
        }

        protected virtual void FixedUpdateImplementation()
        {
        }

        protected virtual void UpdateImplementation()
        {
        }

        protected virtual void LateUpdateImplementation()
        {
        }

        public virtual void SetTargets(object iTarList)
        {
        }

        public virtual void SetParam(BaseCameraBehaviorParam iConfigParam)
        {
        }

        //for the editor
        public virtual void SetParamFromEditor()
        {
        }

        //for the editor
        public virtual BaseCameraBehaviorParam GetParameters()
        {
            return null;
        }

        public virtual Dictionary<string, string> GetParametersDictionary()
        {
            return null;
        }

        public void OnActivated()
        {
            OnActivatedImpl();
            // Runs after OnActivatedImpl and overrides the false that OnBehaviorFinishCkb sets
            // inside it.
            enabled = true;
        }

        protected virtual void OnActivatedImpl()
        {
        }

        public void OnDisactivated()
        {
            // Cleared before OnDisactivatedImpl, so no update hook runs once deactivation starts.
            enabled = false;
            OnDisactivatedImpl();
        }

        protected virtual void OnDisactivatedImpl()
        {
        }


        public virtual void Destroy()
        {
            // Only drops the camera reference; subclasses clear their own targets.
            mCamera = null;
        }

        public virtual void OnPostRender()
        {
        }

        public virtual void OnGizmos()
        {
        }

        public void FixedUpdate()
        {
            if (enabled)
                FixedUpdateImplementation();
        }

        public void LateUpdate()
        {
            if (enabled)
                LateUpdateImplementation();
        }

        public void Update()
        {
            if (enabled)
                UpdateImplementation();
        }

        public virtual Dictionary<string, object> ObjectForSave()
        {
            Dictionary<string, object> obj = new Dictionary<string, object>();

            obj.Add("name", Name);
            // Subclasses overwrite "id" and Add their own keys to "param". Dictionary.Add throws
            // on a duplicate, so their keys must differ from the three base keys.
            obj.Add("id", "FreeCameraBehavior"); // specific for each cameraBehaviorYouCreate

            Dictionary<string, object> assocParam = new Dictionary<string, object>();
            assocParam.Add("fieldOfView", fieldOfView);
            assocParam.Add("nearClipPlane", nearClipPlane);
            assocParam.Add("farClipPlane", farClipPlane);
            obj.Add("param", assocParam);

            return obj;
        }

        //CHARGE EXTERN DATA
        public virtual void DataFromLoad(Dictionary<string, object> obj)
        {
			// The indexer throws KeyNotFoundException when "name" or "param" is missing. Only the
			// keys inside "param" fall back to defaults (45, 1, 550).
			Name = obj ["name"] as string;

			Dictionary<string, object> paramObj = obj  ["param"] as Dictionary<string, object>;
			fieldOfView = float.Parse (DictionaryTool.GetValueString (paramObj, "fieldOfView", "45"));
			nearClipPlane = float.Parse (DictionaryTool.GetValueString (paramObj, "nearClipPlane", "1"));
			farClipPlane = float.Parse (DictionaryTool.GetValueString (paramObj, "farClipPlane", "550"));
        }
		

        //RESET DATA
        public virtual void Reset()
        {
			
        }		
    }
}
