/*
 * Holds one phase of a competition instance as a list of groups plus a status. It also gives the
 * queries that pick teams out of group rankings. Most pickers walk the rankings row by row: each
 * pass takes the team at one rank from every group in group order, then moves to the next rank. A
 * pass that finds no group with a team at that rank ends the loop. Group numbers passed in from
 * outside are 1-based.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FootballManagement
{
    public struct CompetitionInstancePhaseData
    {
        public List<CompetitionInstanceGroup> groups;
        public CompetitionStatus status;
        /// <summary>
        /// Counts ranking rows, not match participants, so a group with matches but an empty
        /// ranking adds 0.
        /// </summary>
        public int NumTeams
        {
            get
            {
                int numTeams = 0;
                for (int i = 0; i < groups.Count; i++)
                {
                    numTeams += groups[i].ranking.Count;
                }
                return numTeams;
            }
        }
        /// <summary>
        /// Adds both sides of every match with no filtering. A team appears once per match it
        /// plays, and zero ids are kept too.
        /// </summary>
        public List<TeamId> TeamsIds
        {
            get
            {
                List<TeamId> ret = new List<TeamId>();
                for (int i = 0; i < groups.Count; i++)
                {
                    for (int j = 0; j < groups[i].matches.Count; j++)
                    {
                        MatchData match = groups[i].matches[j];
                        ret.Add(match.homeTeamId);
                        ret.Add(match.awayTeamId);
                    }
                }
                return ret;
            }
        }
        /// <summary>
        /// groupNum is 1-based: 1 reads groups[0]. It needs a non-empty ranking in that group.
        /// </summary>
        public TeamId GetGroupWinnerId(int groupNum)
        {
            return groups[groupNum - 1].ranking[0].teamId;
        }
        /// <summary>
        /// Merges the winner lists of all groups in group order. Each group's list goes through
        /// AddRangeIfNew instead of a plain AddRange.
        /// </summary>
        public List<TeamId> WinnersIds
        {
            get
            {
                List<TeamId> ret = new List<TeamId>();
                for (int i = 0; i < groups.Count; i++)
                {
                    List<TeamId> groupWinners = groups[i].WinnersIds;
                    ret.AddRangeIfNew(groupWinners);
                }
                return ret;
            }
        }
        public List<TeamId> LoosersIds {
            get
            {
                List<TeamId> ret = new List<TeamId>();
                for (int i = 0; i < groups.Count; i++)
                {
                    ret.AddRangeIfNew(groups[i].LoosersIds);
                }
                return ret;
            }
        }
        /// <summary>
        /// Interleaves by rank. With group A of 3 and group B of 2, the order is A1,B1,A2,B2,A3.
        /// Uneven groups just stop adding once they run out.
        /// </summary>
        public List<TeamId> GetTeamsByRankInAllGroups()
        {
            List<TeamId> teamIds = new List<TeamId>();
            int rank = 0;
            bool foundTeam = false;
            while (!foundTeam)
            {
                foundTeam = true;
                for (int i = 0; i < groups.Count; i++)
                {
                    if (groups[i].ranking.Count > rank)
                    {
                        foundTeam = false;
                        teamIds.Add(groups[i].ranking[rank].teamId);
                    }
                }
                rank++;
            }
            return teamIds;
        }

        /// <summary>
        /// Takes the rows from rank numTeamsToSkipPerGroup through skip+get-1, still interleaved.
        /// For example, skip 1 and get 2 gives all second-placed teams, then all third-placed
        /// teams. The loop also ends early if a row finds no team.
        /// </summary>
        public List<TeamId> GetTeamsByRankInAllGroups(int numTeamsToSkipPerGroup, int numTeamsToGetPerGroup)
        {
            List<TeamId> teamIds = new List<TeamId>();
            int rank = numTeamsToSkipPerGroup;
            bool foundTeam = false;
            while ((!foundTeam) && (rank < numTeamsToGetPerGroup + numTeamsToSkipPerGroup))
            {
                foundTeam = true;
                for (int i = 0; i < groups.Count; i++)
                {
                    if (groups[i].ranking.Count > rank)
                    {
                        foundTeam = false;
                        teamIds.Add(groups[i].ranking[rank].teamId);
                    }
                }
                rank++;
            }
            return teamIds;
        }

        /// <summary>
        /// Takes the bottom numTeamsToGetPerGroup of each group, from the highest of those rows
        /// down to the last place. For a group of 4 with n=2, that is index 2 and then index 3 in
        /// each group. A group with fewer than n teams skips the rows that would index below 0, so
        /// its teams line up with the bottom rows.
        /// </summary>
        public List<TeamId> GetLastTeamsByRankInAllGroups(int numTeamsToGetPerGroup)
        {

            List<TeamId> teamIds = new List<TeamId>();
            for (int rank = 0; rank < numTeamsToGetPerGroup; rank++)
            {
                for (int i = 0; i < groups.Count; i++)
                {
                    if (groups[i].ranking.Count - numTeamsToGetPerGroup + rank >= 0)
                    {
                        teamIds.Add(groups[i].ranking[groups[i].ranking.Count - numTeamsToGetPerGroup + rank].teamId);
                    }
                }
            }
            return teamIds;
        }

        /// <summary>
        /// Walks upward from the bottom after leaving out numTeamsToSkipPergroup last places. With
        /// 5 teams, skip 1 and get 2, it reads index 3 and then index 2. The order is bottom-up,
        /// the reverse of GetLastTeamsByRankInAllGroups.
        /// </summary>
        public List<TeamId> GetLastTeamsByRankInAllGroupsSkipping(int numTeamsToGetPerGroup, int numTeamsToSkipPergroup)
        {

            List<TeamId> teamIds = new List<TeamId>();
            int rowNum = 0;
            bool foundTeam = false;
            while ((!foundTeam) && (rowNum < numTeamsToGetPerGroup))
            {
                foundTeam = true;
                for (int i = 0; i < groups.Count; i++)
                {
                    if (groups[i].ranking.Count >= rowNum + numTeamsToSkipPergroup + 1)
                    {
                        foundTeam = false;
                        teamIds.Add(groups[i].ranking[groups[i].ranking.Count - rowNum - numTeamsToSkipPergroup - 1].teamId);
                    }
                }
                rowNum++;
            }
            return teamIds;
        }
        /// <summary>
        /// Takes every rank from numTeamsToSkipPerGroup to the end of the longest group,
        /// interleaved by rank.
        /// </summary>
        public List<TeamId> GetAllTeamsByRankInAllGroups(int numTeamsToSkipPerGroup)
        {
            List<TeamId> teamIds = new List<TeamId>();
            int rank = numTeamsToSkipPerGroup;
            bool foundTeam = false;
            while (!foundTeam)
            {
                foundTeam = true;
                for (int i = 0; i < groups.Count; i++)
                {
                    if (groups[i].ranking.Count > rank)
                    {
                        foundTeam = false;
                        teamIds.Add(groups[i].ranking[rank].teamId);
                    }
                }
                rank++;
            }
            return teamIds;
        }
        /// <summary>
        /// Like GetAllTeamsByRankInAllGroups, but a group only gives ranks below Count minus
        /// numTeamsToLeavePerGroup. For example, with 5 teams, skip 1 and leave 1, it gives indices
        /// 1, 2 and 3. If leave is at least the size of every group, no team qualifies and the
        /// result is empty.
        /// </summary>
        public List<TeamId> GetAllTeamsByRankInAllGroupsLeaving(int numTeamsToSkipPerGroup, int numTeamsToLeavePerGroup)
        {
            List<TeamId> teamIds = new List<TeamId>();
            int rank = numTeamsToSkipPerGroup;
            bool foundTeam = false;
            while (!foundTeam)
            {
                foundTeam = true;
                for (int i = 0; i < groups.Count; i++)
                {
                    if (groups[i].ranking.Count - numTeamsToLeavePerGroup > rank)
                    {
                        foundTeam = false;
                        teamIds.Add(groups[i].ranking[rank].teamId);
                    }
                }
                rank++;
            }
            return teamIds;
        }
        /// <summary>
        /// Produces the same list as GetAllTeamsByRankInAllGroups for the same argument.
        /// </summary>
        public List<TeamId> GetTeamsByRankInAllGroups(int numTeamsToSkipPerGroup)
        {
            List<TeamId> teamIds = new List<TeamId>();
            int rank = numTeamsToSkipPerGroup;
            bool foundTeam = false;

            while (!foundTeam)
            {
                foundTeam = true;
                for (int i = 0; i < groups.Count; i++)
                {
                    if (groups[i].ranking.Count > rank)
                    {
                        foundTeam = false;
                        teamIds.Add(groups[i].ranking[rank].teamId);
                    }
                }
                rank++;
            }
            return teamIds;
        }
        /// <summary>
        /// Unlike the rank-interleaved pickers, this adds each group's top teams as one block:
        /// group 1's top n, then group 2's. GetRange throws when a group has fewer than
        /// numWinnersPerGroup ranked teams.
        /// </summary>
        public List<TeamId> GetTopRankedTeamIdsInEachGroup(int numWinnersPerGroup)
        {
            List<TeamId> winnerIds = new List<TeamId>();
            for (int i = 0; i < groups.Count; i++)
            {
                List<TeamId> teamsIdsByRank = groups[i].TeamsIdsByRank;
                winnerIds.AddRange(teamsIdsByRank.GetRange(0, numWinnersPerGroup));
            }
            return winnerIds;
        }
        /// <summary>
        /// groupNum is 1-based. The week counts as complete when no match of that group in that
        /// week is still open. A week with no matches therefore returns true.
        /// </summary>
        public bool GroupWeekIsComplete(int groupNum, WeekOfYear weekOfYear)
        {
            for (int i = 0; i < groups[groupNum - 1].matches.Count; i++)
            {
                MatchData match = groups[groupNum - 1].matches[i];
                if ((match.open) && (match.calendarTime == weekOfYear))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
