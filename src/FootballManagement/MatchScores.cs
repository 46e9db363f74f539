/*
 * Home and away score pair, held by value.
 */
namespace FootballManagement
{
    public struct MatchScores
    {
        public int homeScore;
        public int awayScore;
    }
}
