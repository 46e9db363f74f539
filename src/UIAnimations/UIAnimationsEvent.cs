/*
 * A manager variant whose play runs a legacy Animation clip instead of its groups.
 * AnimationEventFinished raises the finish callback and can be called by name from an animation
 * event on that clip.
 */
using UnityEngine;

namespace UIAnimations
{
    public class UIAnimationsEvent : UIAnimationManager
    {
        [SerializeField]
        private Animation anim;

        void Awake()
        {
            this.enabled = false;
        }

        private void AnimationEventFinished()
        {
            if (this.animationFinishedCallback != null)
            {
                this.animationFinishedCallback();
            }
        }

        public override void PlayAnimation()
        {
            this.anim.Play();
        }
    }
}
