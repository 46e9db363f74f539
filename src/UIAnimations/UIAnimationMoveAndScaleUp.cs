/*
 * Moves and scales an object with a TweenPosition and a TweenScale. Awake sets the move to run
 * from the object's current local position to a target's local position. SkipAnimation snaps this
 * object to both tweens' end values.
 */
using UnityEngine;

namespace UIAnimations
{
    public class UIAnimationMoveAndScaleUp : UIAnimation
    {
        [SerializeField]
        private Transform targetPosition;

        [SerializeField]
        private TweenScale tweenScaleAnim;

        [SerializeField]
        private TweenPosition tweenPositionAnimation;

        void Awake()
        {
            if(this.tweenPositionAnimation != null)
            {
                // from is this object's position at Awake, so the move starts wherever the object
                // was placed in the scene.
                this.tweenPositionAnimation.from = base.transform.localPosition;
            }

            if (this.targetPosition != null)
            {
                this.tweenPositionAnimation.to = targetPosition.localPosition;
            }

            this.InitializeTweenAnimations();
            this.AutoPlay();
            this.enabled = false;
        }

        public override void SkipAnimation()
        {
            if(this.tweenScaleAnim != null)
            {
                if(this.tweenScaleAnim.style == UITweener.Style.Once)
                {
                    // Writes this object's transform rather than the tween's, and only for a
                    // Once-style tween. The tween is then disabled so it stops writing.
                    transform.localScale = this.tweenScaleAnim.to;
                    this.tweenScaleAnim.enabled = false;
                }
            }

            if(this.tweenPositionAnimation != null)
            {
                if(this.tweenPositionAnimation.style == UITweener.Style.Once)
                {
                    // Same as the scale step: the position goes straight to the tween's to value,
                    // and the tween is switched off.
                    transform.localPosition = this.tweenPositionAnimation.to;
                    this.tweenPositionAnimation.enabled = false;
                }
            }
        }

        private void OnDestroy ()
        {
            this.targetPosition       = null;
            this.tweenScaleAnim       = null;
            this.tweenPositionAnimation = null;
        }
    }
}
