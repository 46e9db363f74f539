/*
 * Ends a training session by showing success or failure for the current ScheduledEnhancedTraining
 * data. The reward type selects a UIEndTraining presenter that drives the shared labels, info box
 * and slider. Exit, retry and new-training commands are injected from outside through setters. The
 * exit command is also handed to the back button while the page is active and taken back on
 * deactivation. Retry first charges the single-player cost and waits for the stat bar's credits
 * animation, or shows the credits screens when the player cannot play.
 */
using UnityEngine;

namespace UIMenu
{
    public class PageEndTrainRecapContent : IMenuContent
    {
        //-----------------------------------------------
        public UILabel titleLabel;
        public UILabel messageLabel;
        public UILabel infoLabel;
        public UILabel infoValue;

        public UITrainingInfoBox uiTrainingInfoBox;
        public UISliderAnimation uiSliderAnimation;

        /// <summary>
        /// Set only through the write-only properties below; Dealloc clears all three.
        /// </summary>
        private GameCommand exitCommand;
        private GameCommand retryCommand;
        private GameCommand newTrainingCommand;

        public GameObject retryButton;

        /// <summary>
        /// The presenter picked by SelecUIType for the current reward type. It is cleared on
        /// deactivation, so each activation picks it afresh.
        /// </summary>
        private UIEndTraining uiEndTraining;
        //-----------------------------------------------
        public GameCommand ExitCommand
        {
            set { exitCommand = value; }
        }

        public GameCommand RetryCommand
        {
            set { retryCommand = value; }
        }

        public GameCommand NewTrainingFromGameCommand
        {
            set { newTrainingCommand = value; }
        }
        //-----------------------------------------------
        protected override void InternalUnLoadTexture() { AtlasLoader.UnloadContent("PageEndTrainRecapContent"); }
        protected override void InternalLoadTexture() { AtlasLoader.LoadContent("PageEndTrainRecapContent", OnTextureLoadRequestCompleted); }

