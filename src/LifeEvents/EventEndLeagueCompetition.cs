/*
 * Reports the end of a league season as a title, a promotion, a demotion or a plain season end. On
 * each completed competition the handler looks up the team and the competition. If the main
 * player's club has a league for the following year and the completed competition is a league, it
 * stores the competition, team and next league in LifeEventsCache. It then picks the win or
 * default style from the team's rank and marks the event available. SetCustomization reads those
 * cache keys back to choose the page, and SetOk removes them, disables the end-competition
 * extractor and clears the flag.
 */
using UnityEngine;
using LifeEvents;
using static StaticConf.LifeEvents;
using FootballManagement;

namespace LifeEvents
{
    public class EventEndLeagueCompetition : SoccerLifeEvent
    {
        public const string eventId = "EventEndLeagueCompetition";
        /// <summary>
        /// This value only seeds the constructor; the style actually shown is set for each
        /// completion through SetStyle.
        /// </summary>
        private static LifeEventStyle eventStyle = LifeEventStyle.Default;
        private const SoccerEventType eventType = SoccerEventType.Default;
        private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

        private bool available;
        private Team team;
        private CompetitionInstanceData competition;        

        public EventEndLeagueCompetition() : base(eventId, eventStyle, eventType, eventChoice)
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
            // The next season's league is read from the main player's club for competition.Year +
            // 1; for example, a league finished in year 5 asks for year 6.
            TeamData.LeagueIdInYear leagueData = ManagementDataManager.GetInstance().MainPlayer.Club.Data.GetLeagueIdInYear(competition.Year + 1);
            // With a league id of 0, the handler stores nothing and leaves availability as it was.
            if (leagueData.leagueId != 0)
            {
                CompetitionData nextCompetition = ManagementDataManager.GetInstance().GetCompetitionByIdLatestVersion(leagueData.leagueId);
                if (competition.Competition.MacroType == CompetitionMacroType.League)
                {
                    LifeEventsCache.SetKey("end_of_league_competition", competition);
                    LifeEventsCache.SetKey("end_of_competition_team", team);
                    LifeEventsCache.SetKey("end_of_league_next_competition", nextCompetition);
                    // The rank is read back through the cache entries just written, so it uses the
                    // same team and competition objects that SetCustomization will use.
                    TeamId teamId = ((Team)LifeEventsCache.GetKey("end_of_competition_team")).Data.CompleteId;
                    object competitionInstance = LifeEventsCache.GetKey("end_of_league_competition");
                    int rank = ((CompetitionInstanceData)competitionInstance).GetTeamRank(teamId);
                    if (rank == 1)
                    {
                        SetStyle = LifeEventStyle.WinCompetition;
                    }
                    else
                    {
                        SetStyle = LifeEventStyle.Default;
                    }
                    // Any completed league with a next league makes the event available, whatever
                    // the rank; only the style depends on winning.
                    available = true;
                }
            }            
        }

        public override bool IsAvailable()
        {
            return available;
        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
            bool promotion = false;
            bool downgard = false;
            object competitionInstance = LifeEventsCache.GetKey("end_of_league_competition");
            object competitionNext = LifeEventsCache.GetKey("end_of_league_next_competition");
            Team team = (Team)LifeEventsCache.GetKey("end_of_competition_team");            
            // Falls back to the team field when the cache has no team entry.
            if (team == null)
            {
                team = this.team;
            }
            // The rank is read before the null check, so the competition cache keys must be present here.
            // SetOk removes them only after display.
            int rank = ((CompetitionInstanceData)competitionInstance).GetTeamRank(team.Data.CompleteId);
            if (competitionInstance != null && competitionNext != null)
            {
                // A higher level number on the finished league than on the next one counts as a
                // promotion, and a lower one as a demotion. For example, level 3 followed by level
                // 2 is a promotion, while equal levels are neither.
                if (((CompetitionInstanceData)competitionInstance).Competition.Level > ((CompetitionData)competitionNext).Level)
                {
                    promotion = true;
                }
                else if (((CompetitionInstanceData)competitionInstance).Competition.Level < ((CompetitionData)competitionNext).Level)
                {
                    downgard = true;
                }
            }
            // A title takes precedence over promotion, so a first place that also moves the team
            // up a level shows the win page.
            if (rank == 1)
            {
                CompetitionsIcon icons = CompetitionsIcon.getInstance();
                string sprite = icons.competitionToSpriteName(competition.Competition);
                customization.SetPage("eventCompetitionWin", "eventEndLeagueCompetitionWin", sprite);
            }
            else if (promotion)
            {
                customization.SetPage("eventEndLeagueCompetitionTitle", "eventEndLeagueCompetitionPromotion");
            }
            else if (downgard)
            {
                customization.SetPage("eventEndLeagueCompetitionTitle", "eventEndLeagueCompetitionDemotion");
            }
            else
            {
                customization.SetPage("eventEndLeagueCompetitionTitle", "eventEndLeagueCompetition");
            }            
        }

        protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
            choiceInfo.DisableExtractor(ExtractorId.EndCompetition);
            choiceInfo.RemoveCacheKey("end_of_league_competition");
            choiceInfo.RemoveCacheKey("end_of_league_next_competition");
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
