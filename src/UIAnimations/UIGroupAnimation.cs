/*
 * Common base for everything a UIAnimationManager can drive. Every control method is an empty
 * virtual that subclasses override as needed, and Validate is the only one that must be written.
 * animationFinishedCallback is the hook a manager sets to learn when the animation ends.
 */
using UnityEngine;

namespace UIAnimations
{
    public abstract class UIGroupAnimation : MonoBehaviour
    {
        /// <summary>
        /// A manager overwrites this during its Init, so a subclass should raise it on finishing
        /// rather than hold its own copy.
        /// </summary>
        public OnAnimationFinishedDelegate animationFinishedCallback;

        public virtual void ChangeAnimationState(ANIMATION_STATES state)
        {
        }

        public virtual void PlayAnimation()
        {
        }

        public virtual void PlayAnimation(ANIMATION_DIRECTION direction)
        {
        }

        public virtual void ForceAnimationDirectionTo(ANIMATION_DIRECTION dir)
        {
        }

        public virtual void PauseAnimation()
        {
        }

        public virtual void StopAnimation ()
        {
        }

        public virtual void SkipAnimation()
        {
        }

        public virtual void ResetAnimations()
        {
        }

        public abstract void Validate();

        public virtual void DisableColliders()
        {
        }

        public virtual void EnableColliders()
        {
        }

        public virtual void Init()
        {
        }

        protected bool canPlay = true;

        public bool CanPlay
        {
            get { return this.canPlay; }

            set { this.canPlay = value; }
        }

        /// <summary>
        /// Returns only the component's enabled flag.
        /// </summary>
        public bool CheckAnimationIsEnable()
        {
            return this.enabled;
        }

        public delegate void OnAnimationFinishedDelegate();
    }
}
