/*
 * Splits team goals into regular and penalty goals; totalGoals sums them, so 2 regular and 3
 * penalty goals give 5.
 */
using UnityEngine;

namespace MatchDataConverter
{
    public class FootballTeamMatchPerformance
    {
        public int regularGoals;
        public int penaltyGoals;
        public int totalGoals { get { return regularGoals + penaltyGoals; } }

    }
}
