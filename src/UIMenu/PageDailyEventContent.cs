/*
 * Shows daily challenge progress as a row of up to five ball sprites, the current level's ball
 * being index currentMaxLevel - currentLevel - 1, counted back from the last visible one.
 * Activation reads the level and level count from the player data, resets the sprites, refreshes
 * the info panel, starts BallAnimation and subscribes the time label to the challenge timer;
 * deactivation unsubscribes it. BallAnimation slides a ball toward the current slot when the level
 * changed, then draws highlighters and the balloon and starts ScaleUpHighlighter, while Update
 * pulses the current ball. The start button checks access and payment before the overridable
 * ExecuteStartButton.
 */
using FootballManagement;
using GameLogic;
using LifeEvents;
using System;
using System.Collections;
using System.Collections.Generic;
using UIMenu;
using UnityEngine;
using Utils;

namespace UIMenu
{
    /// <summary>
    /// Represents the daily event menu content.
    /// </summary>
    public class PageDailyEventContent : IMenuContent
    {
        /// <summary>
        /// The UI scorer. 
        /// </summary>
        public UISprite arrowsUI;

        /// <summary>
        /// The balloons list.
        /// </summary>
        public GameObject[] balloonsList = new GameObject[balloonsCount];

        /// <summary>
        /// The ball highlighter list
        /// </summary>
        public GameObject[] ballHighLighterList = new GameObject[maxLevel];

        /// <summary>
        /// The ball list
        /// </summary>
        public GameObject[] ballList = new GameObject[maxLevel];

        /// <summary>
        /// The ball UI in movement.
        /// </summary>
        public GameObject movingBall;

        /// <summary>
        /// The time remaining
        /// </summary>
        public UILabel timeRemain;

        /// <summary>
        /// The UI Daily's Information
        /// </summary>
        public UIDailySelectorEventInfo uiDailySelectorEventInfo;

        /// <summary>
        /// The arrow sprite name.
        /// </summary>
        public string arrowSpriteName = "arrows";

        /// <summary>
        /// The ball animation time.
        /// </summary>
        private float ballAnimationTime;

        /// <summary>
        /// The current level of the player.
        /// </summary>
        private int currentLevel = 1;

        /// <summary>
        /// The current maximum level of the player.
        /// </summary>
        private int currentMaxLevel = 3;

        /// <summary>
        /// The last level update.
        /// </summary>
        private int lastLevelUpdate;

        /// <summary>
        /// The ratio.
        /// </summary>
        private float rate = 1.25f;

        /// <summary>
        /// The middle scale
        /// </summary>
        private float midScale = 1f;

        /// <summary>
        /// The ratio
        /// </summary>
        private float ratio = 1.05f;

        /// <summary>
        /// The ball animation duration.
        /// </summary>
        private float ballAnimationDuration = 1f;

        /// <summary>
        /// The max level
        /// </summary>
        private const int maxLevel = 5;

        /// <summary>
        /// The balloons count.
        /// </summary>
        private const int balloonsCount = 2;
        
        /// <summary>
        /// Unloads the texture.
        /// </summary>
        protected override void InternalUnLoadTexture()
        {
            // Releases the atlas under the same key that InternalLoadTexture loads, so the two
            // names must stay equal.
            AtlasLoader.UnloadContent("PageDailyEventContent");
        }

        /// <summary>
        /// Load atlas.
        /// </summary>
        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("PageDailyEventContent", this.OnTextureLoadRequestCompleted);
        }

        /// <summary>
        /// Frees memory held by this instance
        /// </summary>
        public override void Dealloc()
        {
            base.Dealloc();
        }

        /// <summary>
        /// Initializes the internal.
        /// </summary>
        protected override void InternalInitialize()
        {
        }

