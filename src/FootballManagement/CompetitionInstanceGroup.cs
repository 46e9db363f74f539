/*
 * Holds one group of a competition instance: its matches, its ranking rows and its winner and
 * loser id lists. The ranking list order is the standing, so position i is rank i + 1. Rank
 * lookups and rank sorting read that order directly. Team-id sets are rebuilt from the match list
 * on every call, and the week queries scan match calendar times. Properties that return lists
 * build a new list on each call, so callers can change the result without touching the group.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FootballManagement
{
    public struct CompetitionInstanceGroup
    {
        public List<MatchData> matches;
        public List<RankingData> ranking;
        public List<TeamId> winnerIds;
        public List<TeamId> loosersIds;

        /// <summary>
        /// Returns a copy, so adding to or removing from the result leaves winnerIds unchanged.
        /// </summary>
        public List<TeamId> WinnersIds { get { return new List<TeamId>(winnerIds); } }
        public List<TeamId> LoosersIds { 
            get {
                if ( loosersIds == null)
                {
                    Debug.Log("null loosersIds");
                }
                return new List<TeamId>(loosersIds);
            } 
        }
        public List<TeamId> TeamsIdsByRank
        {
            get
            {
                List<TeamId> ret = new List<TeamId>();
                for (int i = 0; i < ranking.Count; i++)
                {
                    ret.Add(ranking[i].teamId);
                }
                return ret;
            }
        }
        /// <summary>
        /// Returns a 1-based position: the first ranking row gives 1. Returns 0 when the team has
        /// no row, so 0 can be tested as "not ranked".
        /// </summary>
        public int TeamRankingPosition(TeamId teamId)
        {
            for (int i = 0; i < ranking.Count; i++)
            {
                if (ranking[i].teamId == teamId)
                {
                    return i + 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Entries whose teamId is 0 are left out. Each team appears under several matches, and
        /// those repeats go through AddIfNew rather than a plain Add.
        /// </summary>
        public List<TeamId> AllTeamsCompleteIds
        {
            get
            {
                List<TeamId> ret = new List<TeamId>();
                for (int i = 0; i < matches.Count; i++)
                {
                    MatchData match = matches[i];
                    if (match.homeTeamId.teamId != 0) { ret.AddIfNew(match.homeTeamId); }
                    if (match.awayTeamId.teamId != 0) { ret.AddIfNew(match.awayTeamId); }
                }
                return ret;
            }
        }
        /// <summary>
        /// Same scan as AllTeamsCompleteIds, but it collects the raw int teamId instead of the full
        /// TeamId.
        /// </summary>
        public List<int> AllTeamsIds
        {
            get
            {
                List<int> ret = new List<int>();
                for (int i = 0; i < matches.Count; i++)
                {
                    MatchData match = matches[i];
                    if (match.homeTeamId.teamId != 0) { ret.AddIfNew(match.homeTeamId.teamId); }
                    if (match.awayTeamId.teamId != 0) { ret.AddIfNew(match.awayTeamId.teamId); }
                }
                return ret;
            }
        }

        /// <summary>
        /// Loads Team objects for the whole ranking and then keeps only those in teams. Each kept
        /// team holds its rank in the full group, so ranks can have gaps. For example, with ranking
        /// A,B,C,D and teams {B,D}, the result is (B,2),(D,4). Matching uses Team equality through
        /// List.Contains.
        /// </summary>
        public List<TeamRank> SortTeamsByRank(List<Team> teams)
        {
            List<TeamRank> ret = new List<TeamRank>();
            List<TeamId> teamsIdsByRank = TeamsIdsByRank;
            List<Team> teamsByRank = ManagementDataManager.GetInstance().GetTeamsByIds(teamsIdsByRank, TeamNotFoundReaction.LoadTeamsAsset);
            
            for (int i = 0; i < teamsByRank.Count; i++)
            {
                Team team = teamsByRank[i];
                if (teams.Contains(team))
                {
                    ret.Add(new TeamRank(team, i + 1));
                }
            }
            return ret;
        }

        /// <summary>
        /// Works like SortTeamsByRank but on ids, with no data-manager lookup. Ranks still come
        /// from the full group ranking.
        /// </summary>
        public List<TeamIdRank> SortTeamsIdsByRank(List<TeamId> teams)
        {
            List<TeamIdRank> ret = new List<TeamIdRank>();
            List<TeamId> teamsIdsByRank = TeamsIdsByRank;

            for (int i = 0; i < teamsIdsByRank.Count; i++)
            {
                TeamId team = teamsIdsByRank[i];
                if (teams.Contains(team))
                {
                    ret.Add(new TeamIdRank(team, i + 1));
                }
            }
            return ret;
        }
        /// <summary>
        /// Starts from matches[0], so matches must not be empty. It keeps the greatest calendarTime
        /// by comparing with WeekOfYear's &gt; operator.
        /// </summary>
        public WeekOfYear GetLastMatchWeekOfYear()
        {
            WeekOfYear weekOfYear = matches[0].calendarTime;
            for (int i = 1; i < matches.Count; i++)
            {
                MatchData match = matches[i];
                if (match.calendarTime > weekOfYear)
                {
                    weekOfYear = match.calendarTime;
                }
            }
            return weekOfYear;
        }
        
        /// <summary>
        /// Collects the weeks of this team's matches in ascending order and picks the one after
        /// which numMatches matches remain. For example, with 6 weeks and numMatches 2, the index
        /// is 6-1-2=3, the fourth week. If numMatches is too large, the index is clamped to 0, the
        /// first week. A team with no matches makes the list empty, and weeks[0] then throws.
        /// </summary>
        public WeekOfYear GetWeekWithNumMatchesLeft(TeamId teamId, int numMatches)
        {
            List<WeekOfYear> weeks = new List<WeekOfYear>();
            for (int i = 0; i < matches.Count; i++)
            {
                MatchData match = matches[i];
                if (match.homeTeamId == teamId || match.awayTeamId == teamId)
                {
                    weeks.Add(match.calendarTime);
                }
            }
            weeks.Sort((w1, w2) => w1.CompareTo(w2));
            int weekNumber = Mathf.Max(0, weeks.Count - 1 - numMatches);
            return weeks[weekNumber];
        }


    }
}
