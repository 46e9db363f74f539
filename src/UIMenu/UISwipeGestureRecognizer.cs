/*
 * Recognizes a single-finger swipe in one configured direction. Each frame the first touch's
 * movement delta is scaled and added into inputX and inputY. A direction predicate chosen in
 * ConfigureSwipe checks that the latest step moved the right way; while it holds, OnSwipeUpdate
 * reports progress, and OnSwipeSuccess fires once the summed length reaches swipeMaxLength. A
 * touch beginning or ending resets the sums, and swipeEnded blocks further checks until then.
 */
using UnityEngine;
using System;

namespace UIMenu
{
	public class UISwipeGestureRecognizer : MonoBehaviour
	{	
		#region definitions_enums
		
		public enum DIRECTION
		{
			NONE, 
			LEFT, 
			RIGHT, 
			UP, 
			DOWN, 
			UPPER_LEFT_DIAGONAL, 
			UPPER_RIGHT_DIAGONAL, 
			DOWN_LEFT_DIAGONAL, 
			DONW_RIGHT_DIAGONAL
		}
		
		public class UISwipeGestureInfo
		{
			private float percSwipeSuccess;
			private DIRECTION currDir;
			
			public float PercSwipeSuccess {
				get {
					return percSwipeSuccess;
				}
				set {
					percSwipeSuccess = value;
				}
			}
			
			public DIRECTION Direction {
				get {
					return currDir;
				}
				set {
					currDir = value;
				}
			}
		}
		
		#endregion
		
		#region constatns_definitions
		
		private delegate bool SwipeDirectionCondition ();
		
		#endregion

		#region events
		
		public event Action<UISwipeGestureInfo> OnSwipeUpdate;
		
		public event Action<UISwipeGestureInfo> OnSwipeSuccess;
	
		#endregion
	
		#region exposed
		
		[SerializeField]
		private DIRECTION swipeDirection;
		
		[SerializeField]
		private float swipeMaxLength = 10;
		
		[SerializeField]
		private float swipeMaxError = 8;
		
		[SerializeField]
		private float swipePrecision = 0.1f;
		
		#endregion
		
		#region internal
		
		/// <summary>
		/// Scales raw pixel deltas into swipe units: a 40-pixel move adds 2, so five such frames
		/// reach the default swipeMaxLength of 10.
		/// </summary>
		private float swipeSpeed = 0.05f;
		
		private SwipeDirectionCondition swipeDirectionCondition;
		
		private UISwipeGestureInfo swipeGestureInfo;
		
		//Swipe variables
		private float inputX;
		private float inputY;
		
		//Swipe length
		private float currInputLength;
		private float lastInputLength;
		
		//Swipe cache
		private float lastInputX;
		private float lastInputY;
		private float currSwipeError;
		
		private Vector2 touchDeltaPosition;
		
		private bool swipeEnded;
		
		#endregion

		#region unity_callbacks
		
		void Awake ()
		{
			ConfigureSwipe ();
			swipeGestureInfo = new UISwipeGestureInfo ();
			swipeGestureInfo.Direction = swipeDirection;
		}
		
		
		/// <summary>
		/// Must run after Awake, which creates the swipeGestureInfo written here.
		/// </summary>
		public void SetSwipeDirection (DIRECTION direction)
		{
			swipeDirection = direction;
			ConfigureSwipe ();
			swipeGestureInfo.Direction = swipeDirection;
		}
		
		void Update ()
		{
			// Only touch 0 is read, and the three handlers test mutually exclusive phases, so at
			// most one of them acts per frame.
			if (Input.touchCount>0) {
				OnTouchBegan ();
				
				OnTouchMoved ();
				
				OnTouchEnded ();
			}
		}
		#endregion
		
