/*
 * Finds and plays dated matches held in the running phases of ManagementDataManager's competition
 * instances. It also answers queries about which matches and competition phases given teams take
 * part in during a year. ScheduleMatches and PlayMatchesOfCompetitionInstance hand matches to
 * MatchPlayer, holding back a week's matches whenever one of them involves the main player. The
 * query methods build Match wrappers or TeamCompetitionCap records with 1-based phase, group and
 * match numbers taken from positions in the instance data.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace FootballManagement
{
    //Class for schedule matches that are currently being played
    public static class MatchesScheduler
    {
        /// <summary>
        /// Collects open matches dated on or before calendarTime from Running phases of Running
        /// instances, skipping friendly competitions unless scheduleFriendly is set. Matches dated
        /// strictly earlier are played at once in date order. Matches dated exactly calendarTime
        /// are all played only if none involves the main player; otherwise none of them is played.
        /// Returns the number of this-week matches involving the main player, where 0 means the
        /// week was played out.
        /// </summary>
        public static int ScheduleMatches(WeekOfYear calendarTime, bool scheduleFriendly)
        {
            ManagementDataManager managementData = ManagementDataManager.GetInstance();

            List<Match> sortedAndRunnableMatches = new List<Match>();
            List<Match> matchesThatShouldBeTooOldsForCalendarIfFriendlyAreMatches = new List<Match>();

            //Look for matches that are running
            foreach (KeyValuePair<int, CompetitionInstanceData> entry in managementData.GetCompetitionsInstances())
            {
                if (entry.Value.ID == "TORMETROWorldCup_inst_year_19") Debug.Log("***");
                if (entry.Value.Status == CompetitionStatus.Running)
                {
                    List<CompetitionInstancePhaseData> curPhases = new List<CompetitionInstancePhaseData>();
                    entry.Value.GetPhases(ref curPhases);
                    for (int i = 0; i < curPhases.Count; i++)         //A competition has several phases. Each one can be a level in a knockout competition, a final, a league, etc.
                    {
                        CompetitionInstancePhaseData phase = curPhases[i];
                        if (phase.status == CompetitionStatus.Running)
                        {
                            for (int j = 0; j < phase.groups.Count; j++)
                                for (int k = 0; k < phase.groups[j].matches.Count; k++)
                                {
                                    // Matches dated after calendarTime are left for a later call.
                                    if (phase.groups[j].matches[k].calendarTime <= calendarTime)
                                    {
                                        Match match = new Match();
                                        match.competition = entry.Value;
                                        match.phaseNum = i + 1;
                                        match.matchData = phase.groups[j].matches[k];
                                        match.matchNum = k + 1;
                                        match.groupNum = j + 1;
                                        MatchData phaseMatch = phase.groups[j].matches[k];
                                        // Only open matches are kept; for any other match the
                                        // Match wrapper built above is discarded.
                                        if (phaseMatch.open)
                                        {
                                            if(scheduleFriendly || match.competition.Competition.Type != CompetitionType.Friendly)
                                            {
                                                // Matches dated before this week are overdue and go
                                                // to the first list; matches of exactly this week go
                                                // to the second.
                                                if(phase.groups[j].matches[k].calendarTime < calendarTime)
                                                {
                                                    matchesThatShouldBeTooOldsForCalendarIfFriendlyAreMatches.Add(match);
                                                } else
                                                {
                                                    sortedAndRunnableMatches.Add(match);
                                                }
                                            }
                                        }
                                    }
                                }
                        }
                    }
                }
            }

            // Overdue matches are played oldest first, so a week 10 match comes before a week 11
            // match, and all of them before any match of the current week.
            matchesThatShouldBeTooOldsForCalendarIfFriendlyAreMatches.Sort((m1, m2) => { return m1.matchData.calendarTime.CompareTo(m2.matchData.calendarTime); });

            for (int k = 0; k < matchesThatShouldBeTooOldsForCalendarIfFriendlyAreMatches.Count; k++)
            {
                MatchPlayer.GetInstance().PlayMatch(matchesThatShouldBeTooOldsForCalendarIfFriendlyAreMatches[k]);
            }

            List<Match> matchesThatShouldBeRunnedForCalendar = new List<Match>();

            for (int k = 0; k <sortedAndRunnableMatches.Count; k++)
            {
                Match match = sortedAndRunnableMatches[k];
                // Keeps the current-week matches that involve the main player.
                if(match.matchData.calendarTime == calendarTime)
                {
                    if(match.MainPlayerInMatch())
                    {
                        matchesThatShouldBeRunnedForCalendar.Add(match);
                    }
                }
            }

            // A single main-player match holds back the whole week, including matches between
            // other teams.
            if(matchesThatShouldBeRunnedForCalendar.Count == 0)
            {
                for (int k = 0; k < sortedAndRunnableMatches.Count; k++)
                {
                    Match match = sortedAndRunnableMatches[k];
                    MatchPlayer.GetInstance().PlayMatch(match);
                }
            }

            return matchesThatShouldBeRunnedForCalendar.Count;

        }

        /// <summary>
        /// Applies the same main-player rule as ScheduleMatches, but only to one 1-based phase of
        /// one instance and to open matches dated exactly calendarTime. Earlier matches are not
        /// played here, and nothing is returned.
        /// </summary>
        public static void PlayMatchesOfCompetitionInstance(CompetitionInstanceData competInst, int phaseNum, WeekOfYear calendarTime)
        {
            List<Match> matchesOfPhase = new List<Match>();

            //Look for matches that are running
            if (competInst.Status == CompetitionStatus.Running)
            {
                CompetitionInstancePhaseData phase = competInst.GetPhase(phaseNum);
                if (phase.status == CompetitionStatus.Running)
                {
                        for (int j = 0; j < phase.groups.Count; j++)
                            for (int k = 0; k < phase.groups[j].matches.Count; k++)
                            {
                                if (phase.groups[j].matches[k].calendarTime == calendarTime)
                                {
                                    Match match = new Match();
                                    match.competition = competInst;
                                    match.phaseNum = phaseNum;
                                    match.matchData = phase.groups[j].matches[k];
                                    match.matchNum = k + 1;
                                    match.groupNum = j + 1;
                                    MatchData phaseMatch = phase.groups[j].matches[k];
                                    if (phaseMatch.open)
                                    {
                                            {
                                                matchesOfPhase.Add(match);
                                            }
                                        
                                    }
                                }
                            }
                }
                List<Match> matchesToPlayerNotify = new List<Match>();
                for (int i = 0; i < matchesOfPhase.Count; i++)
                {
                    Match match = matchesOfPhase[i];
                    if (match.MainPlayerInMatch())
                    {
                        matchesToPlayerNotify.Add(match);
                        
                    }
                }

                if (matchesToPlayerNotify.Count == 0)
                {
                    for (int i = 0; i < matchesOfPhase.Count; i++)
                    {
                        Match match = matchesOfPhase[i];
                        MatchPlayer.GetInstance().PlayMatch(match);
                    }
                }
            }
        }

        /// <summary>
        /// True when any listed match belongs to the same competition, compared by HashCode, and
        /// has the same phase number.
        /// </summary>
        static bool MatchIsInSameCompetitionPhase(Match match, List<Match> matches)
        {
            for (int i = 0; i < matches.Count; i++)
            {
                if(match.competition.HashCode == matches[i].competition.HashCode && match.phaseNum == matches[i].phaseNum)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Converts the teams to their complete ids and delegates to the id overload.
        /// </summary>
        public static List<Match> GetTeamsMatchesInYear(int year, List<Team> teams)
        {
            List<TeamId> teamsIds = new List<TeamId>();
            for (int i = 0; i < teams.Count; i++)
            {
                teamsIds.Add(teams[i].Data.CompleteId);
            }
            return GetTeamsMatchesInYear(year, teamsIds);
        }

        /// <summary>
        /// Returns every match in year played by any of the given teams, taken from instances that
        /// are past Uninitialized and fully simulated, and only from phases past Uninitialized.
        /// Matches appear in iteration order of instances, phases, groups and matches; no sort is
        /// done.
        /// </summary>
        public static List<Match> GetTeamsMatchesInYear(int year, List<TeamId> teamsIds)
        {
            ManagementDataManager managementData = ManagementDataManager.GetInstance();

            List<Match> sortedMatches = new List<Match>();

            //Look for matches that are running
            foreach (KeyValuePair<int, CompetitionInstanceData> entry in managementData.GetCompetitionsInstances())
            {
                CompetitionInstanceData curCompetitionInstance = entry.Value;
                // Quick-simulated instances are excluded here, unlike in
                // GetTeamsMatchesIncludingOldPhases.
                if (curCompetitionInstance.Status != CompetitionStatus.Uninitialized
                    && curCompetitionInstance.Simulation == CompetitionInstanceData.SimulationType.Complete)
                {
                    List<CompetitionInstancePhaseData> curPhases = new List<CompetitionInstancePhaseData>();
                    curCompetitionInstance.GetPhases(ref curPhases);
                    
                    for (int i = 0; i < curPhases.Count; i++)         //A competition has several phases. Each one can be a level in a knockout competition, a final, a league, etc.
                    {
                        CompetitionInstancePhaseData phase = curPhases[i];
                        if (phase.status != CompetitionStatus.Uninitialized)
                        {
                            for (int j = 0; j < phase.groups.Count; j++)
                                for (int k = 0; k < phase.groups[j].matches.Count; k++)
                                {
                                    MatchData matchData = phase.groups[j].matches[k];
                                    if (matchData.calendarTime.year == year)
                                    {
                                        if (matchData.AnyOfTeamsPlaysIt(teamsIds))
                                        {
                                            Match match = new Match();
                                            match.competition = curCompetitionInstance;
                                            match.phaseNum = i + 1;
                                            match.matchData = matchData;
                                            // Phase, group and match numbers are 1-based positions
                                            // in the instance data.
                                            match.matchNum = k + 1;
                                            match.groupNum = j + 1;
                                            sortedMatches.Add(match);
                                        }
                                    }
                                }
                        }
                    }
                }
            }

            return sortedMatches;
        }


        /// <summary>
        /// Converts the teams to their complete ids and delegates to the id overload.
        /// </summary>
        public static List<Match> GetTeamsMatchesIncludingOldPhases(int year, List<Team> teams)
        {
            List<TeamId> teamsIds = new List<TeamId>();
            for (int i = 0; i < teams.Count; i++)
            {
                teamsIds.Add(teams[i].Data.CompleteId);
            }
            return GetTeamsMatchesIncludingOldPhases(year, teamsIds);
        }

        /// <summary>
        /// Works like GetTeamsMatchesInYear but without the Complete-simulation filter. For
        /// instances still Running it also takes matches from earlier years: with year 2021, a
        /// running season's 2020 matches are included, while a completed instance contributes only
        /// its 2021 matches.
        /// </summary>
        public static List<Match> GetTeamsMatchesIncludingOldPhases(int year, List<TeamId> teamsIds)
        {
            ManagementDataManager managementData = ManagementDataManager.GetInstance();

            List<Match> sortedMatches = new List<Match>();

            //Look for matches that are running
            foreach (KeyValuePair<int, CompetitionInstanceData> entry in managementData.GetCompetitionsInstances())
            {
                CompetitionInstanceData curCompetitionInstance = entry.Value;
                if (curCompetitionInstance.Status != CompetitionStatus.Uninitialized)
                {
                    List<CompetitionInstancePhaseData> curPhases = new List<CompetitionInstancePhaseData>();
                    curCompetitionInstance.GetPhases(ref curPhases);

                    for (int i = 0; i < curPhases.Count; i++)         //A competition has several phases. Each one can be a level in a knockout competition, a final, a league, etc.
                    {
                        CompetitionInstancePhaseData phase = curPhases[i];
                        if (phase.status != CompetitionStatus.Uninitialized)
                        {
                            for (int j = 0; j < phase.groups.Count; j++)
                                for (int k = 0; k < phase.groups[j].matches.Count; k++)
                                {
                                    MatchData matchData = phase.groups[j].matches[k];
                                    if (matchData.calendarTime.year == year || (curCompetitionInstance.Status == CompetitionStatus.Running && matchData.calendarTime.year < year))
                                    {
                                        if (matchData.AnyOfTeamsPlaysIt(teamsIds))
                                        {
                                            Match match = new Match();
                                            match.competition = curCompetitionInstance;
                                            match.phaseNum = i + 1;
                                            match.matchData = matchData;
                                            match.matchNum = k + 1;
                                            match.groupNum = j + 1;
                                            sortedMatches.Add(match);
                                        }
                                    }
                                }
                        }
                    }
                }
            }

            return sortedMatches;
        }

        /// <summary>
        /// Builds one TeamCompetitionCap per fully simulated instance in which the team plays
        /// during year, recording the 1-based phase and group of each of its matches. Instances
        /// where it plays none are dropped.
        /// </summary>
        public static List<TeamCompetitionCap> GetTeamsCompetitionsCapsInYear(int year, Team team)
        {
            TeamId teamId = team.Data.CompleteId;
            ManagementDataManager managementData = ManagementDataManager.GetInstance();

            List<TeamCompetitionCap> caps = new List<TeamCompetitionCap>();

            //Look for matches that are running
            foreach (KeyValuePair<int, CompetitionInstanceData> entry in managementData.GetCompetitionsInstances())
            {
                CompetitionInstanceData curCompetitionInstance = entry.Value;
                if (curCompetitionInstance.Status != CompetitionStatus.Uninitialized
                    && curCompetitionInstance.Simulation == CompetitionInstanceData.SimulationType.Complete)
                {
                    TeamCompetitionCap cap = new TeamCompetitionCap();
                    cap.phases = new List<TeamCompetitionCap.TeamCompetitionCapPhase>();
                    cap.competitionInstance = curCompetitionInstance;
                    List<CompetitionInstancePhaseData> curPhases = new List<CompetitionInstancePhaseData>();
                    curCompetitionInstance.GetPhases(ref curPhases);

                    for (int i = 0; i < curPhases.Count; i++) //A competition has several phases. Each one can be a level in a knockout competition, a final, a league, etc.
                    {
                        CompetitionInstancePhaseData phase = curPhases[i];
                        if (phase.status != CompetitionStatus.Uninitialized)
                        {
                            for (int j = 0; j < phase.groups.Count; j++)
                                for (int k = 0; k < phase.groups[j].matches.Count; k++)
                                {
                                    MatchData matchData = phase.groups[j].matches[k];
                                    if (matchData.calendarTime.year == year)
                                    {
                                        if (matchData.AnyOfTeamsPlaysIt(teamId))
                                        {
                                            // Called once for each match the team plays, so a
                                            // group with several of its matches is passed
                                            // repeatedly; how repeats are kept is left to
                                            // AddPhaseAndGroup.
                                            cap.AddPhaseAndGroup(i+1, j+1);
                                        }
                                    }
                                }
                        }
                    }

                    if(cap.phases.Count != 0)
                    {
                        caps.Add(cap);
                    }
                }
            }

            return caps;
        }

        /// <summary>
        /// Same as the single-team version, except that a phase and group are recorded when any of
        /// the teams plays a match there.
        /// </summary>
        public static List<TeamCompetitionCap> GetTeamsCompetitionsCapsInYear(int year, List<Team> teams)
        {

            List<TeamId> teamsIds = new List<TeamId>();
            for (int i = 0; i < teams.Count; i++)
            {
                teamsIds.Add(teams[i].Data.CompleteId);
            }

            ManagementDataManager managementData = ManagementDataManager.GetInstance();

            List<TeamCompetitionCap> caps = new List<TeamCompetitionCap>();

            //Look for matches that are running
            foreach (KeyValuePair<int, CompetitionInstanceData> entry in managementData.GetCompetitionsInstances())
            {
                CompetitionInstanceData curCompetitionInstance = entry.Value;
                if (curCompetitionInstance.Status != CompetitionStatus.Uninitialized
                    && curCompetitionInstance.Simulation == CompetitionInstanceData.SimulationType.Complete)
                {
                    TeamCompetitionCap cap = new TeamCompetitionCap();
                    cap.phases = new List<TeamCompetitionCap.TeamCompetitionCapPhase>();
                    cap.competitionInstance = curCompetitionInstance;
                    List<CompetitionInstancePhaseData> curPhases = new List<CompetitionInstancePhaseData>();
                    curCompetitionInstance.GetPhases(ref curPhases);

                    for (int i = 0; i < curPhases.Count; i++)         //A competition has several phases. Each one can be a level in a knockout competition, a final, a league, etc.
                    {
                        CompetitionInstancePhaseData phase = curPhases[i];
                        if (phase.status != CompetitionStatus.Uninitialized)
                        {
                            for (int j = 0; j < phase.groups.Count; j++)
                                for (int k = 0; k < phase.groups[j].matches.Count; k++)
                                {
                                    MatchData matchData = phase.groups[j].matches[k];
                                    if (matchData.calendarTime.year == year)
                                    {
                                        if (matchData.AnyOfTeamsPlaysIt(teamsIds))
                                        {
                                            cap.AddPhaseAndGroup(i+1, j+1);
                                        }
                                    }
                                }
                        }
                    }
                    if (cap.phases.Count != 0)
                    {
                        caps.Add(cap);
                    }
                }
            }

            return caps;
        }
    }
}
