/*
 * Moves an object between two local positions with a TweenPosition. In Awake, optional target
 * transforms replace the tween's from and to, and the resulting from is kept as posInit.
 * SkipAnimation snaps to the end position and ResetAnimations to the start position, both chosen
 * by the direction flag from GetCurrentAnimDirection.
 */
using UnityEngine;

namespace UIAnimations
{
    public class UIAnimationMove : UIAnimation
    {
        [SerializeField]
        private Transform targetPositionFrom;

        [SerializeField]
        private Transform targetPositionTo;

        [SerializeField]
        private TweenPosition tweenPosAnim;

        private Vector3 posInit;

        void Awake()
        {
            this.InitializeTargetPosition();
            this.InitializeTweenAnimations();
            this.AutoPlay();
            this.enabled = false;
        }

        private void InitializeTargetPosition()
        {
            // Each target's localPosition is copied as it is, in that target's own parent space.
            if (this.targetPositionFrom != null)
            {
                this.tweenPosAnim.from = this.targetPositionFrom.localPosition;
            }

            if (this.targetPositionTo != null)
            {
                this.tweenPosAnim.to = this.targetPositionTo.localPosition;
            }

            // Captured after the targets are applied, so posInit holds the final from value.
            this.posInit = this.tweenPosAnim.from;
        }

        public override void SkipAnimation()
        {
            if(this.tweenPosAnim != null)
            {
                bool isAnimSetFoward = this.GetCurrentAnimDirection();

                if(this.tweenPosAnim.style == UITweener.Style.Once)
                {
                    // A true flag lands on to, false on posInit. The tween is then stopped so it
                    // cannot overwrite the position.
                    this.tweenPosAnim.transform.localPosition = (isAnimSetFoward == true) ? this.tweenPosAnim.to : this.posInit;
                    this.tweenPosAnim.enabled = false;
                }
            }
        }

        public override void ResetAnimations()
        {
            if(this.canPlay == true)
            {
                base.ResetAnimations();

                bool isAnimSetFoward = this.GetCurrentAnimDirection();

                if (this.tweenPosAnim != null)
                {
                    // The reverse pairing of SkipAnimation: a true flag puts the object at
                    // posInit, false at to.
                    this.tweenPosAnim.transform.localPosition = (isAnimSetFoward == true) ? this.posInit : this.tweenPosAnim.to;
                }
            }
        }

        private void OnDestroy ()
        {
            this.targetPositionFrom = null;
            this.targetPositionTo   = null;
            this.tweenPosAnim       = null;
        }
    }
}
