/*
 * Holds a player's longest goal, receive and assist distances, fixed at construction.
 * DbToSimConverter uses Mathf.Infinity where it has no stored value.
 */
using UnityEngine;

namespace MatchDataConverter
{
    public class FootballPlayerRecords
    {
        public readonly float longestGoalDistance;
        public readonly float longestReceiveDistance;
        public readonly float longestAssistDistance;

        public FootballPlayerRecords(float maxGoalDist, float maxReceiveDist, float maxAssistDist)
        {
            longestGoalDistance = maxGoalDist;
            longestReceiveDistance = maxReceiveDist;
            longestAssistDistance = maxAssistDist;
        }
    }
}
