/*
 * Per-year, per-team tallies of a player's caps, goals, assists and man-of-the-match awards.
 */
namespace FootballManagement
{
    public struct PlayerInTeamYearStatistics
    {
        public int year;
        public TeamId teamId;
        public int caps;
        public int goals;
        public int assists;
        public int manOfTheMatch;
    }
}
