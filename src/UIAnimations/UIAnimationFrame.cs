/*
 * Base class for frame animations that report when they finish to a UIAnimation. Initialize binds
 * onFinished to the receiver's NotifyAnimationFinished, and OnFinished calls it.
 */
using UnityEngine;

namespace UIAnimations
{
    public abstract class UIAnimationFrame : MonoBehaviour
    {
        public UIAnimation receiver;

        public AnimationFinishedCallback onFinished;

        protected bool canPlay = true;

        public virtual void SkipAnimation()
        {
        }

        public abstract void Play();

        public virtual void ResetAnimations()
        {
        }

        public bool CanPlay
        {
            get { return this.canPlay; }

            set { this.canPlay = value; }
        }

        /// <summary>
        /// Subclasses call this to wire up the callback. If no receiver is assigned, onFinished
        /// keeps its current value.
        /// </summary>
        protected void Initialize()
        {
            this.SetOnFinishedCallback();
        }

        private void SetOnFinishedCallback()
        {
            if (this.receiver != null)
            {
                this.onFinished = new AnimationFinishedCallback(this.receiver.NotifyAnimationFinished);
            }
        }

        protected void RemoveOnFinishedCallback()
        {
            this.onFinished = null;
        }

        /// <summary>
        /// Does nothing while onFinished is null, for example after RemoveOnFinishedCallback or
        /// when Initialize ran with no receiver.
        /// </summary>
        public void OnFinished()
        {
            if (this.onFinished != null)
            {
                this.onFinished ();
            }
        }

        public delegate void AnimationFinishedCallback();
    }
}
