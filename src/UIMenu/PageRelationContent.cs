/*
 * Shows the player's relation levels with club, national team and sponsor, and sends each row's
 * button to a way of raising that relation. Fans opens a share popup, and sharing grants a fans
 * value of 10. Coach starts a training match; its success is kept in a static flag and applied on
 * the next activation. Team and sponsor open an increase-relation popup that reports back through
 * MiniGameCallback. National and sponsor rows are added once, when a national contract or a
 * sponsor exists. Activation picks the club or national view from the home team of the match in
 * play.
 */
using GameModes;
using UnityEngine;
using LifeEvents;
using FootballManagement;
using Utils;
using TeamType = UIMenu.TeamType;

namespace UIMenu
{
    public class PageRelationContent : IMenuContent
    {
        #region Modifiable in Inspector

        [SerializeField]
        private UIRelationFiller teamRelationGrid;
        [SerializeField]
        private UIRelationFiller sponsorRelationGrid;
        [SerializeField]
        private UIWidgetAlpha clubButton;
        [SerializeField]
        private UIWidgetAlpha nationalButton;
        [SerializeField]
        private GameObject sponsorParent;
        [SerializeField]
        private FacebookObject statistics;
        [SerializeField]
        private ShareButtonContent shareButton;

        #endregion // Modifiable in Inspector

        #region Private Variable

        /// <summary>
        /// These keep the team type for callbacks that carry none: the social share and the coach
        /// training result.
        /// </summary>
        private TeamType iTeamTypeForFanCallback;
        private TeamType iTeamTypeForCoachCallback;

        #endregion // Private Variable
         
        /// <summary>
        /// The Count check keeps the sponsor row from being added twice, since this runs at
        /// initialization and on every activation. The sponsor section stays hidden while the
        /// player has no sponsor.
        /// </summary>
        private void AddSponsor()
        {
            if (FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.HasOneSponsor()
                && (sponsorRelationGrid.Count == 0))
            {
                sponsorRelationGrid.AddRelationType(
                    UIMenu.TeamType.Sponsor,
                    TeamRelationType.Sponsor,
                    OnButtonPressed,
                    false
                );
                sponsorRelationGrid.SwitchToType(
                    UIMenu.TeamType.Sponsor
                );
            }
            sponsorParent.SetActive(FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.HasOneSponsor());
        }
        #region Life Cicle

        protected override void InternalInitialize()
        {
            // attach delegates to BUTTON if exists
            teamRelationGrid.AddRelationType(
                UIMenu.TeamType.Club,
                TeamRelationType.Coach,
                OnButtonPressed,
                true
            );

            teamRelationGrid.AddRelationType(
                UIMenu.TeamType.Club,
                TeamRelationType.Team,
                OnButtonPressed,
                false
            );

            teamRelationGrid.AddRelationType(
                UIMenu.TeamType.Club,
                TeamRelationType.Fans,
                OnButtonPressed,
                true
            );

            // The button's active state records whether national rows were added, so
            // InternalActivate can add them later if a contract appears after initialization.
            nationalButton.gameObject.SetActive(FootballManagement.ManagementDataManager.GetInstance().MainPlayer.NationalContract != null);
            if (nationalButton.gameObject.activeSelf)
            {
                teamRelationGrid.AddRelationType(
                    UIMenu.TeamType.National,
                    TeamRelationType.Coach,
                    OnButtonPressed,
                    true
                );

                teamRelationGrid.AddRelationType(
                    UIMenu.TeamType.National,
                    TeamRelationType.Team,
                    OnButtonPressed,
                    false
                );

                teamRelationGrid.AddRelationType(
                    UIMenu.TeamType.National,
                    TeamRelationType.Fans,
                    OnButtonPressed,
                    true
                );
            }

            AddSponsor();

            // Starts on the club view, with the buttons and tutorial indicators matching it.
            teamRelationGrid.SwitchToType(UIMenu.TeamType.Club);
            UpdateTeamGridButtons(UIMenu.TeamType.Club);
            UpdateTutorialEventIndicators(UIMenu.TeamType.Club);
        }

        private void ShareButton()
        {
            // Relies on CreateMessages having filled result when fans was pressed, before this
            // popup's yes callback runs. The social-feed and social-request events both lead to
            // OnSocialRequest, so either one grants the fans bonus.
            shareButton.Set(result[0], result[1]);
            EventDelegate.Add(shareButton.onSocialFeed, OnSocialRequest);
            EventDelegate.Add(shareButton.onSocialRequest, OnSocialRequest);
            shareButton.OnButtonPress();
        }
        
