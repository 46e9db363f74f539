/*
 * Blinks a UIWidget between an initial and a final color. After Play, Update waits emitterDuration
 * seconds per step, and each step toggles the color until the emitter count runs out; it then
 * reports completion through OnFinished.
 */
using UnityEngine;

namespace UIAnimations
{
	public class UIColorAnimation : UIAnimationFrame
	{

		#region exposed
		
		[SerializeField]
		private UIWidget image;
		
		public Color finalColor;
		
		public bool lockColors;
		
		//Emitter count and duration
		public int emitterCount = 2;
		public float emitterDuration = 1f;
		
		#endregion
		
		#region internal
		
		private float currentTime = 0;
		private bool isAnimating;
		
		private int currentColor;
		private Color initialColor;
		private int currentEmitterCount = 2;
		
		#endregion
		
		#region unity_callbacks
		
		void Awake ()
		{
			Initialize ();
			// Only locked animations take their initial color from the widget; unlocked ones get
			// it through SetInitialColor.
			if (lockColors) {
				initialColor = image.color;
			}	
			currentEmitterCount = emitterCount;
		}
		
		void Update()
		{
			if (isAnimating) {
				
				if (currentTime >= emitterDuration) {
					UpdateAnimation();
				}
				
				currentTime += Time.deltaTime;
			}
		}
		#endregion
		
		#region public_methods
		
		public override void Play ()
		{
			ResetAnimations ();
			enabled = true;
			isAnimating = true;
		}
		#endregion
			
		#region private_methods
		
		private void AnimationFinished ()
		{
			OnFinished ();
		}
		
		private void UpdateAnimation ()
		{
			isAnimating = false;
			currentTime = 0;
			// With emitterCount 2 the steps go to final, then back to initial, and the third
			// decrement reaches -1 and finishes, so the widget ends on its initial color.
			if (--currentEmitterCount >= 0) {
				ChangeColor ();
			} else {
				AnimationFinished ();
			}
		}
		
		private void ChangeColor ()
		{
			// isAnimating is re-armed only while the widget is enabled; otherwise Update stops
			// stepping at this point.
			if (image.enabled) {
				currentColor = 1 - currentColor;
				image.color = currentColor == 0 ? initialColor : finalColor;
				isAnimating = true;
			}
		}
		
		public void SetInitialColor (Color color)
		{
			if (!lockColors) {
				initialColor = color;
			}
		}
		 
		public void SetFinalColor (Color color)
		{
			if (!lockColors) {
				finalColor = color;
			}
		}
		
		public override void ResetAnimations ()
		{
			currentTime = 0;
			isAnimating = false;
			currentEmitterCount = emitterCount;	
			
			currentColor = 0;
		}
		
		#endregion
		
		#region getters_setters
		
		public bool IsAnimating {
			get {
				return isAnimating;
			}
		}
		
		#endregion			
		
		#region destructor
		
		void OnDestroy() {	
			image = null;
		}
		
		#endregion	
		
	}
}
