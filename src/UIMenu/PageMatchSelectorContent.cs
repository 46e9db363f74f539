/*
 * Menu page for choosing and launching a match. Activation sets the stadium background, refreshes
 * and reselects the events, and plays their enter animations. It also hands tutorial events their
 * indicator transforms and makes the back button run a MatchSelectorCommand; deactivation clears
 * that. When leaving without pressing play while a Friendly match is active, friendly, online
 * friendly and challenge match generation are switched off. Playing goes OnPlay, then an optional
 * skill popup, then PlayCallback. PlayCallback removes stats and starts PlayGame when the credits
 * animation ends, or at once when no credits are removed. PlayGame either simulates the match
 * without the main player or plays exit animations before starting the single-player match mode.
 */
namespace UIMenu
{
    using FootballManagement;
    using GameLogic;
    using GameModes;
    using LifeEvents;
    using static StaticConf.Game;
    using UIAnimations;
    using UnityEngine;

    public class PageMatchSelectorContent : IMenuContent
    {
        [SerializeField]
        private UIMatchSelectorEventManager matchEventManager;
        [SerializeField]
        private UIMatchSelectorEventInfo eventInfo;
        [SerializeField]
        private UIAnimationManager animationPageExit;
        [SerializeField]
        private UISprite backGround;
        [SerializeField]
        private Transform difficultyIndicator;
        [SerializeField]
        private Transform medikitIndicator;
        [SerializeField]
        private Transform windIndicator;

        private GameCommand cmd;
        /// <summary>
        /// Index reselected on every UpdateUI.
        /// </summary>
        private int selectedEvent;
        /// <summary>
        /// Reset on each activation and set by OnPlayPressed; InternalDeactivate reads it so
        /// leaving to play keeps the generated friendly match.
        /// </summary>
        private bool pressedPlay;
		/// <summary>
		/// Created once in InternalInitialize, assigned to the back button while the page is active
		/// and cleared on deactivation.
		/// </summary>
		private GameCommand undoCommand;

        public PageMatchSelectorContent()
        {
        }

        protected override void InternalUnLoadTexture()
        {
            AtlasLoader.UnloadContent("PageMatchSelectorContent");
        }

        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("PageMatchSelectorContent", new System.Action(OnTextureLoadRequestCompleted));
        }

        protected override void InternalInitialize()
        {
            this.matchEventManager.Init();
            // Every event press is forwarded to the info panel's OnPressed.
            this.matchEventManager.SetEventsOnPressedCallback(new UIMatchSelectorEvent.OnPressedCallback(this.eventInfo.OnPressed));
			this.undoCommand = new MatchSelectorCommand();
        }

