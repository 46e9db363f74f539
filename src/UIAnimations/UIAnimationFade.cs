/*
 * Fades an NGUI panel or widget with a TweenAlpha, and can also set or restore its alpha without
 * running the tween. Awake stores the tween's from and to values, and ResetAlpha writes them back
 * later. SkipAnimation writes the end value picked by the current direction flag. The finish
 * notification can play a particle effect and then restore the start alpha.
 */
using System;
using UIAnimations;
using UnityEngine;
using Random = UnityEngine.Random;

namespace UIAnimations
{
    public class UIAnimationFade : UIAnimation
    {
        /// <summary>
        /// When set, the finish notification calls ResetAlpha, so the element goes back to its
        /// start alpha after each run.
        /// </summary>
        public bool ResetAlphaOnFinished;

        [SerializeField]
        private TweenAlpha tweenAlphaAnim;

        /// <summary>
        /// Copies of the tween's from and to, taken in Awake after InitializeTweenAnimations.
        /// ResetAlpha uses them for panels.
        /// </summary>
        private float  alphaInit;
        private float  alphaEnd;

        [SerializeField]
        private ParticleSystem particle;

        void Awake()
        {
            this.InitializeTweenAnimations();
            this.StoreAlphaVal();
            this.AutoPlay();
            this.enabled = false;
        }

        private void StoreAlphaVal()
        {
            this.alphaInit = this.tweenAlphaAnim.from;
            this.alphaEnd  = this.tweenAlphaAnim.to;
        }

        public override void SkipAnimation()
        {
            if (this.tweenAlphaAnim != null)
            {
                // Only a Once-style tween is skipped. Tweens with any other style are left as they
                // are.
                if (this.tweenAlphaAnim.style == UITweener.Style.Once)
                {
                    // The panel is looked up on this object, but the widget fallback is looked up
                    // on the tween's object.
                    UIPanel panel = GetComponent<UIPanel>();

                    bool isAnimSetFoward = this.GetCurrentAnimDirection();
                    
                    if(panel != null)
                    {
                        // When the direction flag is true the panel gets the tween's to value,
                        // otherwise its from value.
                        panel.alpha = (isAnimSetFoward == true) ? this.tweenAlphaAnim.to : this.tweenAlphaAnim.from;
                    }                   
                    else
                    {
                        UIWidget widget = this.tweenAlphaAnim.gameObject.GetComponent<UIWidget>();

                        if(widget != null)
                        {
                            widget.alpha = (isAnimSetFoward == true) ? this.tweenAlphaAnim.to : this.tweenAlphaAnim.from;
                        }
                    }

                    // The tween is switched off so it does not keep writing alpha over the value
                    // just set.
                    this.tweenAlphaAnim.enabled = false;
                }
            }
        }

        public override void ResetAnimations()
        {
            // When canPlay is false nothing is reset, neither the base state nor the alpha.
            if(this.canPlay == true)
            {
                base.ResetAnimations();

                if (this.tweenAlphaAnim != null)
                {
                    this.ResetAlpha();
                }
            }
        }

        /// <summary>
        /// Does the opposite of SkipAnimation: alphaInit when the direction flag is true, alphaEnd
        /// otherwise. Every UIPanel under the tween's object gets the value, including one on that
        /// object itself. The widget fallback runs only when that object has no panel.
        /// </summary>
        private void ResetAlpha()
        {
            bool isAnimSetFoward = this.GetCurrentAnimDirection();

            UIPanel[] panels = this.tweenAlphaAnim.gameObject.GetComponentsInChildren<UIPanel>();

            foreach (UIPanel panel in panels)
            {            
                panel.alpha = (isAnimSetFoward == true) ? this.alphaInit : this.alphaEnd; 
            }

            UIPanel tempPanel = this.tweenAlphaAnim.gameObject.GetComponent<UIPanel>();

            if (tempPanel != null)
            {
                tempPanel.alpha = (isAnimSetFoward == true) ? this.alphaInit : this.alphaEnd; 
            }
            else
            {
                UIWidget tempWidget = this.tweenAlphaAnim.gameObject.GetComponent<UIWidget>();

                if(tempWidget != null)
                {
                    tempWidget.alpha = (isAnimSetFoward == true) ? this.tweenAlphaAnim.from : this.tweenAlphaAnim.to;
                }
            }
        }

        protected override void InternalNotifyAnimationFinished()
        {
            // The particle effect plays on every finish, whether or not the alpha is reset
            // afterwards.
            if(this.particle != null)
            {
                this.particle.Play();
            }

            if (this.ResetAlphaOnFinished == true)
            {
                this.ResetAlpha();
            }
        }

        private void OnDestroy ()
        {
            this.tweenAlphaAnim = null;
        }
    }
}
