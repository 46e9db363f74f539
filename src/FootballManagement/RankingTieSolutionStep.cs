/*
 * Single tie-break steps: score, direct-match and whole-competition goal measures, and a final
 * coin toss; numbered from 1.
 */
namespace FootballManagement
{
    public enum RankingTieSolutionStep
    {
        Score = 1,
        DirectMatchesScore,
        DirectMatchesGoalDifference,
        CompetitionGoalDifference,
        CompetitionGoals,
        DirectMatchesGoals,
        DirectAwayMatchesGoals,
        CompetitionAwayMatchesGoals,
        CoinToss
    }
}
