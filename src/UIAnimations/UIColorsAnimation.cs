/*
 * Drives a group of UIColorAnimation frames, optionally pushing its own initial and final colors
 * into each of them in Awake, and raises OnAnimationStart before handing playback to the base
 * class.
 */
using System;
using UnityEngine;

namespace UIAnimations
{
	public class UIColorsAnimation : UIAnimation
	{
		#region events
		
		public event Action OnAnimationStart;
		
		
		#endregion
		
		#region exposed
		
		public Color initialColor;
		
		public Color finalColor;
		
		public bool overrideColors;
		
		#endregion
		
		#region unity_callbacks
		#region Awake
		void Awake ()
		{
			InitializeFrameAnimations ();
				
			if(overrideColors){
				ConfigureColorAnimations ();
			}
			
			AutoPlay ();
			enabled = false;
		}
		#endregion
		#endregion
		
		#region unity_callbacks
		
		private void ConfigureColorAnimations ()
		{
		
			// Children that have lockColors set ignore both calls and keep their own colors.
			foreach (UIColorAnimation animation in frameOnceAnimations) {
				animation.SetFinalColor (finalColor);
				animation.SetInitialColor (initialColor);
			}
			
		}
		
		void OnDestroy() {
			
		}
		
		#endregion
		
		#region public_methods
		
		public override void PlayAnimation ()
		{
			if (currentState == ANIMATION_STATES.PLAY) {
				if (OnAnimationStart != null) {
					OnAnimationStart ();
				}
			}
			
			base.PlayAnimation ();
		}
		
		#endregion
		
	}
}
