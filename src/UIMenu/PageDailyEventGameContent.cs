/*
 * Extends the daily challenge page for the screen shown after a challenge match. Activation locks
 * the training info button, hands the exit command to the back button and runs CalculateResults
 * before the base activation, so the progress drawing reads the level after the result was stored.
 * A won final level ends in a prize popup whose confirmation pays out and stops the timer; a
 * failed level from levelToStartPay on offers a paid retry, with credits checked before money.
 * Starting, retrying and exiting run through command objects set from outside.
 */
namespace UIMenu
{
    using System;
    using Utils;
    using System.Collections.Generic;
    using FootballManagement;
    using GameLogic;
    using UnityEngine;

    /// <summary>
    /// Represents the daily event content shown after a challenge match.
    /// </summary>
    public class PageDailyEventGameContent : PageDailyEventContent
    {
        /// <summary>
        /// The exit command.
        /// </summary>
        private GameCommand exitCommand;

        /// <summary>
        /// The retry command.
        /// </summary>
        private GameCommand retryCommand;

        /// <summary>
        /// The new challenge training. If you are not in game scene, this object is used in case of new matches.
        /// </summary>
        private GameCommand newChallengeTrainingCommand;

        /// <summary>
        /// The next button
        /// </summary>
        public GameObject nextButton;

        /// <summary>
        /// THe exit button
        /// </summary>
        public GameObject exitButton;

		/// <summary> 
		/// The percentage what is paid when restart the challenge. For example if 100 -> the totality of the challegenge price, 0 -> Nothing
		/// </summary> 
		[Range(0, 100)]
		[SerializeField] private int retrySalaryPercent = 20;

        /// <summary>
        /// Sets the exit command.
        /// </summary>
        public GameCommand ExitCommand
        {
            // Besides Exit, this command is handed to the back button on each activation, so it
            // must be set before the page activates to take effect there.
            set
            {
                this.exitCommand = value;
            }
        }

        /// <summary>
        /// Sets the retry command.
        /// </summary>
        public GameCommand RetryCommand
        {
            set
            {
                this.retryCommand = value;
            }
        }

        /// <summary>
        /// Sets the new challenge training from game command.
        /// </summary>
        public GameCommand NewChallengeTrainingFromGameCommand
        {
            set
            {
                this.newChallengeTrainingCommand = value;
            }
        }

        /// <summary>
        /// Lowest current level at which a failed match offers the paid retry popup; below it no
        /// popup appears and the next button keeps its state. The default 1 skips the offer at
        /// level 0.
        /// </summary>
        public int levelToStartPay = 1;

        /// <summary>
        /// Unloads the texture.
        /// </summary>
        protected override void InternalUnLoadTexture()
        {
            AtlasLoader.UnloadContent("PageDailyEventGameContent");
        }

        /// <summary>
        /// Load atlas.
        /// </summary>
        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("PageDailyEventGameContent", this.OnTextureLoadRequestCompleted);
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

            (UIController.Menu.GetMenuContent<TrainingInfoMenuContent>("TrainingInfoMenuContent".GetHashCode())).LockButton = true;
            (UIController.Menu.GetMenuContent<TrainingInfoMenuContent>("TrainingInfoMenuContent".GetHashCode())).SetHasHidedFromPopUp(false);
            (UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode())).ExitCommand = this.exitCommand;

            // Runs before base.InternalActivate, so a success has already gone through
            // CompletedChallengeLevel when the base reads the level and draws progress.
            this.CalculateResults();