        /// <summary>
        /// Activates the internal.
        /// </summary>
        protected override void InternalActivate()
        {
            this.gameObject.SetActive(true);

            // Both values are read from the player data on every activation; BallAnimation
            // compares currentLevel with lastLevelUpdate to decide whether to slide the ball.
            this.currentLevel = ManagementDataManager.GetInstance().MainPlayer.Data.CurrentChallengeLevel;

            this.currentMaxLevel = ManagementDataManager.GetInstance().MainPlayer.Data.CurrentChallengeNumLevels;

            // The balloon and all highlighters start hidden and are only drawn again after
            // BallAnimation finishes its slide.
            this.HideBalloonsUI();

            this.HideHighlighterUI();

            this.DrawBallUI();

            ChallengeTraining.CalculatePrizeAmount();
            this.uiDailySelectorEventInfo.RefreshUI();

            // Runs as a coroutine so the one-second slide and the highlighter scale-up play over
            // later frames while activation returns at once.
            this.StartCoroutine(this.BallAnimation());

            // The same per-second callback is removed in InternalDeactivate; the text set here
            // holds only the formatted time, and UpdateUILabel adds the localized prefix from the
            // next tick on.
            GameTimedComponent gameTiedComponent = GameTimerHUB.Instance.GetGameTimedComponent(GameTimerComponentsInfo.ComponentsID.CHALLENGE);
            gameTiedComponent.RegisterUpdateSecond(this.UpdateUILabel);
            this.timeRemain.text = GameTimerHUB.Instance.GetTimeWithFormat(GameTimerComponentsInfo.TIME_FORMAT.MINUTES, gameTiedComponent.CurrentTime);
        }

        /// <summary>
        /// Deactivates the internal.
        /// </summary>
        protected override void InternalDeactivate()
        {
            // Unsubscribes the same delegate registered on activation, so a hidden page no longer
            // rewrites its label.
            GameTimedComponent gameTiedComponent = GameTimerHUB.Instance.GetGameTimedComponent(GameTimerComponentsInfo.ComponentsID.CHALLENGE);
            gameTiedComponent.UnregisterUpdateSecond(this.UpdateUILabel);

            this.gameObject.SetActive(false);
        }

        /// <summary>
        /// Starts the internal.
        /// </summary>
        protected override void InternalStart()
        {
            base.InternalStart();
            // Update only runs while the component is enabled, so this turns on the timer-label
            // fade and the ball pulse.
            this.enabled = true;
        }

        /// <summary>
        /// Registers the menu content id.
        /// </summary>
        protected override void RegisterMenuContentId()
        {
            // Falls back to the class name when no name was set; other pages look contents up by
            // the hash code of such a name string.
            if (this.contentIdName == string.Empty)
            {
                this.contentIdName = "PageDailyEventContent";
            }

            this.contentId = this.contentIdName.GetHashCode();
        }

        /// <summary>
        /// Raises the challenge training update event.
        /// </summary>
        private void UpdateUILabel(float time)
        {
            // Called each second by the challenge timer with the remaining time, shown in minutes
            // after the upper-cased localized prefix.
            this.timeRemain.text = LanguageLabelManager.Instance().GetText("timeRemaining").ToUpper() + " " + GameTimerHUB.Instance.GetTimeWithFormat(GameTimerComponentsInfo.TIME_FORMAT.MINUTES, time);
        }

        /// <summary>
        /// Update this instance.
        /// </summary>
        private void Update()
        {
            // The label is hidden by alpha rather than deactivated, so it shows again as soon as
            // the timer runs.
            if (GameTimerHUB.Instance.IsTimerRunning(GameTimerComponentsInfo.ComponentsID.CHALLENGE))
            {
                this.timeRemain.alpha = 1.0f;
            }
            else
            {
                this.timeRemain.alpha = 0f;
            }

            this.ScaleAnimation();
        }

        /// <summary>
        /// Hides the balloons UI.
        /// </summary>
        private void HideBalloonsUI()
        {
            for (int count = 0; count < this.balloonsList.Length; count++)
            {
                NGUITools.SetActive(this.balloonsList[count], false);
            }
        }

        /// <summary>
        /// Hides the highlighter UI.
        /// </summary>
        private void HideHighlighterUI()
        {
            for (int i = 0; i < this.ballHighLighterList.Length; i++)
            {
                this.ballHighLighterList[i].GetComponent<UISprite>().alpha = 0;
            }
        }

