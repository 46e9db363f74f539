/*
 * On wake, enables the serialized alpha and position tweens and points the position tween at
 * targetPosition's local position when one is set. It then runs the base class setup and autoplay
 * and turns itself off. SkipAnimation jumps one-shot tweens to their end state.
 */
using UnityEngine;

namespace UIAnimations{
    public class UIFadeBounce : UIAnimation 
    {
        [SerializeField]
        private Transform targetPosition;

        [SerializeField]
        private TweenAlpha tweenAlphaAnim;

        [SerializeField]
        private TweenPosition tweenPositionAnimation;

        void Awake()
        {
            if (tweenAlphaAnim != null)
            {
                tweenAlphaAnim.enabled = true;
            }

            if (tweenPositionAnimation != null)
            {
                tweenPositionAnimation.enabled = true;
            }

            if(targetPosition != null){

               tweenPositionAnimation.to = targetPosition.localPosition;
            }

            InitializeTweenAnimations();

            AutoPlay();

            this.enabled = false;
        }

        public override void SkipAnimation()
        {
            // Only Once-style tweens are forced to their end. Every active UIWidget on this object
            // and its children takes the tween's final alpha and the alpha tween is switched off,
            // and the object is placed at the position tween's end.
            if (tweenAlphaAnim != null && tweenAlphaAnim.style == UITweener.Style.Once)
            {
                UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
                for (int i = 0; i < widgets.Length; i++)
                {
                    widgets[i].alpha = this.tweenAlphaAnim.to;
                }

                tweenAlphaAnim.enabled = false;
            }

            if (tweenPositionAnimation != null && tweenPositionAnimation.style == UITweener.Style.Once)
            {
                this.transform.localPosition = this.tweenPositionAnimation.to;
            }
        }

        void OnDestroy()
        {
            targetPosition = null;
            tweenAlphaAnim = null;
            tweenPositionAnimation = null;
        }
    }
}
