/*
 * Each timed round plays one alpha tween on this object from alphaFromTo.x to alphaFromTo.y over
 * alphaDuration. It then reports its single finish to the base timer so the next interval can
 * start.
 */
using UnityEngine;

namespace UIAnimations{
	public class UITimedFade : UITimedAnimation 
	{
		//---------------------------------------
		// Alpha Properties
		//---------------------------------------
		public Vector2 alphaFromTo;
		private int currentAlphaAnimCount;
		private int alphaAnimationDirection;
		private readonly int NUM_ANIMATIONS_NOTIFICATIONS = 1;
		public float alphaDuration = 1f;
		private readonly int ALPHA_ANIM_COUNT = 1;
				
		void Start () 
		{
			// The counter must be set before base.Start, which copies it into the per-round count;
			// one report ends each round.
			SetCounterAnimation(NUM_ANIMATIONS_NOTIFICATIONS);
			ResetAnimCount();
			base.Start();
		}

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
		}
		
		//---------------------------------------
		// Private Methods
		//---------------------------------------
		private void StartAnimationAlpha ()
		{
			TweenAlpha alpha = UITweener.Begin<TweenAlpha>(gameObject, alphaDuration);
			alpha.from = alphaFromTo[alphaAnimationDirection];
			alpha.to = alphaFromTo[1 - alphaAnimationDirection];
			// EventDelegate.Set replaces any earlier callbacks on the tween, which Begin reuses
			// when it already exists on this object, so each tween has one finish handler.
			EventDelegate.Set(alpha.onFinished, AnimationAlphaFinished);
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

		private void ResetAnimationsDirection()
		{
			alphaAnimationDirection = 0;
		}

		private void ResetAnimCount(){
			currentAlphaAnimCount = ALPHA_ANIM_COUNT;
		}
	}
}