        /// <summary>
        /// Shared buffer rewritten by each CreateMessages call. Index 0 holds the title with the
        /// current calendar year; index 1 holds the body with the player's name and season caps,
        /// assists, goals and passes.
        /// </summary>
        private string[] result = new string[2];
        private string[] CreateMessages()
        {
            ManagementDataManager dManager = ManagementDataManager.GetInstance();
            
            PlayerCategoryStatistics statSeason =
                dManager.MainPlayer.Data.GetStatistics(
                    GameModeCategory.Season);

            result[0] = LanguageLabelManager.Instance().GetText("StatisticOfKey") + 
                        dManager.selectedGame.CurrentCalendarTime.year + " " +
                        LanguageLabelManager.Instance().GetText("SeasonKey");
            result[1] = LanguageLabelManager.Instance().GetText("StatisticOfKey").ToUpper() + 
                        dManager.MainPlayer.Data.Name.ToUpper() + " " +
                        LanguageLabelManager.Instance().GetText("StatisticOfKey") + ": " +
                        statSeason.caps + " " +
                        LanguageLabelManager.Instance().GetText("Assist") + ": " +
                        statSeason.assists + " " +
                        LanguageLabelManager.Instance().GetText("Goal") + ": " +
                        statSeason.goals + " " +
                        LanguageLabelManager.Instance().GetText("Passages") + ": " +
                        statSeason.passes;

            return result;
        }
        
        /// <summary>
        /// Fans, coach, and team or sponsor presses each take a different route; any other relation
        /// type only plays the click.
        /// </summary>
        private void OnButtonPressed(UIMenu.TeamType iTeamType, TeamRelationType iRelationType)
        {
            GameFXManager.Instance.Play("playClick");
            switch (iRelationType)
            {
                case TeamRelationType.Fans:
                    // Called for its effect on result; the returned array is that same buffer.
                    CreateMessages();

                    UIController.Menu.ShowPopup(
                        "PopupContentChooseWithIconMenu".GetHashCode(),
                        new PopupMessageChooseWithIconParam
                        {
                            message = LanguageLabelManager.Instance().GetText("ShareStatisticsKey"),
                            yesLabel = LanguageLabelManager.Instance().GetText("ShareKey"),
                            callBackYes = ShareButton,
                            noEnabled = true,
                            yesEnabled = true
                        });
                    // Stored after the popup is requested. The fans bonus is applied only if the
                    // user shares, through OnSocialRequest.
                    iTeamTypeForFanCallback = iTeamType;
                    break;

                case TeamRelationType.Coach:
                    iTeamTypeForCoachCallback = iTeamType;
                    OnRelationTrainingStart();
                    break;
                case TeamRelationType.Team:
                case TeamRelationType.Sponsor:
                    
                    // Team and sponsor share one popup. It receives the current relation value,
                    // hides this page while open, and sends its result back through
                    // MiniGameCallback.
                    UIController.Menu.ShowPopup(
                        "IncreaseRelationPopUp".GetHashCode(),
                        new IncreaseRelationPopUpParam()
                    {
                       
                        relationLevel = UIRelationFiller.GetRelationValueByType(iTeamType, iRelationType),
                        teamType = iTeamType,
                        realtionType = iRelationType,
                        doneCallback = MiniGameCallback,
                        contentsToHide = new PopupContentsToHideInfo[] { new PopupContentsToHideInfo(contentId, true) }

                    }
                        
                        );
                    break;
            }
        }

        /// <summary>
        /// Start match between real user and bot&boost relation team.
        /// </summary>
        public void OnRelationTrainingStart()
        {
            // The result callback is registered before the training starts so the coach result is
            // captured. The credit step runs as the training's continuation.
            UIEndTrainingRelation.resultCallBack = CoachTrainingCallBack;
            Training.StartNewRandomRelationTraining(iTeamTypeForCoachCallback, DecreaseCreditAnimation);
        }

        private void DecreaseCreditAnimation()
        {
            StatBarContent animStat = UIController.Menu.GetMenuContent<StatBarContent>("StatBarContent".GetHashCode());
            // Training starts when the stat bar finishes its credit animation; when credits cannot
            // be removed, it is started directly here instead.
            animStat.animationCreditsFinished = PlayRelationTraining;

            if (!GameLogic.GameInfo.CanRemoveCredits)
            {
                PlayRelationTraining();
            }
        }

        private void PlayRelationTraining()
        {
            // start match with tatic specific settings.
            ZenmeLorGameModeLauncher.Instance.BeginMode(
                GameMode.EnhancedTraining
            );
        }

        /// <summary>
        /// Being static, the flag is shared by all instances. It is read and cleared in
        /// InternalActivate.
        /// </summary>
        static bool resultCoach;
        /// <summary>
        /// Must match a couch minigame to boost relation.
        /// </summary>
        private void CoachTrainingCallBack(bool result)
        {
            resultCoach = result;
        }

        private void OnSocialRequest()
        {
            // A successful share sets the fans relation for the stored team to 10 through
            // MiniGameCallback.
            MiniGameCallback(10f, iTeamTypeForFanCallback, TeamRelationType.Fans);
        }

        private void MiniGameCallback(float result, UIMenu.TeamType teamType, TeamRelationType relationType)
        {
            // Both grids are refreshed because the changed relation may belong to a team row or to
            // the sponsor row.
            UIRelationFiller.SetRelationValueByType(teamType, relationType, result);
            teamRelationGrid.UpdateValue();
            sponsorRelationGrid.UpdateValue();
        }

