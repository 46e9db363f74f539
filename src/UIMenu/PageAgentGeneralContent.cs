/*
 * Shows the state of the agent's current negotiation: the team's name and the weeks left, or a "no
 * negotiation" message. While a negotiation is running, it offers to finish it at once for gold.
 * UpdateNegotiationTime caches the team and the gold cost in fields that the gold button handler
 * reuses. The gold button therefore charges the amount that was on screen when the page was last
 * refreshed. It refreshes on every activation and again after a successful purchase.
 */
namespace UIMenu
{
    using System;
    using UnityEngine;
    using FootballManagement;
    using ManagementDataManager = FootballManagement.ManagementDataManager;

    public class PageAgentGeneralContent : IMenuContent {
        private const string negotiationWithKey        = "NegotiationWithKey";
        private const string minutesToEndKey           = "EndWeekKey";
        private const string noNegotiationKey          = "NoNegotiationKey";
        private const string weeksKey                  = "WeeksKey";
        private const string agentNegInfo              = "AgentNegInfo";
        private const string agentEndNegotiation       = "AgentEndNegotiation";
        private const string mainMenuBarBGAtlas        = "MainMenuBarBGAtlas_0";
        private const string okMessage                 = "OkMessage";
        private const string characteragent            = "character_agent";
        private const string agentKey                  = "AgentKey";
        private const string agentSearchKey            = "AgentSearchKey";
        /// <summary>
        /// The negotiation team, cached by UpdateNegotiationTime and passed to
        /// ImmediateNegotiation.
        /// </summary>
        private Team team;
        private ManagementDataManager MDM;

        [SerializeField]
        private UILabel     labelNegotioationInfo;
        [SerializeField]
        private Color32     colorWeek;
        [SerializeField]
        private UIButton    negotioationGoldButton;
        [SerializeField]
        private UISprite    negotioationGoldSpriteButton;
        [SerializeField]
        private UISprite    iconGoldLabel;
        [SerializeField]
        private UILabel     labelGoldRequired;
        [SerializeField]
        private UILabel     labelGoldInfo;
        [SerializeField]
        private UILabel     labelSearchInfo;

        /// <summary>
        /// The gold cost shown on the button, cached so that the check and the charge use the
        /// displayed value.
        /// </summary>
        private int numOfGoldForImmNeg;

        public PageAgentGeneralContent() {
            // empty
        }

        #region override methods
        protected override void InternalUnLoadTexture() {
            AtlasLoader.UnloadContent("PageAgentGeneralContent");
        }

        protected override void InternalLoadTexture() {
            AtlasLoader.LoadContent("PageAgentGeneralContent", this.OnTextureLoadRequestCompleted);
            
        }

        protected override void InternalInitialDeactivate() {
            this.MDM = ManagementDataManager.GetInstance();
        }

        protected override void InternalActivate() {
            this.UpdateNegotiationTime();
            gameObject.SetActive(true);            
        }

        protected override void InternalDeactivate() {
            gameObject.SetActive(false);
        }

        // Registeres the content's id with the Menu Manager.
        protected override void RegisterMenuContentId() {
            if (this.contentIdName == string.Empty) {
                this.contentIdName = typeof(PageAgentGeneralContent).Name;
            }

            this.contentId = this.contentIdName.GetHashCode();
        }
        #endregion

