/*
 * Entry screen of the ball minigame: shows the remaining time and a focus button. Activation
 * resets the button flags and enables or disables the button from the manager's FocusEnabled flag,
 * scheduled trainings and whether the player has focus. Pressing it turns on focus in the
 * MinigameManager, consumes the player's focus and replaces the timer with a focus message, which
 * halts timer updates until the next activation; LockButton hides the button and blocks presses.
 */
using UnityEngine;


using FootballManagement;
using Utils;
using GameLogic;

namespace UIMenu
{
	public class MinigameBallEntranceContent : IMenuContent
	{
		private MinigameManager minigameManager;

		public Camera camera2d;

		public UILabel timerLabel;

		/// <summary>
		/// Time at which the timer label may next refresh; reset to now on activation.
		/// </summary>
		private float nextUpdateTime = 0;

		public BoxCollider buttonCollider;

		public UISprite buttonSprite;

		bool focusTime = false;

		bool focusLocked = false;

		public TweenScale focusTween;

		/// <summary>
		/// Last shown seconds and tenths, used to skip writing the same text again.
		/// </summary>
		int oldSec = 0;
		int oldDec = 0;

		/// <summary>
		/// Seconds between timer label refreshes.
		/// </summary>
		public float period = 0.005f;

		
		public override void Dealloc ()
		{
			base.Dealloc ();
		}
		
		protected override void InternalStart ()
		{
			this.minigameManager = GameplayComponents.Instance.GetObjectComponent<MinigameManager> (StaticConf.GameComponentsID.MinigameManager);
			// Enabling the component lets Unity call Update.
			this.enabled = true;
		}
		
		protected override void InternalActivate ()
		{
			this.gameObject.SetActive (true);
			
			nextUpdateTime = Time.time;

			ButtonInit();

			if(GameplayComponents.Instance.GetObjectComponent<MinigameManager> (StaticConf.GameComponentsID.MinigameManager).FocusEnabled)
			{
				EnableButton();
			}
			else
			{
				DisableButton();
			}
		}
		
		protected override void InternalInitialDeactivate ()
		{
		}
		
		protected override void InternalDeactivate ()
		{
			this.gameObject.SetActive (false);
			focusTween.ResetToBeginning();
			focusTween.enabled = false;
			focusTween.transform.localScale = Vector3.one;
		}
		
		protected override void RegisterMenuContentId ()
		{
			if (contentIdName == string.Empty)
			{
				contentIdName = "MinigameBallEntranceContent";
			}
			
			contentId = contentIdName.GetHashCode ();
		}
		
		/// <summary>
		/// Throttled refresh that does nothing while focus is running; e.g. a timeout of 3.47 shows
		/// "3:4". nextUpdateTime grows by one period per pass, so with frames longer than period it
		/// trails Time.time and the check passes every frame.
		/// </summary>
		void Update ()
		{
			if (Time.time >= nextUpdateTime && !focusTime)
			{
				float timeOut = minigameManager.GetTimeOut;
				int sec = (int)timeOut;
				int dec = (int)((timeOut - sec) * 10);
				if(oldSec != sec || oldDec != dec)
				{
					timerLabel.text = sec + ":" + dec;
					oldSec = sec;
					oldDec = dec;
				}
				nextUpdateTime += period;
			}
		}
		
		public void OnFocusButtonPressed()
		{
			// Ignores presses while locked or while focus is already running.
			if(focusLocked || focusTime) return;
			GameplayComponents.Instance.GetObjectComponent<MinigameManager>(StaticConf.GameComponentsID.MinigameManager).ActivateFocus();
			ButtonPressed();
		}

		private void EnableButton()
		{
			// Scheduled enhanced or challenge training disables focus whatever the player's state.
			if (ScheduledEnhancedTraining.Instance.IsScheduled || ScheduledChallengeTraining.Instance.IsScheduled)
			{
				DisableButton();
				return;
			}

			if(!ManagementDataManager.GetInstance().MainPlayer.HasFocus)
			{
				DisableButton();
				return;
			}
			// Copies whether the player's focus is single-use into the manager's flag.
			GameplayComponents.Instance.GetObjectComponent<MinigameManager>( StaticConf.GameComponentsID.MinigameManager).hasUsedOneShootFocus = ManagementDataManager.GetInstance().MainPlayer.HasSingleUseFocus;
			
			buttonCollider.enabled = true;

			buttonSprite.alpha = 1;

			// Tween stopped and scale reset so the pulse starts from rest.
			focusTween.ResetToBeginning();
			focusTween.enabled = false;
			focusTween.transform.localScale = Vector3.one;
		}

		private void ButtonPressed()
		{
			if(!focusLocked)
			{
				buttonSprite.alpha = 0.5f;
				
				focusTime = true;
				
				timerLabel.text = "FOCUS TIME";
				
				focusTween.enabled = true;
				
				ManagementDataManager.GetInstance().MainPlayer.UseFocus();
			}
		}

		private void ButtonInit()
		{
			focusTime = false;
			
			focusLocked = false;
			
			this.timerLabel.text = string.Empty;
		}

		/// <summary>
		/// Stays locked until the next activation, where ButtonInit clears the flags; clearing
		/// focusTime lets timer updates resume.
		/// </summary>
		public void LockButton()
		{
			this.buttonSprite.alpha = 0;
			
			focusTime = false;
			
			focusLocked = true;
		}

		private void DisableButton()
		{
			buttonCollider.enabled = false;

			buttonSprite.alpha = 0;
		}
	}

}
