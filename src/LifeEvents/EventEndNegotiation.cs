/*
 * Raises a single-choice agent popup once the main player finishes an agent negotiation, and names
 * the team that the negotiation was with. The constructor subscribes to the manager's main-player
 * change and to the current main player's completed-negotiation event. The negotiation handler
 * records the team's full name and turns the event on. IsAvailable needs both the base checks and
 * that flag, SetOk clears the flag when the player confirms, and choosing Ok opens the contract
 * menu on the agent grid. Dispose removes both subscriptions, from the manager and from whichever
 * player is main at that time.
 */
using System;
using System.Linq;


namespace LifeEvents
{
    public class EventEndNegotiation : SoccerLifeEvent
    {
        public const string EventID = "EventNearNegotiationTime";
        private const string agentKey = "AgentKey";
        private const string okMessage = "OkMessage";
        private const string endNegotiationKey = "EndNegotiationKey";
        private FootballManagement.WeekOfYear? activationWeek = null;
        /// <summary>
        /// Raised only by the negotiation handler, and cleared by a main-player change or by SetOk;
        /// IsAvailable ANDs it with the base result.
        /// </summary>
        private bool available;
        private FootballManagement.ManagementDataManager managementDataManager;
        private string teamName;

        public EventEndNegotiation() :
            base(EventID, LifeEventStyle.CharacterWithChoose, SoccerEventType.Default, SoccerEventChoice.Single)
        {
            managementDataManager = FootballManagement.ManagementDataManager.GetInstance();
            managementDataManager.OnMainPlayerChange += HandleOnMainPlayerChange;
            managementDataManager.MainPlayer.Data.OnCompletedAgentNegotiation += HandleOnCompletedAgentNegotiation;
            available = false;
        }

        private void HandleOnCompletedAgentNegotiation(FootballManagement.TeamId teamId)
        {
            var team = managementDataManager.GetTeamById(teamId, FootballManagement.TeamNotFoundReaction.DoNothing);
            // Kept for SetCustomization, which appends it to the page text.
            teamName = team.Data.FullName;
            // Both the base enabled flag and the local flag are raised, because IsAvailable needs
            // each of them.
            enabled = available = true;
        }

        private void HandleOnMainPlayerChange()
        {
            managementDataManager.MainPlayer.Data.OnCompletedAgentNegotiation += HandleOnCompletedAgentNegotiation;
            // A new main player starts with no pending notice, so the flag stays down until that
            // player completes a negotiation.
            available = false;
        }

        protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
        {
            requirements.ContentId = "PageContinueMenuStadiumContent".GetHashCode();
        }

        public override bool IsAvailable()
        {
            return base.IsAvailable() && available;
        }

        public override void ApplyChoice(LifeEventChoice choice)
        {
            base.ApplyChoice(choice);

            if (choice.Type == Choices.Ok)
            {
                UIMenu.PageStatusMenuContent contentPage = UIController.Menu.GetMenuContent<UIMenu.PageStatusMenuContent>("PageContractMenuContent".GetHashCode());
                contentPage.SetContentGridToShow("PageAgentContent");
                // Reached only for Ok. The contract content page is told which grid to show before
                // the contract menu is pushed and the other contents are hidden.
                UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfContract);
            }
        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
            customization.SetPage(
                   LanguageLabelManager.Instance().GetText(agentKey),
                   LanguageLabelManager.Instance().GetText(endNegotiationKey) + " [FF9900]" + teamName,
                   "character_agent");

            customization.SetChoice(Choices.Ok, LanguageLabelManager.Instance().GetText(okMessage));
        }

        private void DeactivateEvent(LifeEventChoiceInfo choiceInfo)
        {
            this.enabled = available = false;
        }

        protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
            DeactivateEvent(choiceInfo);
        }

        public override void Dispose()
        {
            managementDataManager.OnMainPlayerChange -= HandleOnMainPlayerChange;
            managementDataManager.MainPlayer.Data.OnCompletedAgentNegotiation -= HandleOnCompletedAgentNegotiation;
            base.Dispose();
        }
    }
}
