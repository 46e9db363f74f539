/*
 * Per-player statistics for one game-mode category, held as a value type. Counters and best
 * distances can be merged with +, and the vote average falls back to a stored value when no votes
 * are counted.
 */
using UnityEngine;
using MathUtility;

namespace FootballManagement {
    public struct PlayerCategoryStatistics {
        
        public GameModeCategory category;
        public int playerId;
        public int caps;
        public int goals;
        public int triples;
        public int passes;
        public int assists;
        public int tackles;
        public int manOfTheMatch;
        public float goalDistance;
        public float passDistance;
        public float totVotes; //For average?
        public int numVotes;
        public float oldAverageVote; //We just roll it over

        /// <summary>
        /// Sets the category and player id and zeroes every counter, distance and vote field.
        /// </summary>
        public PlayerCategoryStatistics(GameModeCategory category, int playerId) {
            this.category = category;
            this.playerId = playerId;
            this.caps = 0;
            this.goals = 0;
            this.triples = 0;
            this.passes = 0;
            this.assists = 0;
            this.tackles = 0;
            this.manOfTheMatch = 0;
            this.goalDistance = 0;
            this.passDistance = 0;
            this.totVotes = 0;
            this.numVotes = 0;
            this.oldAverageVote = 0;
        }

        public float GoalDistanceRounded => MathUtility.MathUtility.RoundTo(goalDistance, 1);
        public float PassDistanceRounded => MathUtility.MathUtility.RoundTo(passDistance, 1);

        /// <summary>
        /// With no votes counted, this returns oldAverageVote instead of dividing by zero;
        /// otherwise it is the mean of the counted votes, e.g. totVotes 20 over numVotes 4 gives 5.
        /// </summary>
        public float AverageVote => numVotes == 0 ? oldAverageVote : (totVotes / numVotes);
        public float AverageVoteRounded => MathUtility.MathUtility.RoundTo(AverageVote, 1);


        /// <summary>
        /// Counts and vote totals are summed, so the merged AverageVote weights each side by its
        /// vote count. Distances keep the larger value, so they hold a best, not a sum.
        /// oldAverageVote is the plain mean, e.g. 6 and 8 give 7. playerId comes from s1, and
        /// category is left at its default.
        /// </summary>
        public static PlayerCategoryStatistics operator +(PlayerCategoryStatistics s1, PlayerCategoryStatistics s2) => new PlayerCategoryStatistics() {
           playerId = s1.playerId,
           caps = s1.caps + s2.caps,
           goals = s1.goals + s2.goals,
           triples = s1.triples + s2.triples,
           passes = s1.passes + s2.passes,
           assists = s1.assists + s2.assists,
           tackles = s1.tackles + s2.tackles,
           manOfTheMatch = s1.manOfTheMatch + s2.manOfTheMatch,
           goalDistance = Mathf.Max(s1.goalDistance, s2.goalDistance),
           passDistance = Mathf.Max(s1.passDistance, s2.passDistance),
           totVotes = s1.totVotes + s2.totVotes,
           numVotes = s1.numVotes + s2.numVotes,
           oldAverageVote = (s1.oldAverageVote + s2.oldAverageVote) / 2f
        };
    }
}
