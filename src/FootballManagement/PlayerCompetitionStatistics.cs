/*
 * Records one player's ranking in a competition for a given year and team.
 */
namespace FootballManagement
{
    public struct PlayerCompetitionStatistics
    {
        public int competitionId;
        public int year;
        public TeamId teamId;
        public int ranking;
    }
}
