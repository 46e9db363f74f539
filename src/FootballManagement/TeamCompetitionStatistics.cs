/*
 * Serializable record of one team's result in one competition and year. It stores both string ids
 * and object references for the team and the competition, and its properties pass straight through
 * to a private struct copied in at construction.
 */
using System;
using UnityEngine;

namespace FootballManagement
{
    [Serializable]
    public class TeamCompetitionStatistics
    {
        [Serializable]
        public struct TeamCompetitionStatisticsInfo
        {
            public string teamId;
            public TeamData team;
            /// <summary>
            /// Stored as eventId but exposed through the CompetitionId property.
            /// </summary>
            public string eventId;
            public CompetitionData competition;
            public int year;
            /// <summary>
            /// Nothing in this type keeps the string ids consistent with the team and competition
            /// objects stored beside them.
            /// </summary>
            public int result;
        }

        TeamCompetitionStatisticsInfo info;

        public TeamCompetitionStatistics(TeamCompetitionStatisticsInfo init)
        {
            info = init;
        }

        public string TeamId
        {
            get { return info.teamId; }
            set
            {
                info.teamId = value;
            }
        }

        public TeamData Team
        {
            get { return info.team; }
            set
            {
                info.team = value;
            }
        }

        public string CompetitionId
        {
            get { return info.eventId; }
            set
            {
                info.eventId = value;
            }
        }

        public CompetitionData Competition
        {
            get { return info.competition; }
            set
            {
                info.competition = value;
            }
        }

        public int Year
        {
            get { return info.year; }
            set
            {
                info.year = value;
            }
        }

        public int Result
        {
            get { return info.result; }
            set
            {
                info.result = value;
            }
        }
    }
}
