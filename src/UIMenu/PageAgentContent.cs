/*
 * Runs the main agent page. On activation it checks the player's current league and either shows
 * the agent's level, upgrade price and search controls, or a "no agent" label for a level-2 street
 * league. It also warns, in a popup, when the team the agent is negotiating with has moved to
 * another division since the negotiation began. Upgrading checks the price table against the
 * player's funds, then raises the stored agent level and charges the player. It also refreshes the
 * team list on the search page so that team states reflect the new level. This page moves between
 * the general and search sub-pages by hiding one menu content and showing the other through the
 * menu manager.
 */
namespace UIMenu
{
    using System;
    using FootballManagement;
    using UnityEngine;

    public class PageAgentContent : IMenuContent {
        private const string level_key = "Level";
        private const string iconmoney = "icon_money";
        private const string icongold = "icon_gold";
        private const string mainMenuBarBGAtlas = "MainMenuBarBGAtlas_0";
        private const string characteragent = "character_agent";
        private const string agentKey = "AgentKey";
        private const string train = "train";
        private const string back = "Back";
        private const string agentSkillReqKey = "AgentSkillReqKey";
        private const string noAgentLabelKey = "NoAgentLabelKey";

        [SerializeField]
        private UILabel                 labelNoAgent;
        [SerializeField]
        private UISprite                spriteAgent;
        [SerializeField]
        private UISprite                spriteButtonBGAgent;
        [SerializeField]
        private UISprite                separator;
        [SerializeField]
        private UILabel                 agentLevelLabel;
        [SerializeField]
        private StaffPriceObject        agentPrice;
        [SerializeField]
        private UIButton                upgradeButton;
        [SerializeField]
        private UISprite                buttonSprite;
        [SerializeField]
        private UILabel                 labelPrice;
        [SerializeField]
        private Collider                triggerCollider;

        /// <summary>
        /// Set in InternalInitialDeactivate; every method that reads MDM depends on that call
        /// having run first.
        /// </summary>
        private ManagementDataManager MDM;
        /// <summary>
        /// Color applied to the minimum skill value in the locked-upgrade message.
        /// </summary>
        [SerializeField]
        private Color32 skillLevelColor;

        public PageAgentContent() {
            // empty
        }

        #region override methods
        protected override void InternalUnLoadTexture() {
            AtlasLoader.UnloadContent("PageAgentContent");
        }

        protected override void InternalLoadTexture() {
            AtlasLoader.LoadContent("PageAgentContent", this.OnTextureLoadRequestCompleted);
        }

        protected override void InternalInitialDeactivate() {
            this.MDM = ManagementDataManager.GetInstance();
        }

        /// <summary>
        /// Turns every agent widget on or off together, and the "no agent" label the opposite way,
        /// so exactly one of the two states is visible.
        /// </summary>
        private void SetActive(bool iOnOff) {
            spriteAgent.enabled                 = iOnOff;
            buttonSprite.enabled                = iOnOff;
            labelPrice.enabled                  = iOnOff;
            agentLevelLabel.enabled             = iOnOff;
            labelNoAgent.enabled                = !iOnOff;
            separator.enabled                   = iOnOff;
            spriteButtonBGAgent.enabled         = iOnOff;

            // When active, the page falls back to the general sub-page (search hidden) before the
            // price and level widgets are refreshed.
            if (iOnOff) {
                this.OnSearchComplete();
                UpdateUI();
            }
            else {
                labelNoAgent.text = LanguageLabelManager.Instance().GetText(noAgentLabelKey);
                // Hides the general sub-page as well, so no agent sub-page remains on screen
                // beside the "no agent" label.
                UIController.Menu.HideContents(new int[] { "PageAgentGeneralContent".GetHashCode() });
            }
        }

        /// <summary>
        /// Fills the three placeholders with NGUI-style markup: the team name in bold, followed by
        /// an opening color tag for the given color, so the text after it is tinted. The starting
        /// league is preceded by an FFFFFF color tag, and the new league is inserted as is.
        /// </summary>
        private void StringReplace(ref string iString, string iTeamName, string iStartLeagueName, string iCurrentLeague, Color32 color) {
            iString = iString.Replace("<END_COMPETITION_TEAM_NAME>", "[b]" + iTeamName + "[/b]" + "[" + ColorExtension.HexConverter(color) + "]");
            iString = iString.Replace("<END_COMPETITION_LEAGUE_NAME>", "[FFFFFF]" + iStartLeagueName);
            iString = iString.Replace("<END_COMPETITION_NEXT_LEAGUE_NAME>", iCurrentLeague);
        }

