/*
 * Pairs a team with its integer score in a ranking.
 */
namespace FootballManagement
{
    public struct RankingData
    {
        public TeamId teamId;
        public int score;
    }
}
