/*
 * Countdown label driven by Unity's per-frame Update. The caller sets TimeVal and the pulse
 * threshold, then activates; once the remaining time falls to the threshold the label switches to
 * the pulse colour and plays a ping-pong animation. When time runs out the component disables
 * itself, invokes endCallBack once and restores the colour, position and scale captured at
 * activation. SetPosition and SetSize change the label between activation and reset.
 */
using UnityEngine;
using System;

namespace UIMenu
{	
	public class InGameTimerContent : IMenuContent
	{
		[SerializeField]
		private UILabel 	timerLabel;
		
		[SerializeField]
		private Animation	pulseAnimation;
				
		/// <summary>
		/// SINGLEDIGIT shows whole seconds ("F0"), DOUBLEDIGIT one decimal ("F1"); any other value
		/// leaves the text untouched.
		/// </summary>
		public InGameTimerType digitType = InGameTimerType.DOUBLEDIGIT;
		
		private float 	timeVal;
		private float	timeValStartPulseAnimation;
		
		public	Action endCallBack;
		
		private Vector3 originalPosition;
		private Vector3 originalSize;
		
		private Color startColor = Color.white;
		public Color StartColor
		{
			get { return this.startColor; }
			// Also recolours the label right away, so timerLabel must already be assigned.
			set { this.startColor = value; this.timerLabel.color = value; }
		}
		
		private Color pulseColor = Color.red;
		public Color PulseColor
		{
			get { return this.pulseColor; }
			set { this.pulseColor = value; }
		}
		
		protected override void InternalInitialize()
		{
		}
		
		protected override void InternalStart()
		{
			enabled = true;
		}
		
		protected override void InternalActivate()
		{
			enabled = true;
			gameObject.SetActive(true);
			this.timerLabel.color = this.StartColor;			
			// Captures the layout that ResetUI restores, so call SetPosition or SetSize only after
			// activation or the reset returns to stale values.
			this.originalPosition = this.timerLabel.transform.localPosition;
			this.originalSize = this.transform.localScale;
		}
		
		protected override void InternalDeactivate()
		{
			enabled = false;
			gameObject.SetActive(false);
			this.ResetUI();
			this.pulseAnimation.Stop();
		}
		
		protected override void RegisterMenuContentId()
		{
			if(contentIdName == string.Empty)
			{
				contentIdName = "InGameTimerContent";
			}
			
			contentId = contentIdName.GetHashCode();
		}
		
		#region Funciones propias
		
		private void Update()
		{
			if(this.digitType == InGameTimerType.SINGLEDIGIT)
			{
				this.timerLabel.text =  this.timeVal.ToString("F0");
			}
			else if(this.digitType == InGameTimerType.DOUBLEDIGIT)
			{
				this.timerLabel.text =  this.timeVal.ToString("F1");
			}
			
			// Stops Update from running on later frames once time is up; the rest of this frame
			// still runs.
			this.enabled = (timeVal > 0);
			// Clamps negative values to 0, because a negative value is below the minimum.
			timeVal = Mathf.Clamp(timeVal,0,timeVal);
			
			// Example: with timeVal 3 and a threshold of 1, the pulse starts on the first frame on
			// which the remaining time is at or below 1.
			if(!this.pulseAnimation.isPlaying && this.timeVal	<= this.timeValStartPulseAnimation)
			{
				this.pulseAnimation.wrapMode = WrapMode.PingPong;
				this.pulseAnimation.Play();
				this.timerLabel.color = this.pulseColor;
			}
			
			// Decrements after drawing, so the label shows the value from before this frame's
			// tick.
			timeVal -= Time.deltaTime;
			
			// EndTimer runs once because the component is disabled here before it is called.
			if(timeVal <= MATH_CONSTANT.FLOAT_ZERO)
			{
				this.enabled = false;
				EndTimer();
			}		
		}
		
		private void ResetUI()
		{
			this.timerLabel.color = this.StartColor;	
			this.timerLabel.transform.localPosition = this.originalPosition;
			this.transform.localScale = this.originalSize;
		}
		
		#endregion
		
		#region Properties
		
		public float TimeVal
		{
			set
			{
				timeVal = value;
			}
		}
		
		public float TimeValStartPulseAnimation
		{
			set
			{
				timeValStartPulseAnimation = value;
			}
		}
		
		#endregion
		
		public override void Dealloc()
		{		
			base.Dealloc();
		}
	
		public void SetPosition(Vector3 newPosition)
		{
			this.timerLabel.transform.localPosition = newPosition;
		}
	
		public void SetSize(float newSize)
		{
			this.transform.localScale = new Vector3(newSize, newSize, 0);
		}
		
		private void EndTimer()
		{
			if(this.endCallBack != null)
			{
				this.endCallBack();
			}
			
			ResetUI();
		}
	}
}