        private void CheckIfNegtioationTeamChangeDivision() {            
            // A team id of 0 means no negotiation is running, so there is nothing to compare.
            if (MDM.MainPlayer.Data.AgentNegotiationTeamId.teamId != 0) {                
                var lNegotiatingTeam        = this.MDM.GetTeamById(this.MDM.MainPlayer.Data.AgentNegotiationTeamId, TeamNotFoundReaction.LoadTeamsAsset);
                var lNegotiationCompetition = lNegotiatingTeam.CurrentLeague;
                var lStartingCompetition    = MDM.GetCompetitionByIdLatestVersion(MDM.MainPlayer.Data.AgentNegotiationStartLeagueId);

                if (lNegotiationCompetition.LeagueDivisionNumber != lStartingCompetition.LeagueDivisionNumber) {
                    // A smaller division number is the higher tier. For example, starting in
                    // division 3 and now in division 2 gives 2 < 3, a promotion, shown in green;
                    // the reverse is a demotion, shown in red.
                    bool   lPromotion = lNegotiationCompetition.LeagueDivisionNumber < lStartingCompetition.LeagueDivisionNumber;
                    string lSentence  = lPromotion ? LanguageLabelManager.Instance().GetText("eventEndLeagueCompetitionPromotion") : LanguageLabelManager.Instance().GetText("eventEndLeagueCompetitionDemotion");

                    StringReplace(ref lSentence, lNegotiatingTeam.Data.FullName, lStartingCompetition.Name, lNegotiationCompetition.Name, lPromotion ? Color.green : Color.red);
                    OpenSingleChoiceAgentPopup(lSentence);
                }
            }
        }
        protected override void InternalActivate() {
            var lCurrentCompetition = ManagementDataManager.GetInstance().MainPlayer.CurrentLeague;
            // Active in every case except a street league of level 2.
            bool lActive = (lCurrentCompetition.Type != CompetitionType.StreetLeague || !(lCurrentCompetition.Level == 2));
            SetActive(lActive);
            // Runs after SetActive, so any division-change popup opens over the already refreshed
            // page.
            CheckIfNegtioationTeamChangeDivision();

            gameObject.SetActive(true);
        }

        protected override void InternalDeactivate() {
            gameObject.SetActive(false);
        }

        // Registeres the content's id with the Menu Manager.
        protected override void RegisterMenuContentId() {
            // An empty name falls back to the type name. The content is therefore found by the
            // same "PageAgentContent".GetHashCode() lookups that the sibling pages use.
            if (this.contentIdName == string.Empty) {
                this.contentIdName = typeof(PageAgentContent).Name;
            }

            this.contentId = this.contentIdName.GetHashCode();
        }

        public override void Dealloc() {
            base.Dealloc();
        }
        #endregion

        private void IncreaseLevel() {
            PlayerStaffData lAgentData = this.MDM.MainPlayer.Data.Staff;

            // Capped at 6, so a press at level 6 leaves the level at 6. The copy of the staff data
            // is then written back through ApplyData.
            lAgentData.pressAgentLevel = Mathf.Clamp(lAgentData.pressAgentLevel + 1, 0, 6);
            this.MDM.MainPlayer.Data.ApplyData(lAgentData);

            GameFXManager.Instance.Play("moneySpend");
        }
        private int GetCharacterLevel() {
            // The result is used directly as an index into agentPrice.prices, so it is limited to
            // the same 0..6 range that IncreaseLevel writes.
            return Mathf.Clamp(this.MDM.MainPlayer.Data.Staff.pressAgentLevel, 0, 6);
        }

        /// <summary>
        /// Refreshes the button state, price label, currency icon and level text from the player's
        /// upgrade eligibility and the price table.
        /// </summary>
        private void UpdateUI() {
            Player.MayUpgradeAgentResult lMayUpgrade    = this.MDM.MainPlayer.MayUpgradeAgent();
            var          lCharacterLevel= this.GetCharacterLevel();
            // prices[n] is the cost of going from level n upward. With 6 entries, levels 0 to 5
            // show a price and level 6 shows "MAX".
            bool         lMaxLevelNOTReached = lCharacterLevel < agentPrice.prices.Length;

            upgradeButton.isEnabled = lMayUpgrade.mayUpgrade;

            // The extra collider is live only when an upgrade is possible in the table but the
            // player may not take it, so presses land on the locked handler instead.
            triggerCollider.enabled = !upgradeButton.isEnabled && lMaxLevelNOTReached;

            // Defaults to "MAX" with no icon. These are overwritten below only when a next-level
            // price exists and its type is Money or Gold.
            labelPrice.text = "MAX";
            buttonSprite.enabled = false;

            if (lMaxLevelNOTReached == true) {
                StaffPrice.StaffPaymentType lPaymentType = agentPrice.prices[lCharacterLevel].paymentType;

                if (lPaymentType == StaffPrice.StaffPaymentType.Money) {
                    buttonSprite.enabled = true;
                    buttonSprite.spriteName = iconmoney;
                    labelPrice.text = agentPrice.prices[lCharacterLevel].numOfMoney.ToString();
                    this.spriteButtonBGAgent.color = StaticConf.Game.UIColorPreset.buttonGreenColor;
                }
                else if (lPaymentType == StaffPrice.StaffPaymentType.Gold) {
                    buttonSprite.enabled = true;
                    buttonSprite.spriteName = icongold;
                    labelPrice.text = agentPrice.prices[lCharacterLevel].numOfGold.ToString();
                    this.spriteButtonBGAgent.color = StaticConf.Game.UIColorPreset.buttonGoldColor;
                }
            }

            agentLevelLabel.text = LanguageLabelManager.Instance().GetText(level_key) + " " + lCharacterLevel;
        }

