/*
 * Celebrates winning the final of a club or nations cup. The handler on the main player's
 * competition-completed event looks up the team and the competition. On first place in a cup final
 * it stores both in LifeEventsCache, switches to the win style and marks the event available.
 * SetCustomization shows the competition's icon, and SetOk disables the end-competition extractor,
 * removes the cache keys and clears the flag. A main-player change reattaches the handler and
 * clears the flag.
 */
using UnityEngine;
using LifeEvents;
using static StaticConf.LifeEvents;
using FootballManagement;

namespace LifeEvents
{
    public class EventEndCupCompetition : SoccerLifeEvent
    {
        public const string eventId = "EventEndCupCompetition";

        private const LifeEventStyle eventStyle = LifeEventStyle.Default;
        private const SoccerEventType eventType = SoccerEventType.Default;
        private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

        private bool available;
        private Team team;
        /// <summary>
        /// Kept from the last completion handled, because SetCustomization needs it for the icon
        /// after the handler has returned.
        /// </summary>
        private CompetitionInstanceData competition;

        public EventEndCupCompetition() : base(eventId, eventStyle, eventType, eventChoice)
        {
            ManagementDataManager.GetInstance().OnMainPlayerChange += HandleOnMainPlayerChange;
            ManagementDataManager.GetInstance().MainPlayer.OnCompletedCompetition += HandleOnCompletedCompetition;
            available = false;
        }

        private void HandleOnMainPlayerChange()
        {
            ManagementDataManager.GetInstance().MainPlayer.OnCompletedCompetition += HandleOnCompletedCompetition;
            available = false;
        }

        private void HandleOnCompletedCompetition(TeamId playerTeam, int competitionInstanceId)
        {
            team = ManagementDataManager.GetInstance().GetTeamById(playerTeam, TeamNotFoundReaction.LoadTeamsAsset);
            competition = ManagementDataManager.GetInstance().GetCompetitionInstanceById(competitionInstanceId);
            // Competitions that are not cups, and rounds that are not finals, leave the style and
            // the flag untouched.
            if (competition.Competition.MacroType == CompetitionMacroType.ClubsCup || competition.Competition.MacroType == CompetitionMacroType.NationsCup)
            {
                if (competition.Competition.SubType == CompetitionSubType.Final)
                {
                    if (competition.GetTeamRank(team.Data.CompleteId) == 1)
                    {
                        LifeEventsCache.SetKey("end_of_cup_competition", competition);
                        LifeEventsCache.SetKey("end_of_competition_team", team);
                        SetStyle = LifeEventStyle.WinCompetition;
                        available = true;
                    }
                    else
                    {
                        // A lost final resets the style to default but leaves available as it was.
                        SetStyle = LifeEventStyle.Default;
                    }
                }
            }
        }

        public override bool IsAvailable()
        {
            // Availability depends only on the flag; no base requirements are checked.
            return available;
        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
            CompetitionsIcon icons = CompetitionsIcon.getInstance();
            string sprite = icons.competitionToSpriteName(competition.Competition);
            customization.SetPage("eventCompetitionWin", "eventEndCupCompetition", sprite);
        }

        protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
            choiceInfo.DisableExtractor(ExtractorId.EndCompetition);
            // Removing both keys clears what the handler stored, so the cache holds them only
            // while a win is waiting to be shown.
            choiceInfo.RemoveCacheKey("end_of_cup_competition");
            choiceInfo.RemoveCacheKey("end_of_competition_team");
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
