/*
 * Accumulates one player's results in one match: counts of successful actions, goals, assists and
 * cards, distance maxima and totals, and the individual pass, shot and assist distances.
 * SimToDbConverter copies these into a management record.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MatchDataConverter
{
    public class FootballPlayerMatchPerformance
    {

        public float score;
        public int xp;
        public int successfulPass;
        public int successfulTackle;
        public int successfulDribbling;
        public int goal;
        public int assist;
        public float maxGoalDistance;
        public float maxPassDistance;
        public float maxAssistDistance;
        public float totGoalDistance;
        public float totPassDistance;
        public float totAssistDistance;
        public List<float> assistDistances;
        public List<float> passDistances;
        public List<float> shootDistances;
        public int yellowCard;
        public int redCard;
        public int playedActions;

        public float skipTime = -1;

        /// <summary>
        /// Played actions minus every success, clamped at 0; cards are not subtracted. For example,
        /// 10 played with 2 goals, 1 assist, 3 passes, 1 dribble and 1 tackle gives 2, and more
        /// successes than played actions gives 0.
        /// </summary>
        public int failedActions { get { return Mathf.Max(0, playedActions - goal - assist - successfulPass - successfulDribbling - successfulTackle); } }

        /// <summary>
        /// The lists are created here so callers can Add to them at once, and ToArray in
        /// SimToDbConverter works on a new instance.
        /// </summary>
        public FootballPlayerMatchPerformance()
        {

            assistDistances = new List<float>();
            passDistances = new List<float>();
            shootDistances = new List<float>();

        }

    }
}
