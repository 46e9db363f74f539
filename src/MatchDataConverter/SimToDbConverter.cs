/*
 * Copies a simulator player performance into a new management PlayerMatchPerformance: counts,
 * distance maxima, score, xp and the three distance lists as arrays. The miss counts are fixed at
 * 0 and manOfTheMatch at false, and the total distances and skipTime are not carried over.
 */
using UnityEngine;

namespace MatchDataConverter
{
    public static class SimToDbConverter
    {

        public static FootballManagement.PlayerMatchPerformance ConvertPlayerPerformance(FootballPlayerMatchPerformance simPlayerPerformance)
        {

            FootballManagement.PlayerMatchPerformance dbPlayerPerformance;

            dbPlayerPerformance =  new FootballManagement.PlayerMatchPerformance();
            dbPlayerPerformance.playedActions = simPlayerPerformance.playedActions;
            // This is the derived, clamped value, not a stored counter.
            dbPlayerPerformance.failedActions = simPlayerPerformance.failedActions;
            // One red card or more marks the player as removed; yellow cards are not carried over.
            dbPlayerPerformance.removedFromPlay = simPlayerPerformance.redCard > 0;
            dbPlayerPerformance.numGoals = simPlayerPerformance.goal;
            dbPlayerPerformance.numAssists = simPlayerPerformance.assist;
            dbPlayerPerformance.playedPasses = simPlayerPerformance.successfulPass;
            // Misses are always 0 here; failures reach the record only through failedActions.
            dbPlayerPerformance.missPasses = 0;
            dbPlayerPerformance.playedTackles = simPlayerPerformance.successfulTackle;
            dbPlayerPerformance.missTackles = 0;
            dbPlayerPerformance.playedDribblings = simPlayerPerformance.successfulDribbling;
            dbPlayerPerformance.missDribblings = 0;
            dbPlayerPerformance.maxGoalDistance = simPlayerPerformance.maxGoalDistance;
            dbPlayerPerformance.maxAssistDistance = simPlayerPerformance.maxAssistDistance;
            dbPlayerPerformance.maxPassageDistance = simPlayerPerformance.maxPassDistance;
            dbPlayerPerformance.score = simPlayerPerformance.score;

            dbPlayerPerformance.gainedXp = simPlayerPerformance.xp;

            // Always false in this conversion.
            dbPlayerPerformance.manOfTheMatch = false;

            // ToArray copies the lists, so later additions to the simulator lists do not show in
            // the record.
            dbPlayerPerformance.assistDistances = simPlayerPerformance.assistDistances.ToArray();
            dbPlayerPerformance.passDistances = simPlayerPerformance.passDistances.ToArray();
            dbPlayerPerformance.shootDistances = simPlayerPerformance.shootDistances.ToArray();

            return dbPlayerPerformance;
        }
    }
}
