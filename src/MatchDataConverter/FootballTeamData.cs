/*
 * Describes one simulator team: identity, the FirstLegGoals code, players, skills and match
 * performance. Players, Skill and Performance are created at construction, so a new team always
 * has them. The lookups are linear scans over Players that stop at the first hit.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MatchDataConverter
{
    public class FootballTeamData
    {
        public int ID;
        public string Name;
        /// <summary>
        /// Set by ConvertMatchData: -1 for DifferentGoals, -2 for AnyResult, otherwise the team's
        /// real first-leg goals.
        /// </summary>
        public int FirstLegGoals;

        public List<FootballPlayerData> Players = new List<FootballPlayerData>();
        public FootballTeamSkillData Skill = new FootballTeamSkillData();
        public FootballTeamMatchPerformance Performance = new FootballTeamMatchPerformance();

        /// <summary>
        /// Any type other than CPU counts as human, so both LocalHuman and RemoteHuman count; an
        /// empty list gives false.
        /// </summary>
        public bool HasHumanPlayers
        {
            get
            {
                for (int i = 0; i < Players.Count; i++)
                {
                    if (Players[i].Type != FootballPlayerType.CPU)
                        return true;
                }
                return false;
            }
        }

        public bool HasCpuPlayers
        {
            get
            {
                for (int i = 0; i < Players.Count; i++)
                {
                    if (Players[i].Type == FootballPlayerType.CPU)
                        return true;
                }
                return false;
            }
        }

        public bool HasLocalHumanPlayer
        {
            get
            {
                for (int i = 0; i < Players.Count; i++)
                {
                    if (Players[i].Type == FootballPlayerType.LocalHuman)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Returns the first LocalHuman in list order, or null if there is none.
        /// </summary>
        public FootballPlayerData GetLocalHumanPlayer()
        {
            for (int i = 0; i < Players.Count; i++)
            {
                if (Players[i].Type == FootballPlayerType.LocalHuman)
                    return Players[i];
            }
            return null;
        }

        /// <summary>
        /// Returns the first player with that ID, or null. IDs come from hash codes, so if two
        /// players share one, the earlier player is returned.
        /// </summary>
        public FootballPlayerData GetPlayerByID(int id)
        {
            for (int i = 0; i < Players.Count; i++)
            {
                if (Players[i].ID == id)
                    return Players[i];
            }
            return null;
        }
    }
}
