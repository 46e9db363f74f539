/*
 * Runs three NGUI tweens on this object at the same time: a rotation, an alpha fade and a scale.
 * Each chain repeats for its own count, and each reports once to UITimedAnimation when its count
 * runs out. The timed base is told to expect three notifications per run. Each run resets the
 * directions and counts, shows the widget and starts all three chains. Alpha and scale go back and
 * forth between the two components of their Vector2, while rotation always restarts from zero.
 */
using UIAnimations;
using UnityEngine;

namespace UIAnimations
{
    public class UIRotationScaleAnimation : UITimedAnimation
    {
        readonly int NUM_ANIMATIONS_NOTIFICATIONS = 3;
        public Vector3 rotationAxis;
        public float rotDuration = 1;
        public int ROT_ANIM_COUNT = 2;
        int currentRotAnimCount;

        public Vector2 scaleFromTo;
        public float scaleDuration = 1;
        public int SCALE_ANIM_COUNT = 2;
        int currentScaleAnimCount;
        int scaleAnimationDirection;


        public Vector2 alphaFromTo;
        public float alphaDuration = 1;
        public int ALPHA_ANIM_COUNT = 2;
        int currentAlphaAnimCount;
        int alphaAnimationDirection;

		UIWidget image;

        void Start()
        {
            // Three chains each notify once, so three notifications make up one completed run.
            SetCounterAnimation(NUM_ANIMATIONS_NOTIFICATIONS);
            ResetAnimCount();            
			image = GetComponent<UISprite>();
			if (image == null)
			{
				image = GetComponent<UITexture>();
			}
			// The widget stays hidden until the first run shows it.
			image.enabled = false;
            base.Start();
        }

        void Update()
        {
            base.Update();
        }

        protected override void InternalUpdateAnimation()
        {
            ResetAnimationsDirection();
            ResetAnimCount();
			image.enabled = true;
            StartAnimationRotation();
            StartAnimationAlpha();
            StartAnimationScale();
        }

        void StartAnimationRotation()
        {
            var tweenRot = UITweener.Begin<TweenRotation>(gameObject, rotDuration);
            tweenRot.from = Vector3.zero;
            tweenRot.to = rotationAxis;
            EventDelegate.Set(tweenRot.onFinished, AnimationRotationFinished);
        }

        void StartAnimationAlpha()
        {
            var tweenAlpha = UITweener.Begin<TweenAlpha>(gameObject, alphaDuration);
            // A Vector2 index of 0 is x and 1 is y, so direction 0 fades from x to y and direction
            // 1 fades from y to x.
            tweenAlpha.from = alphaFromTo[alphaAnimationDirection];
            tweenAlpha.to = alphaFromTo[1 - alphaAnimationDirection];
            EventDelegate.Set(tweenAlpha.onFinished, AnimationAlphaFinished);
        }

        void StartAnimationScale()
        {
            var tweenScale = UITweener.Begin<TweenScale>(gameObject, scaleDuration);
            // The scale is uniform: both ends are Vector3.one times one component of scaleFromTo.
            tweenScale.from = Vector3.one * scaleFromTo[scaleAnimationDirection];
            tweenScale.to = Vector3.one * scaleFromTo[1 - scaleAnimationDirection];
            EventDelegate.Set(tweenScale.onFinished, AnimationScaleFinished);
        }

        void AnimationRotationFinished()
        {
            // The count is lowered before the test. A count of 1 notifies after the first tween,
            // and a count of 2 repeats the same zero-to-axis turn once more. A count of 0 or less
            // never reaches the test value and keeps restarting.
            if (--currentRotAnimCount == 0)
            {
                NotifyAnimationFinished();
                return;
            }
            StartAnimationRotation();
        }

        void AnimationAlphaFinished()
        {
            if (--currentAlphaAnimCount == 0)
            {
                NotifyAnimationFinished();
                return;
            }
            // The direction flips between repeats, so with a count of 2 the alpha goes x to y and
            // then y to x, and then notifies.
            alphaAnimationDirection = 1 - alphaAnimationDirection;
            StartAnimationAlpha();
        }

        void AnimationScaleFinished()
        {
            if (--currentScaleAnimCount == 0)
            {
                NotifyAnimationFinished();
                return;
            }
            scaleAnimationDirection = 1 - scaleAnimationDirection;
            StartAnimationScale();
        }

        void ResetAnimationsDirection()
        {
            alphaAnimationDirection = 0;
            // Rotation has no direction to reset because it always runs from zero to rotationAxis.
            scaleAnimationDirection = 0;
        }
        void ResetAnimCount()
        {
            currentRotAnimCount = ROT_ANIM_COUNT;
            currentAlphaAnimCount = ALPHA_ANIM_COUNT;
            currentScaleAnimCount = SCALE_ANIM_COUNT;
        }
        void OnDestroy()
        {
			image = null;
        }
    }
}
