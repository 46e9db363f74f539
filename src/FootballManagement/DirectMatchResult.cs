/*
 * Winner and loser team ids of a direct match, held by value.
 */
namespace FootballManagement
{
    public struct DirectMatchResult
    {
        public TeamId winnerId;
        public TeamId looserId;
    }
}
