/*
 * Shows one team chosen on the search page: how many weeks a negotiation would take, or a
 * skill-required message when the agent has already negotiated with that team. SetInfo must be
 * called with the team before the page is activated, because UpdateUI reads that team. While the
 * page is active, the status bar's back button is redirected to the search page, and the previous
 * command is restored on deactivation. Starting a negotiation while another is running first asks
 * for confirmation.
 */
namespace UIMenu
{
    using FootballManagement;
    using UnityEngine;
    using ManagementDataManager = FootballManagement.ManagementDataManager;

    public class PageAgentNegotiationContent : IMenuContent {

        private const string negotiationTimeKey   = "NegotiationTimeKey";
        private const string weekKey              = "WeeksKey";
        private const string skillRequiredKey     = "SkillRequiredKey";
        private const string levelRequiredKey     = "LevelRequiredKey";
        private const string agentNegInfo         = "AgentNegInfo";
        private const string secondNegotiationKey = "SecondNegotiationKey";
        private const string mainMenuBarBGAtlas   = "MainMenuBarBGAtlas_0";
        private const string okMessage            = "OkMessage";
        private const string characteragent       = "character_agent";
        private const string agentKey             = "AgentKey";
        private const string train                = "train";
        private const string back                 = "Back";
        private const string noMessage            = "NoMessage";

        private ManagementDataManager MDM;

        [SerializeField]
        private UILabel labelNegotiontionTime;

        [SerializeField]
        private UIButton negotioationButton;

        private Team team;
        private int teamNecessaryAgentLevel;
        private bool mayNegotiate;
        private int negotiationTime;

        /// <summary>
        /// Redirects the back button from this page to the search page.
        /// </summary>
        private SwitchContentCommand switchContentCommand;
        /// <summary>
        /// The back command in place before activation, kept so that deactivation can restore it.
        /// </summary>
        private GameCommand prevGameCommand;
               
        public PageAgentNegotiationContent() {
            // empty
        }

        #region override methods
        protected override void InternalUnLoadTexture() {
            AtlasLoader.UnloadContent("PageAgentNegotiationContent");
        }

        protected override void InternalLoadTexture() {
            AtlasLoader.LoadContent("PageAgentNegotiationContent", this.OnTextureLoadRequestCompleted);
        }

        protected override void InternalInitialDeactivate() {
            this.MDM                  = ManagementDataManager.GetInstance();
            // Pairs this content's id with the search page's id for the back button.
            switchContentCommand      = new SwitchContentCommand(this.contentId, "PageAgentSearchContent".GetHashCode());
        }

        private void UpdateUI() {
            negotiationTime      = team.GetAgentNegotiationNumWeeks(this.MDM.MainPlayer);
            // A team that the agent has already negotiated with cannot be picked again. The button
            // is disabled and the label switches to the skill-required text.
            mayNegotiate         = !this.MDM.MainPlayer.AgentHasAlreadyNegotiated(team);
            negotioationButton.isEnabled = mayNegotiate;

            labelNegotiontionTime.text = mayNegotiate ? LanguageLabelManager.Instance().GetText(negotiationTimeKey) + negotiationTime.ToString() + " " + LanguageLabelManager.Instance().GetText(weekKey) : LanguageLabelManager.Instance().GetText(skillRequiredKey);
        }

        protected override void InternalActivate() {
            UpdateUI();            

            StatBarBackButtonMenuContent lStatBarMContent = UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode());
            // The old exit command is saved before it is replaced, and InternalDeactivate puts it
            // back.
            prevGameCommand               = lStatBarMContent.ExitCommand;
            lStatBarMContent.ExitCommand  = switchContentCommand;


            gameObject.SetActive(true);
        }

        protected override void InternalDeactivate() {
            gameObject.SetActive(false);
            StatBarBackButtonMenuContent lStatBarMContent = UIController.Menu.GetMenuContent<StatBarBackButtonMenuContent>("StatBarBackButtonMenuContent".GetHashCode());
            lStatBarMContent.ExitCommand = prevGameCommand;
        }

        // Registeres the content's id with the Menu Manager.
        protected override void RegisterMenuContentId() {
            if (this.contentIdName == string.Empty) {
                this.contentIdName = typeof(PageAgentNegotiationContent).Name;
            }

            this.contentId = this.contentIdName.GetHashCode();
        }
        public override void Dealloc() {
            base.Dealloc();
        }
        #endregion
        public void SetInfo(TeamId iTeamId) {
            // Only stores the team. The display is built when the page is next activated.
            team = this.MDM.GetTeamById(iTeamId, TeamNotFoundReaction.LoadTeamsAsset);
        }
        private void GotToAgentPage() {
            UIController.Menu.HideContents(new int[] { "PageAgentNegotiationContent".GetHashCode() });
            UIController.Menu.ShowContents(new int[] { "PageAgentGeneralContent".GetHashCode() });
        }

        /// <summary>
        /// Starts the negotiation and then returns to the general page, which shows the new
        /// negotiation on its activation.
        /// </summary>
        private void StartNegotiation() {            
            this.MDM.MainPlayer.StartNegotiation(team);
            GotToAgentPage();
            GameFXManager.Instance.Play("strongClick");
        }
        public void OnNegotiationPressed() {
            // A nonzero team id means a negotiation is already running, so the player confirms
            // first.
            bool lOnOff = this.MDM.MainPlayer.Data.AgentNegotiationTeamId.teamId != 0;

            if (lOnOff) {
                OpenInfoPopUpDeactivate();
            }
            else {
                StartNegotiation();
            }
        }
        public void OpenInfoPopUpDeactivate() {
            UIController.Menu.ShowPopup("PopupContentChooseWithCharaMenu".GetHashCode(),
                new PopupMessageChooseParam {
                    message         = LanguageLabelManager.Instance().GetText(secondNegotiationKey) + "[FFCC00]" + MDM.GetTeamById(this.MDM.MainPlayer.Data.AgentNegotiationTeamId, TeamNotFoundReaction.DoNothing).Data.FullName,
                    atlasName       = mainMenuBarBGAtlas,
                    iconName        = characteragent,
                    labelName       = LanguageLabelManager.Instance().GetText(agentKey),
                    yesLabel        = LanguageLabelManager.Instance().GetText(okMessage),
                    noLabel         = LanguageLabelManager.Instance().GetText(noMessage),
                    noEnabled       = true,
                    yesEnabled      = true,
                    callBackYes     = this.StartNegotiation
                });
        }
    }
}
