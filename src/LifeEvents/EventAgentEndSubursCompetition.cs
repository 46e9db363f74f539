/*
 * Shows a one-time agent message after the main player completes the level-2 street league. The
 * constructor hooks the player's competition-completed event, and the handler sets the available
 * flag and enables the event only for that league. IsAvailable also needs interested leagues or
 * clubs, and SetOk clears the flag so the message does not repeat. When the main player changes,
 * the handler is attached to the new player and the flag is cleared; Dispose detaches both
 * subscriptions.
 */
using UnityEngine;
using LifeEvents;
using FootballManagement;


namespace LifeEvents
{
    public class EventAgentEndSubursCompetition : SoccerLifeEvent
    {
        public const string eventId = "EventAgentEndSubursCompetition";

        private const LifeEventStyle eventStyle = LifeEventStyle.CharacterWithChoose;
        private const SoccerEventType eventType = SoccerEventType.AutoDisable;
        private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

        private const string agentKey = "AgentKey";
        private const string infoNegoKey = "AgentEndSuburbsKey";

        private bool available;
        
        public EventAgentEndSubursCompetition() : base(eventId, eventStyle, eventType, eventChoice)
        {
            ManagementDataManager.GetInstance().OnMainPlayerChange += HandleOnMainPlayerChange;
            ManagementDataManager.GetInstance().MainPlayer.OnCompletedCompetition += HandleOnCompletedCompetition;
            available = false;
        }

        private void HandleOnMainPlayerChange()
        {
            // The new main player is a different object, so the handler has to be attached again
            // to receive its completions. The flag is reset so that a completion from the previous
            // player is not shown.
            ManagementDataManager.GetInstance().MainPlayer.OnCompletedCompetition += HandleOnCompletedCompetition;
            available = false;
        }

        private void HandleOnCompletedCompetition(TeamId playerTeam, int competitionInstanceId)
        {
            CompetitionInstanceData competition = ManagementDataManager.GetInstance().GetCompetitionInstanceById(competitionInstanceId);
            if(competition.Competition.Type == CompetitionType.StreetLeague &&
                competition.Competition.Level == 2 &&
                competition.Competition.MacroType == CompetitionMacroType.League)
            {
                enabled = available = true;
            }
        }

        public override bool IsAvailable()
        {
            // The flag stays set while there are no interested leagues or clubs, so the message
            // can still appear later once some exist.
            return available && 
            ManagementDataManager.GetInstance().MainPlayer.HasInterestedLeaguesOrClubs();
        }

        protected override void SetCustomization(ref EventCustomization customization)
        {                   
            customization.SetPage(LanguageLabelManager.Instance().GetText(agentKey), LanguageLabelManager.Instance().GetText(infoNegoKey), "character_agent");
        }

        protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
            available = false;
        }

        public override void Dispose()
        {
            ManagementDataManager.GetInstance().OnMainPlayerChange -= HandleOnMainPlayerChange;
            ManagementDataManager.GetInstance().MainPlayer.OnCompletedCompetition -= HandleOnCompletedCompetition;
            base.Dispose();
        }   
    }
}