        /// <summary>
        /// Buys the next agent level with money or gold according to the price entry for the
        /// current level. If funds are short, it offers the shop.
        /// </summary>
        public void OnUpgradePressed() {
            GameFXManager.Instance.Play("moneySpend");
            var lCharacterLevel = this.GetCharacterLevel();

            StaffPrice.StaffPaymentType lPaymentType = agentPrice.prices[lCharacterLevel].paymentType;

            if (lPaymentType == StaffPrice.StaffPaymentType.Money) {
                if(GameLogic.GameInfo.HasMoney(agentPrice.prices[lCharacterLevel].numOfMoney)) {
                    IncreaseLevel();
                    // lCharacterLevel was read before IncreaseLevel. So at level 2 the player is
                    // charged prices[2] and ends at level 3.
                    GameLogic.GameInfo.RemoveMoney(agentPrice.prices[lCharacterLevel].numOfMoney);
                }
                else {
                    OpenPopUp();
                }
            }
            else if (lPaymentType == StaffPrice.StaffPaymentType.Gold) {
                if (GameLogic.GameInfo.HasGold(agentPrice.prices[lCharacterLevel].numOfGold)) {
                    IncreaseLevel();
                    GameLogic.GameInfo.RemoveGolds(agentPrice.prices[lCharacterLevel].numOfGold);
                } else {
                    OpenPopUp();
                }
            }

            // A level change can alter which teams may be negotiated, so the search page rebuilds
            // its team states from the current selections.
            PageAgentSearchContent lSearchContent = UIController.Menu.GetMenuContent<PageAgentSearchContent>("PageAgentSearchContent".GetHashCode());
            lSearchContent.OnLeagueGridValueChange();

            UpdateUI();
        }

        /// <summary>
        /// Two-button popup: "yes" opens the shop and "no" does nothing.
        /// </summary>
        private void OpenPopUp() {
            GameFXManager.Instance.PlayShowPopUp();
            
            UIController.Menu.ShowPopup("PopupContentChooseMenu".GetHashCode(),
            new PopupMessageChooseParam {
                    message         = LanguageLabelManager.Instance().GetText("NoEnoughtMoney") + " " + LanguageLabelManager.Instance().GetText("goToShop"), 
                    callBackYes     = this.OpenShop,
                    yesEnabled      = true,
                    noEnabled       = true,
                    callBackNo      = () => { return; }
            });
        }
        protected void OpenShop() {
            // Picks the shop configuration that matches the current FSM state: one for the
            // "game_menu" state and another for every other state.
            if (FSM.Instance.CurrentStateHash == "game_menu".GetHashCode()) {
                UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfShop);
            }
            else {
                UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfShopGame);
            }
        }

        public void OnSearchPressed() {
            GameFXManager.Instance.PlayButtonClick();
            SwitchPage();
        }
        public void OnSearchComplete() {
            UIController.Menu.HideContents(new int[] { "PageAgentSearchContent".GetHashCode() });
            UIController.Menu.ShowContents(new int[] { "PageAgentGeneralContent".GetHashCode() });
        }
        /// <summary>
        /// No-op used as the OK callback of the single-choice popup, which only needs to close.
        /// </summary>
        private void Open() {
            // Nothing
        }

        public void OnButtonLockedPressed() {
            // Shows the skill needed for the level after the current one. For example, at level 2
            // it asks MinSkillforAgentLevel(3).
            OpenSingleChoiceAgentPopup(LanguageLabelManager.Instance().GetText(agentSkillReqKey) + " [" + ColorExtension.HexConverter(skillLevelColor) + "]" + PlayersContractsHandler.MinSkillforAgentLevel(GetCharacterLevel() + 1));
        }

        /// <summary>
        /// One-button popup with the agent character icon and name. Pressing OK only closes it.
        /// </summary>
        private void OpenSingleChoiceAgentPopup(string sentence) {
            GameFXManager.Instance.PlayShowPopUp();

            UIController.Menu.ShowPopup("PopupContentChooseWithCharaMenu".GetHashCode(),
                new PopupMessageChooseParam {
                    message         = sentence,
                    atlasName       = mainMenuBarBGAtlas,
                    iconName        = characteragent,
                    labelName       = LanguageLabelManager.Instance().GetText(agentKey),
                    yesLabel        = LanguageLabelManager.Instance().GetText("OkMessage"),
                    callBackYes     = this.Open,
                    yesEnabled      = true
                });
        }


        void SwitchPage() {
            // The search page is reset before being shown, so it always opens with every grid
            // collapsed and only the continent choice available.
            UIController.Menu.HideContents(new int[] { "PageAgentGeneralContent".GetHashCode() });

            PageAgentSearchContent lSearchContent = UIController.Menu.GetMenuContent<PageAgentSearchContent>("PageAgentSearchContent".GetHashCode());
            lSearchContent.Reset();

            UIController.Menu.ShowContents(new int[] { "PageAgentSearchContent".GetHashCode() });
        }        
    }
}
