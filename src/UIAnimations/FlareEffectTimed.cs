/*
 * Runs a single position tween on a timer from UITimedAnimation, moving this sprite or texture
 * from startPosition to endPosition over duration seconds. The widget is shown when a run starts,
 * and the end of the tween is reported through NotifyAnimationFinished. The timed base is told to
 * expect one finish notification per run.
 */
using UIAnimations;
using UnityEngine;

namespace UIAnimations
{
    public class FlareEffectTimed : UITimedAnimation
    {
        [SerializeField]
        UISprite parentSprite;
		UIWidget image;
        readonly int NUM_ANIMATIONS_NOTIFICATIONS = 1;
        public Vector3 startPosition;
        public Vector3 endPosition;
        public float duration = 1;

        /// <summary>
        /// The widget lookup comes before base.Start, so image is set by the time a run enables it.
        /// </summary>
        void Start()
        {
			image = GetComponent<UISprite>();
			if (image == null)
			{
				image = GetComponent<UITexture>();
			}

            base.Start(); 
            // One tween runs per cycle, so a single finish notification completes the cycle.
            SetCounterAnimation(NUM_ANIMATIONS_NOTIFICATIONS);
        }

        void Update()
        {
            base.Update();
        }

        protected override void InternalUpdateAnimation()
        {
			image.enabled = true;
            StartFlareAnimation();
        }

        void StartFlareAnimation()
        {
			
            // UITweener.Begin gets the TweenPosition on this object, adding one if needed, and
            // restarts it with the given duration each time a run starts.
            var tweenPosition = UITweener.Begin<TweenPosition>(gameObject, duration);
            ConfigureFlare(tweenPosition);
            // Set replaces any earlier onFinished handlers, so repeated runs do not pile up
            // callbacks.
            EventDelegate.Set(tweenPosition.onFinished, AnimationFinished);
        }

        void ConfigureFlare(TweenPosition tweenPosition)
        {
            tweenPosition.from = startPosition;
            tweenPosition.to = endPosition;
        }

        /// <summary>
        /// The offset is half the parent's width plus half the image's width, which is the point
        /// just beyond the parent's left edge.
        /// </summary>
        Vector3 LeftToRight()
        {
			return -Vector3.right * (parentSprite.localSize.x * 0.5f + image.localSize.x * 0.5f);
        }

        Vector3 RightToLeft()
        {
			return Vector3.right * (parentSprite.localSize.x * 0.5f + image.localSize.x * 0.5f);
        }

        Vector3 DownToUp()
        {
			return -Vector3.up * (parentSprite.localSize.y * 0.5f + image.localSize.y * 0.5f);
        }

        Vector3 UpToDown()
        {
			return Vector3.up * (parentSprite.localSize.y *0.5f + image.localSize.y * 0.5f);      
        }

        void AnimationFinished()
        {            
            NotifyAnimationFinished();
        }

        void OnDestroy()
        {            
            parentSprite = null;
			image = null;
        }
    }
}
