/*
 * Regular and penalty goals for home and away, held by value.
 */
namespace FootballManagement
{
    public struct MatchResult
    {
        public int goalsHomeTeam;
        public int goalsAwayTeam;
        public int penaltyGoalsHomeTeam;
        public int penaltyGoalsAwayTeam;
    }
}