        protected override void InternalActivate()
        {
            this.pressedPlay = false;

            this.gameObject.SetActive(true);
            // The stadium id doubles as the background sprite name.
            this.SetBackground(MatchSelectorInfo.StadiumId);
            this.UpdateUI();
            this.matchEventManager.PlayAllAnimationEnter();
            this.eventInfo.Activate(MatchEventInfo.MatchInfoType.Normal);

            LifeEventsManager lifeEventsManager = LifeEventsManager.Instance;

            // Event tutorial 1
            EventTutorialPreMatch preMatchTut_1 = lifeEventsManager.GetEventById("EventTutorialPreMatch") as EventTutorialPreMatch;

            if (preMatchTut_1 != null)
            {
                IndicatorInfo difficultyIndicatorInfo = new IndicatorInfo(this.difficultyIndicator);
                // Re-run on every activation, always at index 0, with this page's difficulty
                // indicator.
                preMatchTut_1.AddOrReplaceIndicator(difficultyIndicatorInfo, 0);
            }

            // Event tutorial 2
            EventTutorialPreMatch preMatchTut_2 = lifeEventsManager.GetEventById("EventTutorialInjuried") as EventTutorialPreMatch;

            if (preMatchTut_2 != null)
            {
                IndicatorInfo medikitIndicatorInfo = new IndicatorInfo(this.medikitIndicator);
                preMatchTut_2.AddOrReplaceIndicator(medikitIndicatorInfo, 0);
            }

            // Event tutorial 3
            EventTutorialPreMatch preMatchTut_3 = lifeEventsManager.GetEventById("EventTutorialWind") as EventTutorialPreMatch;

            if (preMatchTut_3 != null)
            {
                IndicatorInfo windIndicatorInfo = new IndicatorInfo(this.windIndicator);
                preMatchTut_3.AddOrReplaceIndicator(windIndicatorInfo, 0);
            }

			// While this page is shown, the back button's exit runs undoCommand.
			UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode()).ExitCommand = this.undoCommand;
        }

        protected override void InternalDeactivate()
        {
            // Leaving without play discards the generated friendly, online friendly and challenge
            // match state, but only when the active match is a Friendly.
            if (!this.pressedPlay)
            {
                MatchInPlayManagementData activeMatchInPlay = MatchPlayer.GetInstance().ActiveMatchInPlay;
                if (activeMatchInPlay != null && activeMatchInPlay.match.competition.Competition.MacroType == FootballManagement.CompetitionMacroType.Friendly)
                {
                    FriendlyMatchGeneration.DeactivateFriendlyMatch();
                    OnlineFriendlyMatchGeneration.DeactivateOnlineFriendlyMatch();
                    ChallengeGeneration.DeactivateChallengeMatch();
                }
            }

            GameFXManager.Instance.Play("popupOut");
            this.gameObject.SetActive(false);
            this.matchEventManager.OnDeactivate();
            this.eventInfo.Deactivate();
			// Cleared so the back button no longer runs this page's command after it closes.
			UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode()).ExitCommand = null;
        }

        protected override void InternalInitialDeactivate()
        {
        }

        protected override void RegisterMenuContentId()
        {
            // An empty name defaults to the page name; the id is that string's hash, matching
            // lookups that hash the same literal.
            if (this.contentIdName == string.Empty)
            {
                this.contentIdName = "PageMatchSelectorContent";
            }

            this.contentId = this.contentIdName.GetHashCode();
        }

        public override void Dealloc()
        {
            base.Dealloc();
        }

        public void OnPlayPressed()
        {
            // The command comes from the selected event; a null command does nothing and leaves
            // pressedPlay false.
            this.cmd = this.matchEventManager.GetCommand();

            if (this.cmd != null)
            {
                this.pressedPlay = true;
                this.cmd.Execute();
                GameFXManager.Instance.Play("playClick");
            }
        }

        private void UpdateUI()
        {
            this.matchEventManager.UpdateInfo();
            this.matchEventManager.SelectEvent(this.selectedEvent);
        }

        public void OnPlay()
        {
            if (GameInfo.CanPlaySinglePlayer())
            {
                // When the skill manager asks for its popup, Yes continues to PlayCallback and No
                // has no callback.
                if (this.eventInfo.skillManager.ShopPopup())
                {
                    int popID = "PopupSkill".GetHashCode();
                    PopupMessageChooseParam param = new PopupMessageChooseParam();
                    param.callBackYes = this.PlayCallback;
                    param.yesEnabled = true;
                    param.noEnabled = true;
                    UIController.Menu.ShowPopup(popID, param);
                }
                else
                {
                    this.PlayCallback();
                }
            }
            else
            {
                // Without the means to play, the credits configuration opens over the main
                // background and the current state is pushed for undo.
                UIController.Menu.ShowContentsPushUndoAndHideAll(MenuConfiguratorId.ConfCredits,new int[]{"MainBackgroundMenuContent".GetHashCode()});
            }
        }

        private void PlayCallback()
        {
            // Checked again because the popup's Yes may arrive after state changed.
            if (GameInfo.CanPlaySinglePlayer())
            {
                ManagementScheduler.HandleDataOnPrePlayMatch();

                UIController.Menu.DisableUIColliders();
                StatBarContent stat = UIController.Menu.GetMenuContent<StatBarContent>("StatBarContent".GetHashCode());
                // Hooked before stats are removed so the end of the credits animation starts the
                // game.
                stat.animationCreditsFinished = this.PlayGame;
                GameInfo.RemoveStatOnPlaySinglePlayer();
                // When no credits are removed, PlayGame is called directly.
                if (!GameInfo.CanRemoveCredits)
                {
                    this.PlayGame();
                }
            }
        }
        
        private void OnTrainingCallback()
        {
            UIController.Menu.ClearUndo();
            UIController.Menu.StoreState("main_menu");
            UIController.Menu.GetMenuContent<NavBarContent>("NavBarContentHome".GetHashCode()).SetInitialPageToShow(4);
            UIController.Menu.ShowContentsAndHideAll(MenuConfiguratorId.ConfContinueMenu, new int[] { "PageTrainingContent".GetHashCode() });
        }

        private void PlayGame()
        {
            MatchPlayer player = MatchPlayer.GetInstance();

            // An id of 0 means no active match, and nothing happens.
            if (player.ActiveMatchInPlayId != 0)
            {
                MatchInPlayManagementData matchInPlayData = player.ActiveMatchInPlay;
                MatchInPlayTeamData teamWithPlayer = matchInPlayData.TeamWithConvocatedPlayerOfType(PlayerType.Main);

                // Removes the skill popup in case it is still open.
                UIController.Menu.RemovePopup("PopupSkill".GetHashCode());
                UIController.Menu.DisableUIColliders();

                // With no team holding the main player, the match is played without him and the
                // end-of-day recap replaces the menus.
                if (!(teamWithPlayer != null))
                {
                    FootballManagement.MatchPlayer.GetInstance().PlayMatchWithoutMainPlayer(matchInPlayData.match);
                    UIController.Menu.ShowContentsAndHideAll(MenuConfiguratorId.ConfEndDayRecap);
                }
                else
                {
                    GameFXManager.Instance.Play("popupOut");
                    // The end of the page exit animation triggers ReadyToChangeState, which starts
                    // the single-player match mode.
                    this.animationPageExit.animationFinishedCallback = new UIGroupAnimation.OnAnimationFinishedDelegate(this.ReadyToChangeState);
                    this.animationPageExit.PlayAnimation();
                    this.matchEventManager.PlayAllAnimationExit();
                }
            }
        }

        private void ReadyToChangeState()
        {
            ZenmeLorGameModeLauncher.Instance.BeginMode(GameModes.GameMode.SingleplayerMatch);
        }

        private void SetBackground(string name)
        {
            backGround.spriteName = name;
        }
    }
}
