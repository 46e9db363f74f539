/*
 * Serializable record tying a player id to a team id, with coach, team and fans satisfaction
 * scores. Each property reads or writes the matching field of a private struct. Because the
 * constructor argument is a struct, it is copied in, and later edits to the caller's struct do not
 * reach this object.
 */
using System;
using UnityEngine;

namespace FootballManagement
{
    [Serializable]
    public class PlayerTeamStatsData
    {
        [Serializable]
        public struct PlayerTeamStatsDataInfo
        {
            public int playerId;
            public int teamId;
            public int coachSatisfaction;
            public int teamSatisfaction;
            public int fansSatisfaction;
        }

        /// <summary>
        /// Value-type storage, so each setter changes this field in place and nothing else.
        /// </summary>
        PlayerTeamStatsDataInfo info;

        public PlayerTeamStatsData(PlayerTeamStatsDataInfo init)
        {
            info = init;
        }

        public int PlayerId
        {
            get { return info.playerId; }
            set
            {
                info.playerId = value;
            }
        }

        public int TeamId
        {
            get { return info.teamId; }
            set
            {
                info.teamId = value;

            }
        }

        public int CoachSatisfaction
        {
            get { return info.coachSatisfaction; }
            set
            {
                info.coachSatisfaction = value;
            }
        }
        public int TeamSatisfaction
        {
            get { return info.teamSatisfaction; }
            set
            {
                info.teamSatisfaction = value;
            }
        }
        public int FansSatisfaction
        {
            get { return info.fansSatisfaction; }
            set
            {
                info.fansSatisfaction = value;
            }
        }
    }
}