        //-----------------------------------------------
        public override void Dealloc()
        {
            retryCommand = null;
            exitCommand = null;
            newTrainingCommand = null;

            base.Dealloc();
        }
        protected override void InternalActivate()
        {
            gameObject.SetActive(true);

            // Locks TrainingInfoMenuContent's button and resets its hidden-from-popup flag before
            // the recap is filled.
            UIController.Menu.GetMenuContent<TrainingInfoMenuContent>("TrainingInfoMenuContent".GetHashCode()).LockButton = true;
            UIController.Menu.GetMenuContent<TrainingInfoMenuContent>("TrainingInfoMenuContent".GetHashCode()).SetHasHidedFromPopUp(false);
            FillRecapPage();

            // The back button runs the same exit command as OnExitButton. InternalDeactivate sets
            // it back to null.
            UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode()).ExitCommand = exitCommand;
        }
        //-----------------------------------------------
        protected override void InternalDeactivate()
        {
            gameObject.SetActive(false);

            uiEndTraining = null;

            UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode()).ExitCommand = null;
        }
        //-----------------------------------------------
        protected override void RegisterMenuContentId()
        {
            if( contentIdName == string.Empty )
            {
                contentIdName = "PageEndTrainRecapContent";
            }

            contentId = contentIdName.GetHashCode();
        }
        //-----------------------------------------------
		private void OnContinueButton(GameObject sender)
		{
            PlayClick();

            // The presenter runs its own continue flow and then calls ContinueButtonCallback.
            uiEndTraining.OnContinueButton(ContinueButtonCallback);
		}

        private void ContinueButtonCallback(){

            // Only Relation rewards start a new training. For other reward types the callback does
            // nothing.
            if (ScheduledEnhancedTraining.Instance.CurrentData.rewardType == ScheduledTraining.RewardType.Relation)
            {
                newTrainingCommand.Execute();
            }
        }

        //-----------------------------------------------
        private void OnExitButton(GameObject sender)
        {
            PlayClick();

            if (exitCommand != null)
            {
                exitCommand.Execute();
            }
        }
		//-----------------------------------------------
		private void OnRetryButton(GameObject sender)
		{
            PlayClick();
		    if (GameLogic.GameInfo.CanPlaySinglePlayer())
            {
                StatBarContent statBar = UIController.Menu.GetMenuContent<StatBarContent>("StatBarContent".GetHashCode());
                // Retry is deferred until the stat bar's credits animation finishes, and UI
                // colliders are disabled so no further taps land meanwhile.
                statBar.animationCreditsFinished = Retry;
                UIController.Menu.DisableUIColliders();
                GameLogic.GameInfo.RemoveStatOnPlaySinglePlayer();

                // When no credits are taken, no animation will fire the callback, so Retry runs at
                // once.
                if (!GameLogic.GameInfo.CanRemoveCredits)
                {
                    Retry();
                }
		    }
            else
            {
				// A player who cannot play gets the credits screens, pushed onto the undo stack.
				UIController.Menu.ShowContentsPushUndoAndHideAll(new int[]{
					    "InGameBackgroundMenuContent".GetHashCode(),
					    "StatBarContent".GetHashCode(),
					    "CreditsMenuContent".GetHashCode(),
					    "StatBarBackButtonMenuContent".GetHashCode(),
					    "NavBarContentSharedBg".GetHashCode()});

		    }
        }
        private void Retry()
        {

            if (retryCommand != null)
            {
                retryCommand.Execute();
            }
		}
		//-----------------------------------------------

        private void SelecUIType()
        {
            // Skill, Relation and the two bonus types each build a presenter on the same widgets.
            // Any other reward type leaves uiEndTraining unchanged, which is null after a
            // deactivation.
            if (ScheduledEnhancedTraining.Instance.CurrentData.rewardType == ScheduledTraining.RewardType.Skill)
            {
                uiEndTraining = new UIEndTrainingSkill(messageLabel, infoLabel, infoValue, uiTrainingInfoBox, uiSliderAnimation);
            }
            else if (ScheduledEnhancedTraining.Instance.CurrentData.rewardType == ScheduledTraining.RewardType.Relation)
            {
                uiEndTraining = new UIEndTrainingRelation(messageLabel, infoLabel, infoValue, uiTrainingInfoBox, uiSliderAnimation);
            }
            else if (ScheduledEnhancedTraining.Instance.CurrentData.rewardType == ScheduledTraining.RewardType.BonusCoach
                || ScheduledEnhancedTraining.Instance.CurrentData.rewardType == ScheduledTraining.RewardType.BonusTrainer)
            {
                uiEndTraining = new UIEndTrainingBonusStage(messageLabel, infoLabel, infoValue, uiTrainingInfoBox, uiSliderAnimation);
            }
        }
        private void FillRecapPage()
        {
            // The status is read before the presenter is chosen and drives which branch runs.
            ScheduledTraining.Status trainingStatus = ScheduledEnhancedTraining.Instance.CurrentData.status;
            SelecUIType();
            if (trainingStatus == ScheduledTraining.Status.Successfull)
            {				
                titleLabel.text = LanguageLabelManager.Instance().GetText("EndTrainSuccess").ToUpper();
				
                retryButton.SetActive(false);

                // The slider starts from 0 so ShowSuccess can animate it upward.
                uiSliderAnimation.ValueNow = 0;
                uiSliderAnimation.gameObject.SetActive(true);

                uiEndTraining.ShowSuccess();
            }
            else if (trainingStatus == ScheduledTraining.Status.Failure)
            {
                titleLabel.text = LanguageLabelManager.Instance().GetText("EndTrainFailure").ToUpper();		
				
                retryButton.SetActive(true);
                uiTrainingInfoBox.gameObject.SetActive(false);
                infoLabel.text = string.Empty;
                infoValue.text = string.Empty;
                uiSliderAnimation.gameObject.SetActive(false);

                uiEndTraining.ShowFailure();

                // Marking the training Completed means a later activation matches none of these
                // branches and leaves the labels as they are.
                ScheduledEnhancedTraining.Instance.CurrentStatus = ScheduledTraining.Status.Completed;
            }
            else if(trainingStatus != ScheduledTraining.Status.Completed)
            {
                titleLabel.text = LanguageLabelManager.Instance().GetText("EndTrainFailure").ToUpper();		
				
                retryButton.SetActive(true);
                uiTrainingInfoBox.gameObject.SetActive(false);
                infoLabel.text = string.Empty;
                infoValue.text = string.Empty;
                uiSliderAnimation.gameObject.SetActive(false);

                uiEndTraining.ShowFailure();

                ScheduledEnhancedTraining.Instance.CurrentStatus = ScheduledTraining.Status.Completed;
            }
        }
    }
}