        private void OnNationPress(GameObject sender)
        {
            PlayClick();
            ShowUI(UIMenu.TeamType.National);
        }

        private void OnClubPress(GameObject sender)
        {
            PlayClick();
            ShowUI(UIMenu.TeamType.Club);
        }

        /// <summary>
        /// The grid is switched first, then the buttons and tutorial indicators are updated for the
        /// team type being shown.
        /// </summary>
        private void ShowUI(UIMenu.TeamType teamType)
        {
            teamRelationGrid.SwitchToType(teamType);
            UpdateTeamGridButtons(teamType);
            UpdateTutorialEventIndicators(teamType);
        }

        /// <summary>
        /// Updates the state of team buttons (pressed or not) according to
        /// iType parameter.
        /// </summary>
        private void UpdateTeamGridButtons(UIMenu.TeamType iType)
        {
            // The selected team button is fully opaque and the other is at half opacity; any other
            // team type leaves both unchanged.
            switch (iType)
            {
                case UIMenu.TeamType.Club:
                    // inform widget color on press.
                    nationalButton.Alpha = 0.5f;
                    clubButton.Alpha = 1f;
                    break;
                case UIMenu.TeamType.National:
                    // inform widget color on press.
                    nationalButton.Alpha = 1f;
                    clubButton.Alpha = 0.5f;
                    break;
            }
        }
        
        private void UpdateTutorialEventIndicators(TeamType iType)
        {
            EventTutorialRelations relations =
                LifeEventsManager.Instance.GetEventById("EventTutorialRelations") as EventTutorialRelations;

            // Indicators are attached only while the relations tutorial event exists. Each call
            // replaces the coach and fans indicators with those of the rows for the given team
            // type.
            if (relations != null)
            {
                UIRelationElem coach =
                    teamRelationGrid.GetElementByType(TeamRelationType.Coach, iType);
                UIRelationElem fans =
                    teamRelationGrid.GetElementByType(TeamRelationType.Fans, iType);

                LifeEvents.IndicatorInfo indC =
                    new LifeEvents.IndicatorInfo(coach.Indicator);
                LifeEvents.IndicatorInfo indF =
                    new LifeEvents.IndicatorInfo(fans.Indicator);

                relations.AddOrReplaceIndicator(
                    indC, 
                    EventTutorialRelations.PageIdx.Coach);
                relations.AddOrReplaceIndicator(
                    indF,
                    EventTutorialRelations.PageIdx.Fans);
            }
        }

        #endregion // Life Cicle

        #region IMenuContent_Impls
        
        protected override void InternalUnLoadTexture()
        {
            AtlasLoader.UnloadContent("PageRelationContent");
        }
        
        protected override void InternalLoadTexture()
        {
            AtlasLoader.LoadContent("PageRelationContent", OnTextureLoadRequestCompleted);
        }
        
        protected override void InternalActivate()
        {
            // Checking the button before updating it means national rows are added only on the
            // activation where a contract first appears after initialization.
            if (!nationalButton.gameObject.activeSelf && FootballManagement.ManagementDataManager.GetInstance().MainPlayer.NationalContract != null)
            {
                teamRelationGrid.AddRelationType(
                    UIMenu.TeamType.National,
                    TeamRelationType.Coach,
                    OnButtonPressed,
                    true
                );

                teamRelationGrid.AddRelationType(
                    UIMenu.TeamType.National,
                    TeamRelationType.Team,
                    OnButtonPressed,
                    false
                );

                teamRelationGrid.AddRelationType(
                    UIMenu.TeamType.National,
                    TeamRelationType.Fans,
                    OnButtonPressed,
                    true
                );
            }
            nationalButton.gameObject.SetActive(FootballManagement.ManagementDataManager.GetInstance().MainPlayer.NationalContract != null);

            // After a successful coach training, Training.coachIncrease is applied to the coach
            // relation of the team the training was started for. The flag is then cleared so the
            // result counts only once.
            if (resultCoach)
            {
                MiniGameCallback(Training.coachIncrease, iTeamTypeForCoachCallback, TeamRelationType.Coach);
                resultCoach = false;
            }

            teamRelationGrid.UpdateValue();
            sponsorRelationGrid.UpdateValue();

            AddSponsor();
            sponsorParent.SetActive(FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.HasOneSponsor());

            // A national home team shows the national view; any other team type shows the club
            // view.
            FootballManagement.TeamType currentTeamType = MatchPlayer.GetInstance().ActiveMatchInPlay.match.HomeTeam.Data.Type;
            if (currentTeamType != FootballManagement.TeamType.National)
            {
                ShowUI(UIMenu.TeamType.Club);
            }
            else
            {
                ShowUI(UIMenu.TeamType.National);
            }
            
            gameObject.SetActive(true);
        }
        
        protected override void InternalDeactivate()
        {
            gameObject.SetActive(false);
        }

        protected override void RegisterMenuContentId()
        {
            if (contentIdName == string.Empty)
            {
                contentIdName = "PageRelationContent";
            }
            contentId = contentIdName.GetHashCode();
        }
        
        #endregion // IMenuContent_Impls
    }
}