        public void UpdateNegotiationTime() {            
            // A team id of 0 means no negotiation is running.
            bool lOnOff = this.MDM.MainPlayer.Data.AgentNegotiationTeamId.teamId != 0;

            labelSearchInfo.text = LanguageLabelManager.Instance().GetText(agentSearchKey);
            if (lOnOff) {
                team = this.MDM.GetTeamById(this.MDM.MainPlayer.Data.AgentNegotiationTeamId, TeamNotFoundReaction.LoadTeamsAsset) ;
                numOfGoldForImmNeg = this.MDM.MainPlayer.GetImmediateNegotiationCost(team);

                WeekOfYear lTimeEnd = this.MDM.MainPlayer.Data.AgentNegotiationEndTime;
                // Subtracting the current calendar time from the stored end gives the time left.
                // For example, an end at week 20 with the calendar at week 17 shows 3 weeks.
                WeekOfYear lCurTime = lTimeEnd - this.MDM.selectedGame.CurrentCalendarTime;

                labelNegotioationInfo.text = LanguageLabelManager.Instance().GetText(negotiationWithKey) + "\n"
                                            + team.Data.FullName.ToUpper() + "\n"
                                            + LanguageLabelManager.Instance().GetText(minutesToEndKey) + " "
                                            + "[" + ColorExtension.HexConverter(colorWeek) + "]" + lCurTime.ToWeeks() + " " + LanguageLabelManager.Instance().GetText(weeksKey);
            }
            else {
                labelNegotioationInfo.text = LanguageLabelManager.Instance().GetText(noNegotiationKey);
            }

            // The gold button, its sprite, the icon and both gold labels exist only while a
            // negotiation is running. Otherwise the labels are blanked.
            negotioationGoldButton.isEnabled            = lOnOff;
            negotioationGoldSpriteButton.enabled        = lOnOff;
            iconGoldLabel.enabled                       = lOnOff;
            
            labelGoldInfo.text                          = lOnOff ? LanguageLabelManager.Instance().GetText(agentNegInfo) : string.Empty;
            labelGoldRequired.text                      = lOnOff ? numOfGoldForImmNeg.ToString() : string.Empty;
        }
        /// <summary>
        /// Relies on the team and cost cached by the last UpdateNegotiationTime call.
        /// </summary>
        public void OnButtonGoldPressed() {
            if (GameLogic.GameInfo.HasGold(numOfGoldForImmNeg)) {
                // The negotiation is completed and paid for before the popup and the refresh, so
                // the refreshed labels show the player's state after the purchase.
                this.MDM.MainPlayer.ImmediateNegotiation(team);
                GameLogic.GameInfo.RemoveGolds(numOfGoldForImmNeg);
                OpenInfoPopUpDeactivate();
                GameFXManager.Instance.Play("moneySpend");
                UpdateNegotiationTime();
            }
            else {
                OpenPopUp();
            }
        }
        /// <summary>
        /// Confirms the finished negotiation. Its OK callback brings the general page back in front
        /// of the negotiation page.
        /// </summary>
        public void OpenInfoPopUpDeactivate() {            
            UIController.Menu.ShowPopup("PopupContentChooseWithCharaMenu".GetHashCode(),
                new PopupMessageChooseParam {
                    message         = LanguageLabelManager.Instance().GetText(agentEndNegotiation),
                    atlasName       = mainMenuBarBGAtlas,
                    iconName        = characteragent,
                    labelName       = LanguageLabelManager.Instance().GetText(agentKey),
                    yesLabel        = LanguageLabelManager.Instance().GetText(okMessage),
                    yesEnabled      = true,
                    callBackYes     = this.GotToAgentPage
                });
        }
        /// <summary>
        /// Two-button popup: "yes" opens the shop and "no" does nothing.
        /// </summary>
        private void OpenPopUp() {
            UIController.Menu.ShowPopup("PopupContentChooseMenu".GetHashCode(),
                new PopupMessageChooseParam {
                    message         = LanguageLabelManager.Instance().GetText("NoEnoughtMoney") + " " + LanguageLabelManager.Instance().GetText("goToShop"),
                    callBackYes     = this.OpenShop,
                    callBackNo      = () => { return; },
                    yesEnabled      = true,
                    noEnabled       = true
                });
        }

        private void OpenShop() {            
            // Chooses the shop configuration by FSM state, as the main agent page does.
            if (FSM.Instance.CurrentStateHash == "game_menu".GetHashCode()) {
                UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfShop);
            }
            else {               
                UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfShopGame);
            }
        }
        
        private void GotToAgentPage() {
            UIController.Menu.HideContents(new int[] { "PageAgentNegotiationContent".GetHashCode() });
            UIController.Menu.ShowContents(new int[] { "PageAgentGeneralContent".GetHashCode() });
        }

        public override void Dealloc() {
            base.Dealloc();
        }
    }
}