		#region MonoBehaviour Methods (Touch Input Callbacks)
		private void OnTouchBegan ()
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began) {
				Reset ();
			}
		}
		
		private void OnTouchMoved ()
		{
			if (Input.GetTouch(0).phase == TouchPhase.Moved && !swipeEnded) {
				
				touchDeltaPosition = Input.GetTouch (0).deltaPosition;
				
				lastInputX = inputX;
				lastInputY = inputY;
				
				inputX += touchDeltaPosition.x * swipeSpeed;
				inputY += touchDeltaPosition.y * swipeSpeed;
				
				lastInputLength = currInputLength;
				// Length is the sum of the absolute offsets, so a diagonal of 5 on each axis
				// counts as 10, the same as a straight move of 10.
				currInputLength = Mathf.Abs (inputX) + Mathf.Abs (inputY);
				// Difference between the two axis magnitudes, used by the diagonal predicates:
				// offsets of 5 and 3 give an error of 2.
				currSwipeError = Mathf.Abs (Mathf.Abs (inputX) - Mathf.Abs (inputY));
								
				if (CheckSwipe ()) {
					SwipeSuccess ();	
				}
				
			}
		}
		
		private void OnTouchEnded ()
		{
			if (Input.GetTouch(0).phase == TouchPhase.Ended) {
				Reset ();
			}
		}
		#endregion

		#region private_methods
		
		private bool CheckSwipe ()
		{
		
			// A step in the wrong direction skips this frame but keeps the accumulated sums.
			if (swipeDirectionCondition ()) {
				
				// Progress is reported only when the length grew this frame; with length 4 and the
				// default maximum of 10, PercSwipeSuccess is 0.4.
				if (OnSwipeUpdate != null && lastInputLength < currInputLength) {
					swipeGestureInfo.PercSwipeSuccess = currInputLength / swipeMaxLength;
					OnSwipeUpdate (swipeGestureInfo);
				}
				
				if (currInputLength >= swipeMaxLength) {
					return true;	
				}
				
			}
			
			return false;
			
		}
		
		private bool SwipeLeftCondition ()
		{
			// Straight directions require movement along one axis and let the other axis drift by
			// less than swipePrecision per step.
			return lastInputX > inputX && lastInputY < inputY + swipePrecision && lastInputY > inputY - swipePrecision;
		}
		
		private bool SwipeRightCondition ()
		{
			return lastInputX < inputX && lastInputY < inputY + swipePrecision && lastInputY > inputY - swipePrecision;
		}
		
		private bool SwipeUpCondition ()
		{
			return lastInputY < inputY && lastInputX < inputX + swipePrecision && lastInputX > inputX - swipePrecision;
		}
		
		private bool SwipeDownCondition ()
		{
			return lastInputY > inputY && lastInputX < inputX + swipePrecision && lastInputX > inputX - swipePrecision;
		}
		
		private bool SwipeUpperLeftCondition ()
		{
			// Diagonals check the sign of both steps and keep the total x and y magnitudes within
			// swipeMaxError of each other.
			return lastInputX > inputX && lastInputY < inputY && currSwipeError < swipeMaxError;
		}
		
		private bool SwipeUpperRightCondition ()
		{
			return lastInputX < inputX && lastInputY < inputY && currSwipeError < swipeMaxError;
		}
		
		private bool SwipeDownLeftCondition ()
		{
			return lastInputX > inputX && lastInputY > inputY && currSwipeError < swipeMaxError;
		}
		
		private bool SwipeDownRightCondition ()
		{
			return lastInputX < inputX && lastInputY > inputY && currSwipeError < swipeMaxError;
			
		}
		
		private void SwipeSuccess ()
		{
			if (OnSwipeSuccess != null) {
				OnSwipeSuccess (swipeGestureInfo);
			}
			// Stops OnTouchMoved from checking again until a new touch begins or the current one
			// ends.
			swipeEnded = true;
		}
		
		private void Reset ()
		{
			inputX = 0;
			inputY = 0;
			lastInputX = 0;
			lastInputY = 0;
			currSwipeError = 0;
			swipeEnded = false;
			lastInputLength = 0;
			currInputLength = 0;
		}
		
		private void ConfigureSwipe ()
		{
			switch (swipeDirection) {
			case DIRECTION.LEFT:
				swipeDirectionCondition = new SwipeDirectionCondition (SwipeLeftCondition);
				break;
			case DIRECTION.RIGHT:
				swipeDirectionCondition = new SwipeDirectionCondition (SwipeRightCondition);
				break;
			case DIRECTION.UP:
				swipeDirectionCondition = new SwipeDirectionCondition (SwipeUpCondition);
				break;
			case DIRECTION.DOWN:
				swipeDirectionCondition = new SwipeDirectionCondition (SwipeDownCondition);
				break;
			case DIRECTION.DOWN_LEFT_DIAGONAL:
				swipeDirectionCondition = new SwipeDirectionCondition (SwipeDownLeftCondition);
				break;
			case DIRECTION.DONW_RIGHT_DIAGONAL:
				swipeDirectionCondition = new SwipeDirectionCondition (SwipeDownRightCondition);
				break;
			case DIRECTION.UPPER_LEFT_DIAGONAL:
				swipeDirectionCondition = new SwipeDirectionCondition (SwipeUpperLeftCondition);
				break;
			case DIRECTION.UPPER_RIGHT_DIAGONAL:
				swipeDirectionCondition = new SwipeDirectionCondition (SwipeUpperRightCondition);
				break;
			// NONE and any unlisted value fall back to the left-swipe test.
			default:
				swipeDirectionCondition = new SwipeDirectionCondition (SwipeLeftCondition);
				break;
			}
			
		}
		#endregion
	
		#region destructor
		
		void OnDestroy() {
			swipeGestureInfo = null;
		}
		
		#endregion
	}

}
