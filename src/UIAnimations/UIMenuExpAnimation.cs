/*
 * Drives the experience bar, a UIExpAnimation taken from frameOnceAnimations[0], together with the
 * particle effect in menuExp, inside the group handling of UIAnimation. Initialize prepares
 * menuExp and the bar, builds the member list and runs AutoPlay. Each setter gives the bar its
 * range and passes the same target to the particle configuration. SetExpValueWithAnimation depends
 * on expAnimation having been set by Initialize or by one of the other setters. The bar's finish
 * reaches the group counter through NotifyAnimationExpFinished, which also stops the particle.
 */
using UIAnimations;
using UnityEngine;

namespace UIAnimations
{
    public class UIMenuExpAnimation : UIAnimation
    {
        [SerializeField]
        MenuExpAnim menuExp;

        UIExpAnimation expAnimation;

        void Awake()
        {
            enabled = false;
        }

        public void Initialize()
        {
            menuExp.Initialize();

            // The first frame entry has to be a UIExpAnimation; for anything else, the as cast
            // gives null.
            expAnimation = frameOnceAnimations[0] as UIExpAnimation;
            expAnimation.InitializeUIExp();

			// InitializeFrameAnimations builds the member list only when autoPlay is off;
			// otherwise AutoPlay builds it on the next line.
			InitializeFrameAnimations ();
            AutoPlay();
        }

        public void SetExpValueAndShow(float ival)
        {
            expAnimation = frameOnceAnimations[0] as UIExpAnimation;
            expAnimation.SetExpValueAndShow(ival);
            ConfigureParticle(ival);
        }

        public void SetExpValueWithAnimation(float fromVal, float toVal)
        {
            expAnimation.SetValuesForAnimation(fromVal, toVal);
            ConfigureParticle(toVal);
            expAnimation.ResetAnimations();
            PlayAnimation();
        }

        public void SetExpValueForAutoAnimation(float fromVal, float ival)
        {
            expAnimation = frameOnceAnimations[0] as UIExpAnimation;
            expAnimation.SetValuesForAnimation(fromVal, ival);
            ConfigureParticle(ival);
        }

        public override void PlayAnimation()
        {
            base.PlayAnimation();
            // The particle test reads the bar's inspector fromValue and toValue, not the range
            // just passed to SetValuesForAnimation, which does not change those fields.
            if (currentState == ANIMATION_STATES.PLAY && expAnimation.fromValue < expAnimation.toValue && expAnimation.toValue > 0)
            {
                PlayParticle();
            }
        }

		public void NotifyAnimationExpFinished()
		{
			menuExp.StopParticle ();
			NotifyAnimationFinished ();
		}

        void PlayParticle()
        {
            menuExp.PlayParticle();
        }

        void ConfigureParticle(float val)
        {
            menuExp.ConfigureAnimation(expAnimation.duration, expAnimation.fromValue, val);
        }

        public override void SkipAnimation()
        {
            base.SkipAnimation();
            menuExp.StopParticle();
            // Pausing after the base skip means later finish notifications are dropped.
            currentState = ANIMATION_STATES.PAUSE;
        }

        void OnDestroy()
        {
            menuExp = null;
            expAnimation = null;
        }
    }
}