            base.InternalActivate();
        }

        /// <summary>
        /// Deactivates the internal.
        /// </summary>
        protected override void InternalDeactivate()
        {
            // Also clears the back button's exit command set on activation.
            this.gameObject.SetActive(false);
            (UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode())).ExitCommand = null;
        }

        /// <summary>
        /// Registers the menu content id.
        /// </summary>
        protected override void RegisterMenuContentId()
        {
            if (this.contentIdName == string.Empty)
            {
                this.contentIdName = "PageDailyEventGameContent";
            }

            this.contentId = this.contentIdName.GetHashCode();
        }

        /// <summary>
        /// Frees memory held by this instance
        /// </summary>
        public override void Dealloc()
        {
            // Drops the command references before the base cleanup.
            this.retryCommand = null;
            this.exitCommand = null;
            this.newChallengeTrainingCommand = null;

            base.Dealloc();
        }

        /// <summary>
        /// Calculates the results.
        /// </summary>
        private void CalculateResults()
        {
            // The outcome of the match just played decides between advancing, winning and offering
            // a retry.
            ScheduledTraining.Status challengeStatus = ScheduledChallengeTraining.Instance.CurrentData.status;

            int actualLevel = ManagementDataManager.GetInstance().MainPlayer.Data.CurrentChallengeLevel;

            // On success the level is completed first and both values are read again, so the win
            // test uses the stored result. Example: with 3 of 3 levels afterwards, 3 >= 3 shows
            // the win popup and hides next; at 2 of 3 next is shown.
            if (challengeStatus == ScheduledTraining.Status.Successfull)
            {
                // Update the challenge  
                ManagementDataManager.GetInstance().MainPlayer.Data.CompletedChallengeLevel();

                int currentMaxLevel = ManagementDataManager.GetInstance().MainPlayer.Data.CurrentChallengeNumLevels;

                actualLevel = ManagementDataManager.GetInstance().MainPlayer.Data.CurrentChallengeLevel;


                if (actualLevel >= currentMaxLevel)
                {
                    this.ShowWinPopUp();
                    this.nextButton.SetActive(false);
                }
                else
                {
                    this.nextButton.SetActive(true);
                }

                // in case the challenge finish, go back to regular scene
                ScheduledChallengeTraining.Instance.CurrentStatus = ScheduledChallengeTraining.Status.Completed;
                // Returning here keeps the failure branch below from running after a success.
                return;
            }

            // This test holds for any status other than Completed, Failure included.
            if (challengeStatus == ScheduledTraining.Status.Failure || (challengeStatus != ScheduledTraining.Status.Completed))
            {
                // Hides next and offers the paid retry popup instead: yes retries for a price, no
                // restarts at a failed level.
                if( actualLevel >= this.levelToStartPay)
                {
                    this.nextButton.SetActive(false);
                    this.ShowChallengeContinuePopUp();
                }
            }
        }

        /// <summary>
        /// Raises the challenge training start event.
        /// </summary>
        private void OnChallengeTrainingStart()
        {
            ChallengeType challengeType = ManagementDataManager.GetInstance().MainPlayer.Data.CurrentChallenge;
            int level = ManagementDataManager.GetInstance().MainPlayer.Data.CurrentChallengeLevel;

            // DecreaseCreditAnimation is passed as the start callback and the scheduled training's
            // reward callback as the reward one.
            ChallengeTraining.StartNew(challengeType, level, this.DecreaseCreditAnimation, ScheduledChallengeTraining.Instance.RewardCallBack);
        }

        /// <summary>
        /// Decreases the credit animation.
        /// </summary>
        private void DecreaseCreditAnimation()
        {
            StatBarContent statBarContent = (UIController.Menu).GetMenuContent<StatBarContent>("StatBarContent".GetHashCode());
            // The hook is set first; when GameInfo.CanRemoveCredits is false no credit animation
            // is waited for and the match starts at once.
            statBarContent.animationCreditsFinished = this.PlayChallengeTraining;
            if (!GameInfo.CanRemoveCredits)
            {
                this.PlayChallengeTraining();
            }
        }

        /// <summary>
        /// Plays the challenge training.
        /// </summary>
        private void PlayChallengeTraining()
        {
            // Hides every menu before the command runs; NewChallengeTrainingFromGameCommand must
            // have been set, as it is called without a null check.
            UIController.Menu.HideAll();

            this.newChallengeTrainingCommand.Execute();
        }

        /// <summary>
        /// Retry.
        /// </summary>
        private void Retry()
        {
            // Both checks run before anything is charged; credits are tested first, so with
            // neither credits nor money the player is sent to the credits panel, not the shop
            // popup.
            var canPlayWithCredits = GameInfo.CanPlaySinglePlayer();
            var hasEnoughtMoney = GameInfo.HasMoney(RetryPrice());

            if (!canPlayWithCredits)
            {
                // show popUp send to credits available. 
                this.ShowNotEnoughCreditsPopUp();
            }
            else if (!hasEnoughtMoney)
            {
                // show popup saysthere's no chamge
                this.ShowNotEnoughMoneyPopUp();
            }
            else
            {
                StatBarContent statBarContent = (UIController.Menu).GetMenuContent<StatBarContent>("StatBarContent".GetHashCode());
                // The hook is set before credits and money are removed, and colliders are turned
                // off so the page cannot be tapped again meanwhile; the price is computed again
                // and matches the one shown in the popup while the match money is unchanged.
                statBarContent.animationCreditsFinished = this.ExecuteRetry;

                UIController.Menu.DisableUIColliders();

                GameInfo.RemoveStatOnPlaySinglePlayer();
                GameInfo.RemoveMoney(this.RetryPrice());

                // With CanRemoveCredits false nothing waits on the hook, so the retry runs here.
                if (!GameInfo.CanRemoveCredits)
                {
                    this.ExecuteRetry();
                }
            }
        }

        /// <summary>
        /// Executes the retry.
        /// </summary>
        private void ExecuteRetry()
        {
            // Does nothing when no retry command was set.
            if (this.retryCommand != null)
            {
                this.retryCommand.Execute();
            }
        }

        /// <summary>
        /// Exits with failed challenge.
        /// </summary>
        private void ExitWithFailedChallenge()
        {
            // Records the failure before leaving through the exit command.
            ManagementDataManager.GetInstance().MainPlayer.Data.FailedChallengeLevel();
            this.Exit();
        }

        /// <summary>
        /// Restart the training correctly.
        /// </summary>
        private void Restart()
        {
            this.PlayClick();

            // Marks the level failed, then reruns only the base activation to redraw progress at
            // the level the player data now holds; CalculateResults is not called, so no popup
            // reappears.
            ManagementDataManager.GetInstance().MainPlayer.Data.FailedChallengeLevel();
            this.nextButton.SetActive(true);
            base.InternalActivate();
            this.uiDailySelectorEventInfo.RefreshUI();
        }

        /// <summary>
        /// Exit the training back to home. 
        /// </summary>
        private void Exit()
        {
            if (this.exitCommand != null)
            {
                this.exitCommand.Execute();
            }
        }

        /// <summary>
        /// Overrides the base start so the start button, directly or through the payment popup,
        /// begins a new challenge match at the stored type and level.
        /// </summary>
        public override void ExecuteStartButton(){
            this.OnChallengeTrainingStart();
        }

        /// <summary>
        /// Raises the exit button event.
        /// </summary>
        /// <param name="sender">Sender.</param>
        private void OnExitButton(GameObject sender)
        {
            this.PlayClick();
            this.Exit();
        }

        private void ShowChallengeContinuePopUp()
        {
			string coachPopUpIconName = "character_personaltrainer";

			// Yes pays RetryPrice and retries; no restarts the challenge at a failed level.
			PopupMessageChooseParam param = new UIMenu.PopupMessageChooseParam(){
				message = LanguageLabelManager.Instance().GetText("OfferChallengeRetryPopUp"),
				atlasName = "StaffContentAtlas_850",
				iconName = coachPopUpIconName,
				labelName = LanguageLabelManager.Instance().GetText(coachPopUpIconName),
				atlasIconPriceName = "StatNavAtlas_350",
				iconPriceName = "icon_money",
				labelPriceName = LanguageLabelManager.Instance().GetText("Price") + ":  " + this.RetryPrice().ToStringMKVal(),
				callBackYes = this.OnConfirmContinuePopUpPressed,
				callBackNo = this.Restart,
				yesEnabled = true,
				noEnabled = true,
				noLabel = LanguageLabelManager.Instance().GetText("NoMessage")
			};

			UIController.Menu.ShowPopup("PopupContentChooseWithCharaMenu".GetHashCode(), param);
        }

        /// <summary>
        /// Retry cost is retrySalaryPercent of the club contract's match money in integer
        /// arithmetic, then passed through Tools.GetOnlyFirstTwoDigit. Example: match money 12345.6
        /// truncates to 12345, times 20 is 246900, divided by 100 gives 2469 before that last step.
        /// </summary>
        private int RetryPrice()
		{
			float salary = ManagementDataManager.GetInstance().MainPlayer.SignedClubContract.Data.matchMoney;

			// Multiplying before dividing keeps the percentage exact up to the final truncation; a
			// percent of 0 gives a price of 0.
			int paidAmount = ((int)salary)*this.retrySalaryPercent/100;

			paidAmount = Tools.GetOnlyFirstTwoDigit(paidAmount.ToString());

			return paidAmount;
        }

        /// <summary>
        /// Not a popup: it pushes an undo entry and replaces the whole screen with the credits
        /// panel and its surrounding bars.
        /// </summary>
        private void ShowNotEnoughCreditsPopUp()
        {
            // no credit enought, redirect to credit panel
            List<int> contentIndex = new List<int>();

            contentIndex.Add("InGameBackgroundMenuContent".GetHashCode());
            contentIndex.Add("StatBarContent".GetHashCode());
            contentIndex.Add("CreditsMenuContent".GetHashCode());
            contentIndex.Add("StatBarBackButtonMenuContent".GetHashCode());
            contentIndex.Add("NavBarContentSharedBg".GetHashCode());

            UIController.Menu.ShowContentsPushUndoAndHideAll(contentIndex.ToArray());
        }

        private void ShowNotEnoughMoneyPopUp()
        {
			string coachPopUpIconName = "character_personaltrainer";
			// Yes opens the shop configuration; no fails the level and exits, the same as
			// ExitWithFailedChallenge.
			PopupMessageChooseParam param = new UIMenu.PopupMessageChooseParam () {
				message = LanguageLabelManager.Instance().GetText("NotEnoughtMoneyGoToShop"),
				atlasName = "StaffContentAtlas_850",
				iconName = coachPopUpIconName,
				labelName = LanguageLabelManager.Instance().GetText(coachPopUpIconName),
				atlasIconPriceName = string.Empty,
				iconPriceName = string.Empty,
				labelPriceName = string.Empty,
				callBackYes = this.OnConfirmGoToShopPressed,
				callBackNo = this.OnCancelPopUpPressed,
				yesEnabled = true,
				noEnabled = true,
				noLabel = LanguageLabelManager.Instance().GetText("exitMsg")
			};

			UIController.Menu.ShowPopup("PopupContentChooseWithCharaMenu".GetHashCode(), param);

            // no enought money, go to cash
        }

        private void ShowWinPopUp()
        {
			// The prize amount is computed again for display; the [00FF00] and [FFFFFF] tags
			// colour it green and then reset the label to white.
			int moneyAmount = ChallengeTraining.CalculatePrizeAmount();

			PopupMessageChooseParam param = new UIMenu.PopupMessageChooseParam () {
				message = LanguageLabelManager.Instance().GetText("ticketGiven") + "[00FF00] " + moneyAmount + "[FFFFFF]",
				iconName = "IconTicketWin",
				labelName = LanguageLabelManager.Instance().GetText("dailyCompleted"),
				atlasName = "TrainingPrizesAtlas_650",
				labelPriceName = string.Empty,
				iconPriceName = string.Empty,
				atlasIconPriceName = string.Empty,
				callBackYes = this.OnWinConfirmButtonPressed,
				yesEnabled = true,
				yesLabel = LanguageLabelManager.Instance().GetText("OkMessage")
			};
            
			UIController.Menu.ShowPopup("NewPopupContentChooseWithIcon".GetHashCode(), param);
        }


        /// <summary>
        /// Raises the confirm continue pop up pressed event.
        /// </summary>
        private void OnConfirmContinuePopUpPressed()
        {
            this.PlayClick();
            this.Retry();
        }

        /// <summary>
        /// Raises the cancel pop up pressed event.
        /// </summary>
        private void OnCancelPopUpPressed()
        {
            this.PlayClick();
            // Declining the shop offer counts the level as failed before leaving.
            this.ExitWithFailedChallenge();
        }

        /// <summary>
        /// Raises the confirm go to shop pressed event.
        /// </summary>
        private void OnConfirmGoToShopPressed()
        {
            this.PlayClick();
            UIController.Menu
                .ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfShopGame);
        }

        /// <summary>
        /// Raises the confirm win.
        /// </summary>
        private void OnWinConfirmButtonPressed()
        {
            // Pays the reward and records the success before the challenge timer is zeroed and
            // stopped, then leaves through the exit command.
            ScheduledChallengeTraining.Instance.ComputeReward();
            ManagementDataManager.GetInstance().MainPlayer.Data.SuccessChallenge();

            GameTimedComponent gameTiedComponent = GameTimerHUB.Instance.GetGameTimedComponent(GameTimerComponentsInfo.ComponentsID.CHALLENGE);
            gameTiedComponent.CurrentTime = 0.0f;

            GameTimerHUB.Instance.StopTimer(GameTimerComponentsInfo.ComponentsID.CHALLENGE);

            this.PlayClick();
            this.Exit();
        }
    }
}
