/*
 * Each timed round runs an alpha tween and a uniform scale tween side by side on this object. Each
 * goes from its x value to its y value and back, and the round is reported to the base timer only
 * when both have finished, since two finish reports are expected per round.
 */
using UnityEngine;

namespace UIAnimations{
	public class UITimedScaleMoveFade : UITimedAnimation 
	{
		//---------------------------------------
		// Scale Properties
		//---------------------------------------
		public Vector2 scaleFromTo;
		private int currentScaleAnimCount;
		private int scaleAnimationDirection;
		private readonly int NUM_ANIMATIONS_NOTIFICATIONS = 2;
		public float scaleDuration = 1f;
		private readonly int SCALE_ANIM_COUNT = 2;

		//---------------------------------------
		// Alpha Properties
		//---------------------------------------
		public Vector2 alphaFromTo;
		private int currentAlphaAnimCount;
		private int alphaAnimationDirection;
		public float alphaDuration = 1f;
		private readonly int ALPHA_ANIM_COUNT = 2;
				
		// Use this for initialization
		void Start () 
		{
			SetCounterAnimation(NUM_ANIMATIONS_NOTIFICATIONS);
			ResetAnimCount();
			base.Start();
		}

		
		// Update is called once per frame
		void Update () 
		{
			base.Update();
		}

		//---------------------------------------
		// Public Methos
		//---------------------------------------
		protected override void InternalUpdateAnimation ()
		{
			ResetAnimationsDirection();
			ResetAnimCount();
			StartAnimationAlpha();
			// Both start in the same frame, so with different durations the next interval waits
			// for the slower one; alphaFromTo (0,1), for example, plays 0 to 1 and then 1 to 0.
			StartAnimationScale();
		}
		
		//---------------------------------------
		// Private Methods
		//---------------------------------------
		private void StartAnimationAlpha ()
		{
			TweenAlpha alpha = UITweener.Begin<TweenAlpha>(gameObject, alphaDuration);
			alpha.from = alphaFromTo[alphaAnimationDirection];
			alpha.to = alphaFromTo[1 - alphaAnimationDirection];
			EventDelegate.Set(alpha.onFinished, AnimationAlphaFinished);
		}

		private void StartAnimationScale ()
		{
			TweenScale scale = UITweener.Begin<TweenScale>(gameObject, scaleDuration);
			// The Vector2 supplies one factor for all three axes, so scaleFromTo (1, 1.2) scales
			// from 1 to 1.2 and back.
			scale.from = Vector3.one * scaleFromTo[scaleAnimationDirection];
			scale.to = Vector3.one * scaleFromTo[1 - scaleAnimationDirection];
			EventDelegate.Set(scale.onFinished, AnimationScaleFinished);
		}
		
		private void AnimationAlphaFinished()
		{	
			if (--currentAlphaAnimCount == 0)
			{
				this.NotifyAnimationFinished();
				return;
			}
			
			alphaAnimationDirection = 1 - alphaAnimationDirection;				
			StartAnimationAlpha();
		}

		/// <summary>
		/// The count starts at 2, so the first finish reverses direction and the second reports the
		/// scale part as done.
		/// </summary>
		private void AnimationScaleFinished()
		{	
			if (--currentScaleAnimCount == 0)
			{
				this.NotifyAnimationFinished();
				return;
			}
			
			scaleAnimationDirection = 1 - scaleAnimationDirection;				
			StartAnimationScale();
		}

		private void ResetAnimationsDirection()
		{
			alphaAnimationDirection = 0;
			scaleAnimationDirection = 0;
		}

		private void ResetAnimCount(){
			currentAlphaAnimCount = ALPHA_ANIM_COUNT;
			currentScaleAnimCount = SCALE_ANIM_COUNT;
		}
	}
}