        /// <summary>
        /// Draws the UI.
        /// </summary>
        private void DrawBallUI()
        {
            // Balls with index below currentMaxLevel are shown and the rest hidden, and every
            // scale is reset to one so a ball left pulsing from an earlier level shrinks back.
            // Example: currentMaxLevel 3 shows balls 0 to 2 and hides 3 and 4.
            for (int i = 0; i < maxLevel; i++)
            {
                this.ballList[i].GetComponent<UISprite>().alpha = i < this.currentMaxLevel ? 1f : 0f;
                this.ballList[i].transform.localScale = Vector3.one;
            }

            // Picks the arrow sprite by appending the level count, such as arrows3 for three
            // levels.
            this.arrowsUI.spriteName = this.arrowSpriteName + this.currentMaxLevel;
        }

        /// <summary>
        /// Draws the UI.
        /// </summary>
        private void DrawHighlighterUI()
        {
            // Highlights completed levels from the high end: slot i shows when i is at least
            // currentMaxLevel - currentLevel. Example: 3 levels at level 1 shows only index 2, at
            // level 2 indices 1 and 2. Scale starts at zero for ScaleUpHighlighter to grow.
            for (int i = this.currentMaxLevel - 1; i >= 0; i--)
            {
                this.ballHighLighterList[i].GetComponent<UISprite>().alpha = this.currentMaxLevel - this.currentLevel > i ? 0f : 1f;
                this.ballHighLighterList[i].transform.localScale = Vector3.zero;
            }
        }

        /// <summary>
        /// Draws the balloons UI.
        /// </summary>
        private void DrawBalloonsUI()
        {
            // Drawn only while 0 <= currentLevel < currentMaxLevel; otherwise the balloon stays
            // hidden from HideBalloonsUI.
            if (this.currentLevel >= 0 && this.currentLevel < this.currentMaxLevel)
            {
                NGUITools.SetActive(this.balloonsList[0], true);
                int ballIndex = this.currentMaxLevel - this.currentLevel - 1;
                // Places the balloon left of the current ball by half of each width. Example:
                // balloon width 100 and ball width 40 at x 200 give 200 - 50 - 20 = 130; y and z
                // follow the ball.
                float xPos = -(this.balloonsList[0].GetComponent<UISprite>().width / 2);
                xPos += -(this.ballList[ballIndex].GetComponent<UISprite>().width / 2);
                xPos += this.ballList[ballIndex].transform.localPosition.x;
                Vector3 newPosition = new Vector3(xPos, this.ballList[ballIndex].transform.localPosition.y, this.ballList[ballIndex].transform.localPosition.z);
                this.balloonsList[0].transform.localPosition = newPosition;
                this.balloonsList[0].GetComponentInChildren<UILabel>().text = LanguageLabelManager.Instance().GetText("CurrentLevel").ToUpper();
            }
        }

        /// <summary>
        /// Animates the scale.
        /// </summary>
        private void ScaleAnimation()
        {
            // Scale is midScale times ratio raised to a sine, so with 1 and 1.05 it swings between
            // about 0.952 and 1.05 with a period of 2π/1.25, about 5 seconds.
            float scaleActual = this.midScale * Mathf.Pow(this.ratio, Mathf.Sin(Time.time * this.rate));
            // Same range check as DrawBalloonsUI, so the pulse hits the ball the balloon sits next
            // to; the vector sum is a uniform scale on all three axes.
            if (this.currentLevel >= 0 && this.currentLevel < this.currentMaxLevel)
            {
                this.ballList[this.currentMaxLevel - this.currentLevel - 1].transform.localScale = Vector3.right * scaleActual + Vector3.up * scaleActual + Vector3.forward * scaleActual;
                this.balloonsList[0].transform.localScale = Vector3.right * scaleActual + Vector3.up * scaleActual + Vector3.forward * scaleActual;
            }
        }

        /// <summary>
        /// Raises the start button event.
        /// </summary>
        public virtual void OnStartButton()
        {
            PlayClick();

            // Access is checked for money payment; when access passes but payment is needed a
            // confirmation popup comes first, otherwise the challenge starts directly.
            Daily.PaymentType ticketCost = Daily.PaymentType.Money;

            bool hasSuitableTicket = Daily.CanAccessDaily(ticketCost);

            if (hasSuitableTicket)
            {
				if(Daily.NeedPayment()){
					this.ShowPaymentWarningPopUp();
				}else{
					this.ExecuteStartButton();
				}
            }
            else
            {
                Daily.ShowCantAccessDaily(ticketCost);
            }
        }

