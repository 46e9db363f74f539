/*
 * Helpers that validate and filter lists of teams. One pair checks team ids against a full set of
 * expected ids and turns missing or duplicate entries into text. Another finds teams sharing a
 * data hash code, inside one list or across pairs of lists, and formats them into readable
 * messages. The rest join team ids into comma-separated strings and filter teams by type or
 * confederation; the TeamId overloads first resolve ids through the management data manager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace FootballManagement
{
    /// <summary>
    /// One validation result: a team id paired with whether it was missing or duplicated.
    /// </summary>
    public struct MissingOrDuplicateTeam
    {
        private int id;
        private MissinOrDuplicateErrorType errorType;
        
        public MissingOrDuplicateTeam(int id, MissinOrDuplicateErrorType errorType)
        {
            this.id = id;
            this.errorType = errorType;
        }
        
        public override string ToString()
        {
            // The leading space separates entries when several results are concatenated by
            // MissingTeamsOrDuplicatesToString.
            return " " + errorType.ToString() +  " team id " + id;
        }
    }
    
    public static class ManagementUtils
    {
        /// <summary>
        /// For every expected id, counts how often it occurs in listToCheck. Zero occurrences give
        /// Missing, more than one give Duplicate, and exactly one gives nothing. Example: allTeams
        /// [1,2,3] with listToCheck ids [1,1,3] gives Duplicate 1 and Missing 2. Ids in listToCheck
        /// that are absent from allTeams are not reported.
        /// </summary>
        public static List<MissingOrDuplicateTeam> GetMissingOrDuplicateTeams(List<TeamId> listToCheck, List<int> allTeams)
        {
            List<MissingOrDuplicateTeam> outcome = new List<MissingOrDuplicateTeam>();
            for(int i=0; i<allTeams.Count; ++i)
            {
                int found = 0;
                for(int j=0; j<listToCheck.Count; ++j)
                {
                    if(allTeams[i] == listToCheck[j].teamId)
                    {
                        found++;
                    }
                }
                
                if(found == 0)
                {
                    outcome.Add(new MissingOrDuplicateTeam(allTeams[i], MissinOrDuplicateErrorType.Missing));
                }
                else if(found > 1)
                {
                    outcome.Add(new MissingOrDuplicateTeam(allTeams[i], MissinOrDuplicateErrorType.Duplicate));
                }
            }
            return outcome;
        }
        
        public static string MissingTeamsOrDuplicatesToString(List<MissingOrDuplicateTeam> errors)
        {
            // Entries are appended with no separator beyond each entry's own leading space, and an
            // empty list gives an empty string.
            string outcome = string.Empty;
            for(int i=0; i<errors.Count; ++i)
            {
                outcome += errors[i].ToString();
            }
            return outcome;
        }
        
        /// <summary>
        /// A null list2Name marks duplicates found inside a single list; a non-null one marks
        /// duplicates between two lists.
        /// </summary>
        public struct DuplicateTeamsData
        {
            public List<Team> duplicateTeams;
            public string list1Name;
            public string list2Name;
            
            public DuplicateTeamsData(List<Team> duplicateTeams, string list1Name, string list2Name)
            {
                this.duplicateTeams = duplicateTeams;
                this.list1Name = list1Name;
                this.list2Name = list2Name;
            }
        }
        
        /// <summary>
        /// Compares each team's Data.HashCode with every other position, so both members of a
        /// matching pair are collected. Example: hashes [5,7,5] put the teams at indices 0 and 2
        /// into the result.
        /// </summary>
        public static List<Team> GetDuplicateTeams(List<Team> teams)
        {
            List<Team> duplicates = new List<Team>();
            for(int i=0; i<teams.Count; ++i)
            {
                Team team = teams[i];
                for(int j=0; j<teams.Count; ++j)
                {
                    if(j != i)
                    {
                        if(team.Data.HashCode == teams[j].Data.HashCode)
                        {
                            duplicates.AddIfNew(team);
                            // Stopping at the first match means each index triggers at most one
                            // add.
                            break;
                        }
                    }
                }
            }
            return duplicates;
        }
        
        public static string DuplicateTeamsText(DuplicateTeamsData data)
        {
            // The null check chooses between the single-list wording and the two-list wording.
            if(data.list2Name == null)
            {
                return "List " + data.list1Name + " has duplicate teams inside: " + TeamsFullIds(data.duplicateTeams);
            }
            else
            {
                return "Lists " + data.list1Name + " + " + data.list2Name + " have duplicate teams: " + TeamsFullIds(data.duplicateTeams);
            }
        }
        
        public static string DuplicateTeamsText(List<List<Team>> teamsLists, List<string> listsNames)
        {
            var duplicateTeams = GetDuplicateTeams(teamsLists, listsNames);
            // An empty result gives a fixed message instead of an empty string.
            if(duplicateTeams.Count == 0)
            {
                return "no duplicates";
            }
            
            string outcome = string.Empty;
            for(int i=0; i<duplicateTeams.Count; ++i)
            {
                DuplicateTeamsData dupData = duplicateTeams[i];
                // Each entry becomes its own line, ending in a newline.
                outcome += DuplicateTeamsText(dupData) + Environment.NewLine;
            }
            
            return outcome;
        }
        
        /// <summary>
        /// Runs two passes: first each list on its own, then every ordered pair of different lists
        /// merged together. The merged list also holds each list's own duplicates, so teams already
        /// reported internally show up again in pair entries. A pair is also reported in both
        /// orders: lists A and B sharing a team give entries for A + B and for B + A. listsNames is
        /// indexed alongside teamsLists, so it needs at least as many names.
        /// </summary>
        public static List<DuplicateTeamsData> GetDuplicateTeams(List<List<Team>> teamsLists, List<string> listsNames)
        {
            List<DuplicateTeamsData> outcome = new List<DuplicateTeamsData>();
            for(int i=0; i<teamsLists.Count; ++i)
            {
                List<Team> currentList = teamsLists[i];
                // Check for internal duplicates
                List<Team> internalDuplicates = GetDuplicateTeams(currentList);
                if(internalDuplicates.Count > 0)
                {
                    outcome.Add(new DuplicateTeamsData(internalDuplicates, listsNames[i], null));
                }
            }
            // Check for external duplicates
            for(int i=0; i<teamsLists.Count; ++i)
            {
                List<Team> currentList = teamsLists[i];
                for(int j=0; j<teamsLists.Count; ++j)
                {
                    if(j != i)
                    {
                        List<Team> otherList = teamsLists[j];
                        
                        // A new list is built so the input lists are left unchanged by the merge.
                        List<Team> mergedList = new List<Team>(currentList);
                        mergedList.AddRange(otherList);
                        
                        List<Team> duplicates = GetDuplicateTeams(mergedList);
                        if(duplicates.Count > 0)
                        {
                            outcome.Add(new DuplicateTeamsData(duplicates, listsNames[i], listsNames[j]));
                        }
                    }
                }
            }
            return outcome;
        }
        
        public static string TeamsFullIds(List<TeamId> teamsIds)
        {
            // Each id is resolved with the LoadTeamsAsset reaction before its Data.ID is read.
            var mgsDataManager = ManagementDataManager.GetInstance();
            
            string outcome = string.Empty;
            for(int i=0; i<teamsIds.Count; ++i)
            {
                TeamId teamId = teamsIds[i];
                Team team = mgsDataManager.GetTeamById(teamId, TeamNotFoundReaction.LoadTeamsAsset);
                // A separator goes before every id except the first, so ids A and B give "A, B".
                if(i>0){
                    outcome += ", ";
                }
                outcome += team.Data.ID;
            }
            return outcome;
        }
        
        public static string TeamsFullIds(List<Team> teams)
        {
            
            // Joins the same way as the TeamId overload but needs no lookup; an empty list gives
            // an empty string.
            string outcome = string.Empty;
            for(int i=0; i<teams.Count; ++i)
            {
                Team team = teams[i];
                if(i>0){
                    outcome += ", ";
                }
                outcome += team.Data.ID;
            }
            return outcome;
        }
        
        public static List<Team> GetTeamsOfType(List<TeamId> teamsIds, TeamType type)
        {
            var mgsDataManager = ManagementDataManager.GetInstance();
            
            // Resolves the ids to teams and defers to the List<Team> overload.
            return GetTeamsOfType(mgsDataManager.GetTeamsByIds(teamsIds, TeamNotFoundReaction.LoadTeamsAsset), type);
        }
        
        /// <summary>
        /// Keeps the teams whose Data.Type equals type, in input order.
        /// </summary>
        public static List<Team> GetTeamsOfType(List<Team> teams, TeamType type)
        {
            List<Team> outcome = new List<Team>();
            for(int i=0; i<teams.Count; ++i)
            {
                Team team = teams[i];
                if(team.Data.Type == type)
                {
                    outcome.Add(team);
                }
            }
            
            return outcome;
        }
        
        public static List<Team> GetTeamsNotOfType(List<TeamId> teamsIds, TeamType type)
        {
            var mgsDataManager = ManagementDataManager.GetInstance();
            
            return GetTeamsNotOfType(mgsDataManager.GetTeamsByIds(teamsIds, TeamNotFoundReaction.LoadTeamsAsset), type);
        }
        
        /// <summary>
        /// Keeps every team whose Data.Type differs from type, in input order, which is the
        /// complement of GetTeamsOfType.
        /// </summary>
        public static List<Team> GetTeamsNotOfType(List<Team> teams, TeamType type)
        {
            List<Team> outcome = new List<Team>();
            for(int i=0; i<teams.Count; ++i)
            {
                Team team = teams[i];
                if(team.Data.Type != type)
                {
                    outcome.Add(team);
                }
            }
            
            return outcome;
        }
        
        public static List<Team> GetTeamsNotInConfederation(List<TeamId> teamsIds, FootballConfederation confederation)
        {
            var mgsDataManager = ManagementDataManager.GetInstance();
            
            return GetTeamsNotInConfederation(mgsDataManager.GetTeamsByIds(teamsIds, TeamNotFoundReaction.LoadTeamsAsset), confederation);
        }
        
        
        /// <summary>
        /// Reads the confederation from the team's country data and keeps the teams whose
        /// confederation differs.
        /// </summary>
        public static List<Team> GetTeamsNotInConfederation(List<Team> teams, FootballConfederation confederation)
        {
            List<Team> outcome = new List<Team>();
            for(int i=0; i<teams.Count; ++i)
            {
                Team team = teams[i];
                if(team.Country.Data.Confederation != confederation)
                {
                    outcome.Add(team);
                }
            }
            
            return outcome;
        }
    }
}
