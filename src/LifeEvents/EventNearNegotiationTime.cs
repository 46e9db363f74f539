/*
 * Offers the player a visit to the agent when the league round-robin has three matches left, and
 * checks this after each match the main player completes. The constructor hooks the manager's
 * main-player change and the main player's completed-match event. The match handler recomputes the
 * activation week and sets both enabled and the local flag from it. IsAvailable combines the base
 * checks with that flag. Either answer clears the flag and disables the end-match extractor
 * through the choice info. Yes also opens the contract menu on the agent grid, and Dispose unhooks
 * both events.
 */
using System;


namespace LifeEvents
{
    public class EventNearNegotiationTime : SoccerLifeEvent
    {
        public const string EventID = "EventNearNegotiationTime";
        private const string agentKey = "AgentKey";
        private const string goToAgentKey = "GoToAgentKey";
        private const string infoNearNegoKey = "InfoNearNegoKey";
        /// <summary>
        /// The week in which three league round-robin matches are left, or null when there is none;
        /// it is recomputed on each completed match and on each main-player change.
        /// </summary>
        private FootballManagement.WeekOfYear? activationWeek = null;
        private bool available;

        public EventNearNegotiationTime() :
            base(EventID, LifeEventStyle.CharacterWithChoose, SoccerEventType.Default, SoccerEventChoice.Double)
        {
            FootballManagement.ManagementDataManager.GetInstance().OnMainPlayerChange += HandleOnMainPlayerChange;
            FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch += HandleOnCompletedMatch;
            available = false;
        }

        private void HandleOnCompletedMatch(FootballManagement.MatchSimulationType simulationType, FootballManagement.Match match)
        {
            activationWeek = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.GetWeekWithNumLeagueRoundRobinMatchesLeft(3);
            // All four conditions must hold: a week exists, its week number equals the current
            // calendar week, the match in play belongs to the main player's current league, and
            // the competition is not a level-2 StreetLeague. For example, a level-1 StreetLeague
            // match in that week passes, while a level-2 one fails.
            this.enabled = available =
                activationWeek.HasValue &&
                activationWeek.Value.week == FootballManagement.ManagementDataManager.GetInstance().selectedGame.CurrentCalendarTime.week &&
                FootballManagement.MatchPlayer.GetInstance().ActiveMatchInPlay.match.competition.Competition.HashCode == FootballManagement.ManagementDataManager.GetInstance().MainPlayer.CurrentLeague.HashCode&&
                (match.competition.Competition.Type != FootballManagement.CompetitionType.StreetLeague || match.competition.Competition.Level != 2);
        }

        private void HandleOnMainPlayerChange()
        {
            activationWeek = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.GetWeekWithNumLeagueRoundRobinMatchesLeft(3);
            FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch += HandleOnCompletedMatch;
            // The flag resets for the new player; only that player's next completed match can
            // raise it again.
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

            if (choice.Type == Choices.Yes)
            {
                UIMenu.PageStatusMenuContent contentPage = UIController.Menu.GetMenuContent<UIMenu.PageStatusMenuContent>("PageContractMenuContent".GetHashCode());
                contentPage.SetContentGridToShow("PageAgentContent");
                UIController.Menu.ShowContentsPushUndoAndHideAll(StaticConf.Game.MenuConfiguratorId.ConfContract);
            }
        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
            customization.SetPage(
                   LanguageLabelManager.Instance().GetText(agentKey),
                   LanguageLabelManager.Instance().GetText(infoNearNegoKey),
                   "character_agent");

            // Two choices are set here, matching the Double choice style passed to the base
            // constructor.
            customization.SetChoice(Choices.No, LanguageLabelManager.Instance().GetText("eventChoiceIgnore"));
            customization.SetChoice(Choices.Yes, LanguageLabelManager.Instance().GetText(goToAgentKey));
        }

        private void DeactivateEvent(LifeEventChoiceInfo choiceInfo)
        {
            // Both Yes and No come here, so either answer stops the end-match extractor for this
            // choice and hides the event until the next qualifying match.
            choiceInfo.DisableExtractor(StaticConf.LifeEvents.ExtractorId.EndMatch);
            available = false;
        }

        protected override void SetYes(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
            DeactivateEvent(choiceInfo);
        }

        protected override void SetNo(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
            DeactivateEvent(choiceInfo);
        }

        public override void Dispose()
        {
            FootballManagement.ManagementDataManager.GetInstance().OnMainPlayerChange -= HandleOnMainPlayerChange;
            FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch -= HandleOnCompletedMatch;
            base.Dispose();
        }
    }
}