		/// <summary>
		/// Virtual so the in-game subclass can start the next challenge its own way; the payment
		/// popup's yes callback reaches the override too.
		/// </summary>
		public virtual void ExecuteStartButton(){
			ManagementDataManager.GetInstance().MainPlayer.StartChallengeTraining();
		}

		/// <summary>
		/// Shows the payment warning pop up.
		/// </summary>
		private void ShowPaymentWarningPopUp()
        {
			string shoSheetIconName = "character_shopowner";

			// The no callback only plays the click sound, so declining leaves the page as it was.
			PopupMessageChooseParam param = new UIMenu.PopupMessageChooseParam (){
				message = LanguageLabelManager.Instance ().GetText ("paymentWarningPopUp"),
				atlasName = "StaffContentAtlas_850",
				iconName = shoSheetIconName,
				labelName = LanguageLabelManager.Instance ().GetText (shoSheetIconName),
				callBackYes = this.ExecuteStartButton,
				callBackNo = GameFXManager.Instance.PlayButtonClick,
				yesEnabled = true,
				noEnabled = true
			};

			UIController.Menu.ShowPopup("PopupContentChooseWithCharaMenu".GetHashCode(), param);
        }

        /// <summary>
        /// Animates the ball.
        /// </summary>
        private IEnumerator BallAnimation()
        {
            float timer = 0f;

            // Slides only when the level changed since the last run and is neither 0 nor
            // currentMaxLevel, so reactivating at the same level skips the motion. ballIndex is
            // the previous level's slot, one above the current ball. Example: 3 levels at level 1
            // slides from ball 2 to ball 1.
            if (this.movingBall != null && this.currentLevel != 0 && this.currentLevel != this.currentMaxLevel && this.lastLevelUpdate != this.currentLevel)
            {
                int ballIndex = this.currentMaxLevel - this.currentLevel;
                // Guards against currentLevel above currentMaxLevel; with the checks above
                // ballIndex is then at least one, so ballIndex - 1 is a valid slot.
                if (ballIndex >= 0)
                {
                    this.movingBall.transform.localPosition = this.ballList[ballIndex].transform.localPosition;
                    this.ballAnimationTime = Time.time;
                    this.movingBall.SetActive(true);
                    while (timer < this.ballAnimationDuration)
                    {
                        // The fraction uses Time.time since the start while the loop counts
                        // deltaTime, and Vector3.Lerp clamps the fraction to 0..1, so the ball
                        // stops on the target slot.
                        this.movingBall.transform.localPosition = Vector3.Lerp(
                            this.ballList[ballIndex].transform.localPosition, this.ballList[ballIndex - 1].transform.localPosition, (Time.time - this.ballAnimationTime) / this.ballAnimationDuration);
                        timer += Time.deltaTime;
                        yield return 0;
                    }
                }
            }

            if (this.movingBall != null)
            {
                this.movingBall.SetActive(false);
            }

            // Recorded after the slide, so the next activation animates only if the level has
            // changed again.
            this.lastLevelUpdate = this.currentLevel;
            this.DrawHighlighterUI();
            this.DrawBalloonsUI();
            this.enabled = true;
            this.StartCoroutine(this.ScaleUpHighlighter());
        }

        /// <summary>
        /// Scales the up highlighter.
        /// </summary>
        private IEnumerator ScaleUpHighlighter()
        {
            float timer = 0f;
            this.ballAnimationTime = Time.time;
            while (timer < this.ballAnimationDuration)
            {
                for (int i = this.currentMaxLevel - 1; i >= 0; i--)
                {
                    this.ballHighLighterList[i].transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, (Time.time - this.ballAnimationTime) / this.ballAnimationDuration);
                }

                timer += Time.deltaTime;
                yield return 0;
            }

            // Then balls of completed levels are hidden behind their highlighters: ball i stays
            // visible only when i is below currentMaxLevel - currentLevel, the complement of the
            // highlighter rule.
            for (int i = this.currentMaxLevel - 1; i >= 0; i--)
            {
                this.ballList[i].GetComponent<UISprite>().alpha = this.currentMaxLevel - this.currentLevel > i ? 1f : 0;
            }
        }
    }
}
