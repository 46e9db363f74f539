/*
 * Scales an object with a TweenScale whose from and to act as factors on the object's scale at
 * Awake. The two resulting scales are stored once. SkipAnimation jumps to the end scale.
 * ResetAnimations and the optional finish reset pick the start scale from the direction flag.
 */
using UIAnimations;
using UnityEngine;

namespace UIAnimations
{
    public class UIAnimationScale : UIAnimation
    {
        /// <summary>
        /// When set, the finish notification calls ResetScale, so the object returns to its start
        /// scale after each run.
        /// </summary>
        public bool ResetScaleOnFinished;

        [SerializeField]
        private TweenScale tweenScaleAnim;

        private Vector3 scaleFrom;
        private Vector3 scaleTo;

        void Awake()
        {
            this.InitializeTweenAnimations();
            this.StoreScaleVal();
            this.AutoPlay();
            this.enabled = false;
        }

        private void StoreScaleVal()
        {
            // A component-wise product of the Awake scale and the tween values. A scale of (2, 2,
            // 1) with from (0, 0, 1) and to (1, 1, 1) gives scaleFrom (0, 0, 1) and scaleTo (2, 2,
            // 1).
            this.scaleFrom = new Vector3(this.tweenScaleAnim.gameObject.transform.localScale.x * this.tweenScaleAnim.from.x, this.tweenScaleAnim.gameObject.transform.localScale.y * this.tweenScaleAnim.from.y, this.tweenScaleAnim.gameObject.transform.localScale.z * this.tweenScaleAnim.from.z);
            this.scaleTo   = new Vector3(this.tweenScaleAnim.gameObject.transform.localScale.x * this.tweenScaleAnim.to.x, this.tweenScaleAnim.gameObject.transform.localScale.y * this.tweenScaleAnim.to.y, this.tweenScaleAnim.gameObject.transform.localScale.z * this.tweenScaleAnim.to.z);
        }

        public override void SkipAnimation()
        {
            // Always scaleTo, whatever the direction or tween style.
            this.tweenScaleAnim.transform.localScale = this.scaleTo;
        }

        public override void ResetAnimations()
        {
            if(this.canPlay == true)
            {
                base.ResetAnimations();
                this.ResetScale();
            }
        }

        private void ResetScale()
        {
            // A true flag restores scaleFrom, false restores scaleTo.
            bool isAnimSetFoward = this.GetCurrentAnimDirection();

            if (isAnimSetFoward == true)
            {
                this.tweenScaleAnim.gameObject.transform.localScale = this.scaleFrom;
            }
            else
            {
                this.tweenScaleAnim.gameObject.transform.localScale = this.scaleTo;
            }
        }

        protected override void InternalNotifyAnimationFinished ()
        {
            if(this.ResetScaleOnFinished == true)
            {
                this.ResetScale();
            }
        }

        private void OnDestroy ()
        {
            this.tweenScaleAnim = null;
        }
    }
}
