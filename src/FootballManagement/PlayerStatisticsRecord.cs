/*
 * Kinds of player statistics record, GoalDistance and PassageDistance, numbered from 1.
 */
namespace FootballManagement
{
    public enum PlayerStatisticsRecord
    {
        GoalDistance = 1,
        PassageDistance
    }
}
