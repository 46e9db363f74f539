/*
 * Serializable container that only declares a nested struct of per-team, per-competition tallies:
 * caps, goals, passes, assists, votes and distances. The outer class holds no data of its own.
 */
using System;
using UnityEngine;

namespace FootballManagement
{
    [Serializable]
    public class TeamCompetitionResultData
    {
        [Serializable]
        public struct TeamCompetitionResultDataInfo
        {
            public int teamId; // HashCode generated at init time
            public int competitionId; // HashCode generated at init time

            public int caps;
            public int goals;
            public int triples;
            public int passes;
            public int assists;
            public int manOfTheMatch;
            public float goalDistance;
            public float passDistance;
            public float totVotes;
            public int numVotes;
        }
    }
}
