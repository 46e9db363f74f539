/*
 * Runs a repeating timed cycle for UI animations. After delayAnim seconds, and again intervalAnim
 * seconds after each round finishes, it calls InternalUpdateAnimation so a subclass starts its
 * tweens, and it pauses its timer. The subclass reports each finished part through
 * NotifyAnimationFinished, and once counter reports arrive the timer resumes from zero. Subclasses
 * must call SetCounterAnimation before Start copies counter.
 */
using UnityEngine;

namespace UIAnimations{
	public class UITimedAnimation : UITimedAnimationInterface 
	{
		public bool autoPlay = true;
		public float delayAnim = 0;
		public float intervalAnim = 1;

		protected int counter;
		protected int currentCounter;
		protected bool timerOn = true;

		private float timerValue = 0;
		private bool delayFinished;
		
		protected virtual void InternalUpdateAnimation(){}

        protected virtual void InternalStartAnimation() {}

		protected virtual void InternalStopAnimation() {}

		void Awake()
		{
			 if (!autoPlay)
	         {
	             this.enabled = false;
	         } 
		}

		public void Start () 
		{
			currentCounter = counter;

			// With no delay the first round waits intervalAnim instead of starting at once: delay
			// 0 with interval 1 starts at about 1 s, while delay 2 starts at about 2 s.
			if (delayAnim == 0)
			{
				delayFinished = true;
			}
		}

		public void Update()
		{
			if (timerOn)
			{
                UpdateDelayCount();
				UpdateIntervalCount();
				timerValue += Time.deltaTime;
			}
		}

		protected void NotifyAnimationFinished()
		{
			if (--currentCounter == 0)
			{
				timerOn = true;
			}
		}
		
		private void NotifyStartAnimations()
		{
            InternalUpdateAnimation();
            timerValue = 0;
            currentCounter = counter;
            timerOn = false;
		}
		
		private void NotifyDelayFinished()
		{
			timerValue = 0;
            currentCounter = counter; 
			timerOn = false;
			InternalUpdateAnimation();
		}
		
		private void UpdateDelayCount()
		{
			if (delayFinished == false && timerValue >= delayAnim)
			{
				NotifyDelayFinished();
				delayFinished = true;
			}
		}
				
		public override void StopAnimations ()
		{
			this.enabled = false;
			InternalStopAnimation();
		}
			
		public override void StartAnimations ()
		{
			InternalStartAnimation();
			this.enabled = true;
		}
		
		private void UpdateIntervalCount()
		{
			if (delayFinished == true && timerValue >= intervalAnim)
			{
				NotifyStartAnimations();
			}
		}

		protected void SetCounterAnimation(int nCounter)
		{
			counter = nCounter;
		}

		void OnDestroy(){

		}
	}
}
