/*
 * Base for an in-game message widget; subclasses fill in showing, positioning and coloring. In the
 * shared timeline, ShowMessage in the subclasses sets isActive and isAnimating. When the enter
 * animation ends, AnimationEnterFinished enables Update and reports the widget available. Update
 * then counts up to showTime, and HideMessage fires both callbacks. ResetMessage clears all state.
 * Both callback delegates must be assigned before a message runs, since they are invoked without
 * null checks.
 */
using UnityEngine;

namespace UIMenu
{
    public class InGameMessageInterface : MonoBehaviour
    {

        #region serializable fields

        [SerializeField]
        protected UILabelLocalized labelInfo;
        [SerializeField]
        protected UILabelLocalized labelValue;

        [SerializeField]
        protected Animation anim_enter;
        [SerializeField]
        protected ParticleSystem particle;

        #endregion

        #region protected fields

        protected Vector3 initPos;
        protected Transform finalTransform;

        public MessageIsAvailable onMessageIsAvailable;
        public AnimationExitFinishedCallback onAnimationExitFinished;

        protected bool isActive;
        protected bool isAnimating;

        protected bool isRecord;

        #endregion

        #region public fields

        public float showTime = 1;

        #endregion

        #region private fields

        private float currentTime = 0;

        #endregion

        #region unity methods

        private void Awake()
        {
            InternalInitialize();
            // Update stays off until AnimationEnterFinished, so the show timer runs only after the
            // enter animation.
            enabled = false;
        }

        #endregion

        #region public methods

        public virtual void AdjustPostion() { }
        public virtual void ShowMessage(string messageAnimKey) { }
        public virtual void ShowMessage(string info, string val, string msgTime, string messageAnimKey) { }
        public virtual void SetMessageColor(Color col) { }
        public virtual void HideMessages() { }

        #endregion

        #region protected methods

        protected virtual void InternalReset() { }
        protected virtual void InternalInitialize() { }

        #endregion

        #region getter methods

        public bool GetIsActive()
        {
            return isActive;
        }

        /// <summary>
        /// True unless the message is active and still animating.
        /// </summary>
        public bool CanShowMessage()
        {
            if (isActive && !isAnimating) return true;
            if (!isActive) return true;
            return false;
        }

        public void SetShowTime(float value) { showTime = value; }

        public void SetFinalTransform(Transform t) { finalTransform = t; }
        #endregion

        #region private methods

        private void Update()
        {
            // The check comes before adding deltaTime; with showTime 1 and 0.3 s frames the total
            // reads 0, 0.3, 0.6, 0.9, 1.2, and the hide happens on the fifth frame.
            if (currentTime >= showTime)
            {
                HideMessage();
                currentTime = 0;
                enabled = false;
            }
            currentTime += Time.deltaTime;
        }

        protected void AnimationEnterFinished()
        {
            enabled = true;
            isAnimating = false;
            onMessageIsAvailable();
        }

        protected virtual void AnimationExitFinished()
        {
            
        }

        private void HideMessage()
        {
            // isActive stays true here; only ResetMessage clears it, so the widget still counts as
            // in use.
            isAnimating = false;
            onMessageIsAvailable();
            onAnimationExitFinished();
        }

        #endregion

        #region external methods 
        public void ResetMessage()
        {
            isAnimating = false;
            isActive = false;
            currentTime = 0;
            enabled = false;
            InternalReset();
        }

        #endregion

		#region public stuff

		public bool IsAnimating {
			get { return isAnimating; }
		}

        public void SetRecord(bool record)
        {
            this.isRecord = record;
        }

		#endregion

		#region nested types

		public delegate void AnimationExitFinishedCallback();
		public delegate void MessageIsAvailable();

		#endregion
    }
}
