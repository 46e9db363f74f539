/*
 * Moves and scales an object with a TweenPosition and a TweenScale. Awake points the move from the
 * object's current local position to a target's local position. SkipAnimation sets this object's
 * position and scale to the tweens' to values.
 */
using UnityEngine;

namespace UIAnimations
{
    public class UIAnimationMoveScaleUp : UIAnimation
    {
        [SerializeField]
        private Transform targetPosition;

        [SerializeField]
        private TweenPosition tweenPosAnim;

        [SerializeField]
        private TweenScale tweenScaleAnim;

        void Awake()
        {
            if (this.tweenPosAnim != null)
            {
                // The start point is wherever the object sits at Awake. The end point comes from
                // targetPosition when one is assigned.
                this.tweenPosAnim.from = transform.localPosition;
            }

            if (this.targetPosition != null)
            {
                this.tweenPosAnim.to = this.targetPosition.localPosition;
            }

            this.InitializeTweenAnimations();
            this.AutoPlay();
            this.enabled = false;
        }

        public override void SkipAnimation()
        {
            if (this.tweenPosAnim != null)
            {
                // Each tween is checked on its own, so the position can be snapped while the scale
                // is not, depending on each tween's style.
                if (this.tweenPosAnim.style == UITweener.Style.Once)
                {
                    this.transform.localPosition = this.tweenPosAnim.to;
                }
            }

            if (this.tweenScaleAnim != null)
            {
                if (this.tweenScaleAnim.style == UITweener.Style.Once)
                {
                    transform.localScale = this.tweenScaleAnim.to;
                }
            }
        }

        private void OnDestroy()
        {
            this.targetPosition = null;
            this.tweenPosAnim       = null;
            this.tweenScaleAnim     = null;
        }
    }
}
