/*
 * Ranking criteria by points, goals, discipline or random draw, numbered from 1.
 */
namespace FootballManagement
{
    public enum RankingRule
    {
        Points = 1,
        GoalDifference,
        Goals,
        GoalsAway,
        DisciplinaryRecord,
        Random
    }
}
