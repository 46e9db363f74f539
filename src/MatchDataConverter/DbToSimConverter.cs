/*
 * Converts management-layer records for teams, matches, players, scheduled trainings and tutorials
 * into the simulator's FootballMatchData, FootballTeamData and FootballPlayerData objects. Match
 * conversion either reuses or creates the two team objects. It fills their identity and base
 * skills, overwrites the skills with the league-and-temporary-modified values, puts the teams into
 * a fresh two-slot array by the match's own indices, and encodes the first-leg end condition in
 * FirstLegGoals. The training and tutorial paths build a home team holding one local human player
 * plus an adversary team with no players, then write forcing values into the match's SpecialRules.
 * The player overloads are layered so that each one ends in the PlayerData overload, which sets
 * identity, type and distance records.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MatchDataConverter
{
    /// <summary>
    /// Holds no state: each method either returns a value or writes into the objects handed to it.
    /// </summary>
    public static class DbToSimConverter
    {
        /// <summary>
        /// Sets only the ID and two empty teams, placed by the static HOME_IDX and AWAY_IDX
        /// constants; no skills, names or players are filled.
        /// </summary>
        public static FootballMatchData CreateMatchData(int matchId)
        {
            FootballMatchData matchData = new FootballMatchData();

            matchData.ID = matchId;
            matchData.Teams = new FootballTeamData[2];
            matchData.Teams[FootballMatchData.HOME_IDX] = new FootballTeamData();
            matchData.Teams[FootballMatchData.AWAY_IDX] = new FootballTeamData();

            return matchData;
        }

        public static void ConvertTeamData(ref FootballTeamData teamData, FootballManagement.TeamData.TeamDataInfo dbTeamDataInfo)
        {

            // The simulator ID is the hash of the database id object, not the id itself.
            teamData.ID = dbTeamDataInfo.id.GetHashCode();
            teamData.Name = dbTeamDataInfo.name;
            ConvertTeamSkills(ref teamData, dbTeamDataInfo.skills);

        }

        public static void ConvertTeamData(ref FootballTeamData teamData, FootballManagement.TeamData dbTeamData)
        {

            // Uses the record's own HashCode property as the simulator team ID.
            teamData.ID = dbTeamData.HashCode;
            teamData.Name = dbTeamData.Name;
            ConvertTeamSkills(ref teamData, dbTeamData.Skills);

        }

        /// <summary>
        /// Overwrites the four skill values only; MaxValue is left as it was.
        /// </summary>
        public static void ConvertTeamSkills(ref FootballTeamData teamData, FootballManagement.TeamSkills dbTeamSkills)
        {

            teamData.Skill.Attack = dbTeamSkills.attack;
            teamData.Skill.Midfield = dbTeamSkills.midfield;
            teamData.Skill.Defense = dbTeamSkills.defense;
            teamData.Skill.Overall = dbTeamSkills.Overall;

        }

        public static void ConvertMatchData(ref FootballMatchData matchData, FootballManagement.Match dbMatchData)
        {

            // Keeps whatever HomeTeam and AwayTeam return when that is non-null, so fields set
            // earlier on those objects, such as Players, are kept; otherwise it starts from new
            // objects.
            FootballTeamData homeTeam = matchData.HomeTeam != null ? matchData.HomeTeam : new FootballTeamData();
            FootballTeamData awayTeam = matchData.AwayTeam != null ? matchData.AwayTeam : new FootballTeamData();

            // The order matters: the base data sets ID, name and base skills, then the modified
            // skills on the next two lines overwrite those four values. Swapping the pairs would
            // leave the unmodified skills in place.
            ConvertTeamData(ref homeTeam, dbMatchData.HomeTeam.Data);
            ConvertTeamData(ref awayTeam, dbMatchData.AwayTeam.Data);
            ConvertTeamSkills(ref homeTeam, dbMatchData.HomeTeamSkillsModByLeagueAndTempMod);
            ConvertTeamSkills(ref awayTeam, dbMatchData.AwayTeamSkillsModByLeagueAndTempMod);

            matchData.ID = dbMatchData.Id;
            // A new two-slot array is always assigned and filled through the instance
            // HomeTeamIndex and AwayTeamIndex, not the static constants CreateMatchData uses.
            matchData.Teams = new FootballTeamData[2];
            matchData.Teams[matchData.HomeTeamIndex] = homeTeam;
            matchData.Teams[matchData.AwayTeamIndex] = awayTeam;


            // homeTeam and awayTeam are the same objects now stored in Teams, so the writes below
            // still reach matchData. The value is -1 for DifferentGoals, -2 for AnyResult, and
            // otherwise the real first-leg score; for example, a 2-1 first leg gives home 2 and
            // away 1. Any other condition needs FirstLegTwinMatch to be present.
            switch (dbMatchData.ResultEndCondition)
            {

                case FootballManagement.MatchResultEndCondition.DifferentGoals:
                    {
                        homeTeam.FirstLegGoals = -1;
                        awayTeam.FirstLegGoals = -1;
                    }
                    break;

                case FootballManagement.MatchResultEndCondition.AnyResult:
                    {
                        homeTeam.FirstLegGoals = -2;
                        awayTeam.FirstLegGoals = -2;
                    }
                    break;

                default:
                    {
                        homeTeam.FirstLegGoals = dbMatchData.FirstLegTwinMatch.matchData.goalsHomeTeam;
                        awayTeam.FirstLegGoals = dbMatchData.FirstLegTwinMatch.matchData.goalsAwayTeam;
                    }
                    break;
            }


            matchData.HasOverTime = dbMatchData.AllowsExtraTime;
            matchData.HasPenalties = dbMatchData.AllowsPenalties;
            matchData.matchType = FootballMatchType.RegularMatch;
            // True only when the match's competition type is StreetLeague.
            matchData.streetCompetition = dbMatchData.competition.Competition.Type == FootballManagement.CompetitionType.StreetLeague;
        }

        /// <summary>
        /// Starts from a new object, so both teams are freshly created by the overload above.
        /// </summary>
        public static FootballMatchData ConvertMatchData(FootballManagement.Match dbMatchData)
        {

            FootballMatchData matchData = new FootballMatchData();

            ConvertMatchData(ref matchData, dbMatchData);

            return matchData;
        }


        #region -----  Training
        /// <summary>
        /// The level defaults to the training's own level and the category to Training. A scheduled
        /// enhanced training is checked before a challenge training, and whichever applies replaces
        /// the category and can force level 0 through loadFirstSchema.
        /// </summary>
        public static FootballMatchData ConvertTrainingData(ScheduledTraining.ScheduledTrainingData trainingData)
        {
            FootballMatchData matchData = InternalConvertTrainingData(trainingData);

            int level = trainingData.level;
            SoccerPhaseCategory category = SoccerPhaseCategory.Training;

            if (ScheduledEnhancedTraining.Instance.IsScheduled)
            {
                level = ScheduledEnhancedTraining.Instance.CurrentData.loadFirstSchema ? 0 : trainingData.level;
                category = ScheduledEnhancedTraining.Instance.CurrentData.category;
            }
            else if (ScheduledChallengeTraining.Instance.IsScheduled)
            {
                level = ScheduledChallengeTraining.Instance.CurrentData.loadFirstSchema ? 0 : trainingData.level;
                category = ScheduledChallengeTraining.Instance.CurrentData.category;
            }

            // The ID hashes "schema_level_setupName" using the possibly overridden level; for
            // example, schema 3, level 2 and a setup printing as A hash "3_2_A". The same setup at
            // level 0 therefore gets a different ID.
            matchData.ID = (trainingData.schema.ToString() + "_" + level.ToString() + "_" + trainingData.setupName.ToString()).GetHashCode();
   
            matchData.matchType = FootballMatchType.Training;
            // SpecialRules is passed by ref, so the writes land in matchData's own field.
            ConvertTrainingDataToSpecialRules(trainingData, level, ref matchData.SpecialRules, category);

            return matchData;
        }

        /// <summary>
        /// Builds only the teams and the single home player; the caller sets the ID, match type and
        /// rules.
        /// </summary>
        private static FootballMatchData InternalConvertTrainingData(ScheduledTraining.ScheduledTrainingData trainingData)
        {

            FootballMatchData matchData = new FootballMatchData();
            FootballTeamData homeTeam = new FootballTeamData();
            FootballTeamData awayTeam = new FootballTeamData();

            if (trainingData.mainPlayer == null)
                Debug.Log("null main player");

            if (trainingData.mainPlayer.Data == null)
                Debug.Log("null main player data");

            if (trainingData.adversaryTeam == null)
                Debug.Log("null adversaryTeam");

            if (trainingData.adversaryTeam.Data == null)
                Debug.Log("null adversaryTeam data");

            if (trainingData.mainTeam == null)
                Debug.Log("trainingData.mainTeam is null");

            if (trainingData.mainTeam.Data == null)
                Debug.Log("trainingData.mainTeam.Data is null");

            // This is the only player on either side. It is typed LocalHuman with TeamRelation
            // 100, so GetLocalHumanPlayer on the home team returns it.
            FootballPlayerData homePlayer = new FootballPlayerData();
            homePlayer.ID = trainingData.mainPlayer.Data.HashCode;
            homePlayer.Name = trainingData.mainTeam.Data.Name;
            homePlayer.Surname = trainingData.mainPlayer.Data.Surname;
            homePlayer.TeamRelation = 100.0f;
            homePlayer.InjuryBonus = trainingData.mainPlayer.InjuryChangeModifier;
            homePlayer.Type = FootballPlayerType.LocalHuman;
            homePlayer.Level = trainingData.mainPlayer.Data.Stats.Level;

            homeTeam.ID = trainingData.mainTeam.Data.HashCode;
            awayTeam.ID = trainingData.adversaryTeam.Data.HashCode;
            homeTeam.Name = trainingData.mainTeam.Data.Name;
            awayTeam.Name = trainingData.adversaryTeam.Data.Name;

            // Both sides use the league-and-temporary-modified skills, the same source
            // ConvertMatchData applies last.
            homeTeam.Skill.Attack = (trainingData.mainTeam.SkillsModifiedByLeagueAndTempMods.attack);
            homeTeam.Skill.Midfield = (trainingData.mainTeam.SkillsModifiedByLeagueAndTempMods.midfield);
            homeTeam.Skill.Defense = (trainingData.mainTeam.SkillsModifiedByLeagueAndTempMods.defense);
            homeTeam.Skill.Overall = (trainingData.mainTeam.SkillsModifiedByLeagueAndTempMods.Overall);

            awayTeam.Skill.Attack = (trainingData.adversaryTeam.SkillsModifiedByLeagueAndTempMods.attack);
            awayTeam.Skill.Midfield = (trainingData.adversaryTeam.SkillsModifiedByLeagueAndTempMods.midfield);
            awayTeam.Skill.Defense = (trainingData.adversaryTeam.SkillsModifiedByLeagueAndTempMods.defense);
            awayTeam.Skill.Overall = (trainingData.adversaryTeam.SkillsModifiedByLeagueAndTempMods.Overall);

            matchData.Teams = new FootballTeamData[2];
            matchData.Teams[matchData.HomeTeamIndex] = homeTeam;
            matchData.Teams[matchData.AwayTeamIndex] = awayTeam;

            if (homeTeam.Players == null)
                UnityEngine.Debug.Log("homeTeam.Players is null");

            // Players is created by FootballTeamData's field initializer, so Add works on a new
            // team; homeTeam is already in the array, so matchData sees the player.
            homeTeam.Players.Add(homePlayer);

            if (homeTeam.Players == null)
                UnityEngine.Debug.Log("homeTeam.Players is null");

            if (trainingData.setupName == null)
                UnityEngine.Debug.Log("trainingData.trainingSetupName is null");

            return matchData;
        }
        #endregion

        #region ----- Tutorial
        /// <summary>
        /// Uses the same team and player setup as training, but the ID is the tutorial id itself
        /// and the rules carry only the phase program.
        /// </summary>
        public static FootballMatchData ConvertTutorialData(ScheduledTutorial.ScheduledTutorialData tutorialData)
        {
            FootballMatchData matchData = new FootballMatchData();
            FootballTeamData homeTeam = new FootballTeamData();
            FootballTeamData awayTeam = new FootballTeamData();

            FootballPlayerData homePlayer = new FootballPlayerData();
            homePlayer.ID = tutorialData.mainPlayer.Data.HashCode;
            homePlayer.Name = tutorialData.mainTeam.Data.Name;
            homePlayer.Surname = tutorialData.mainPlayer.Data.Surname;
            homePlayer.TeamRelation = 100.0f;
            homePlayer.InjuryBonus = tutorialData.mainPlayer.InjuryChangeModifier;
            homePlayer.Type = FootballPlayerType.LocalHuman;
            homePlayer.Level = tutorialData.mainPlayer.Data.Stats.Level;

            homeTeam.ID = tutorialData.mainTeam.Data.HashCode;
            awayTeam.ID = tutorialData.adversaryTeam.Data.HashCode;
            homeTeam.Name = tutorialData.mainTeam.Data.Name;
            awayTeam.Name = tutorialData.adversaryTeam.Data.Name;

            homeTeam.Skill.Attack = (tutorialData.mainTeam.SkillsModifiedByLeagueAndTempMods.attack);
            homeTeam.Skill.Midfield = (tutorialData.mainTeam.SkillsModifiedByLeagueAndTempMods.midfield);
            homeTeam.Skill.Defense = (tutorialData.mainTeam.SkillsModifiedByLeagueAndTempMods.defense);
            homeTeam.Skill.Overall = (tutorialData.mainTeam.SkillsModifiedByLeagueAndTempMods.Overall);

            awayTeam.Skill.Attack = (tutorialData.adversaryTeam.SkillsModifiedByLeagueAndTempMods.attack);
            awayTeam.Skill.Midfield = (tutorialData.adversaryTeam.SkillsModifiedByLeagueAndTempMods.midfield);
            awayTeam.Skill.Defense = (tutorialData.adversaryTeam.SkillsModifiedByLeagueAndTempMods.defense);
            awayTeam.Skill.Overall = (tutorialData.adversaryTeam.SkillsModifiedByLeagueAndTempMods.Overall);

            matchData.Teams = new FootballTeamData[2];
            matchData.Teams[matchData.HomeTeamIndex] = homeTeam;
            matchData.Teams[matchData.AwayTeamIndex] = awayTeam;

            homeTeam.Players.Add(homePlayer);
            matchData.ID = tutorialData.id;
            matchData.matchType = FootballMatchType.Tutorial;
            ConvertTutorialDataToSpecialRules(tutorialData, ref matchData.SpecialRules);

            return matchData;
        }
        #endregion
        /// <summary>
        /// Pins both schema extract bounds to level, so the range holds that single value; for
        /// example, level 0 gives min 0 and max 0. The category enum is stored as its int value.
        /// </summary>
        public static void ConvertTrainingDataToSpecialRules(ScheduledTraining.ScheduledTrainingData trainingData, int level, ref SoccerDirectorData.SoccerSpecialRules specialRules, SoccerPhaseCategory category)
        {

            specialRules.forcePlayerId = trainingData.mainPlayer.Data.HashCode;
            specialRules.forceTeamId = trainingData.mainTeam.Data.HashCode;
            specialRules.maxActionToPlay = trainingData.actionToPlay;
            specialRules.forcePhaseCategory = (int)category;
            specialRules.forcePhaseId = trainingData.schema;
            specialRules.minSchemaExtractIndex = level;
            specialRules.maxSchemaExtractIndex = level;

        }

        /// <summary>
        /// Only player, team and phaseProgram are written; every other rule field keeps its
        /// previous value.
        /// </summary>
        public static void ConvertTutorialDataToSpecialRules(ScheduledTutorial.ScheduledTutorialData tutorialData, ref SoccerDirectorData.SoccerSpecialRules specialRules)
        {

            specialRules.forcePlayerId = tutorialData.mainPlayer.Data.HashCode;
            specialRules.forceTeamId = tutorialData.mainTeam.Data.HashCode;
            specialRules.phaseProgram = tutorialData.phaseProgram;

        }

        /// <summary>
        /// Returns a 1-based position. The scan runs to the end, so the last matching entry wins; a
        /// team at index 3 gives 4. An absent team, or an empty list, leaves rankInt at 0 and
        /// returns 1.
        /// </summary>
        public static int GetTeamRank(FootballManagement.TeamId teamId, List<FootballManagement.RankingData> rank)
        {
            int rankInt = 0;

            for (int i = 0; i < rank.Count; i++)
            {

                if (rank[i].teamId == teamId)
                {
                    rankInt = i;
                }
            }

            return rankInt + 1;

        }

        /// <summary>
        /// Appends to the existing Players without clearing it. Each player gets the team id so
        /// that TeamRelation comes from that team's contract.
        /// </summary>
        public static void ConvertPlayerList(ref FootballTeamData teamdData, List<FootballManagement.PlayerInMatch> dbPlayers, FootballManagement.TeamId dbTeamId)
        {
            for (int i = 0; i < dbPlayers.Count; i++)
            {
                FootballPlayerData playerData = new FootballPlayerData();
                ConvertPlayerData(ref playerData, dbPlayers[i].Player.Data, dbTeamId);
                teamdData.Players.Add(playerData);
            }
        }

        /// <summary>
        /// ConvertMatchData must run first because it assigns Teams; the team objects are then read
        /// back and the players are added to them.
        /// </summary>
        public static void ConvertManagementData(ref FootballMatchData matchData, FootballManagement.MatchInPlayManagementData dbMatchData)
        {
            ConvertMatchData(ref matchData, dbMatchData.match);
            FootballTeamData homeTeamData = matchData.Teams[matchData.HomeTeamIndex];
            FootballTeamData awayTeamData = matchData.Teams[matchData.AwayTeamIndex];
            ConvertPlayerList(ref homeTeamData, dbMatchData.HomeTeamData.Players, dbMatchData.match.matchData.homeTeamId);
            ConvertPlayerList(ref awayTeamData, dbMatchData.AwayTeamData.Players, dbMatchData.match.matchData.awayTeamId);
        }

        public static FootballMatchData ConvertManagementData(FootballManagement.MatchInPlayManagementData dbMatchData)
        {
            FootballMatchData matchData = new FootballMatchData();
            ConvertManagementData(ref matchData, dbMatchData);
            return matchData;
        }

        public static void ConvertPlayerData(ref FootballPlayerData playerData, FootballManagement.PlayerInMatch dbPlayerData)
        {
            // Uses TeamId(0, 0) as the contract key, so TeamRelation changes only if a contract
            // matches that id.
            ConvertPlayerData(ref playerData, dbPlayerData.Player.Data, new FootballManagement.TeamId(0, 0));
        }

        /// <summary>
        /// The base conversion runs first, then the contracts are scanned; the last contract whose
        /// contractor matches wins. With no match, TeamRelation keeps its previous value.
        /// </summary>
        public static void ConvertPlayerData(ref FootballPlayerData playerData, FootballManagement.PlayerData dbPlayerData, FootballManagement.TeamId dbTeamID)
        {
            ConvertPlayerData(ref playerData, dbPlayerData);
            for (int i = 0; i < dbPlayerData.TeamsContracts.Count; i++)
            {
                var Contract = dbPlayerData.TeamsContracts[i];
                if (Contract.contractorId == dbTeamID)
                {
                    playerData.TeamRelation = Contract.auxiliaryRelation;
                }
            }
        }

        /// <summary>
        /// Wraps the info record in a new PlayerData and delegates to the overload below.
        /// </summary>
        public static void ConvertPlayerData(ref FootballPlayerData playerData, FootballManagement.PlayerData.PlayerDataInfo dbPlayerDataInfo)
        {

            FootballManagement.PlayerData dbPlayerData = new FootballManagement.PlayerData(dbPlayerDataInfo);
            ConvertPlayerData(ref playerData, dbPlayerData);

        }

        /// <summary>
        /// Type maps Main to LocalHuman, RemoteHuman to RemoteHuman, and anything else to CPU.
        /// </summary>
        public static void ConvertPlayerData(ref FootballPlayerData playerData, FootballManagement.PlayerData dbPlayerData)
        {
            playerData.ID = dbPlayerData.HashCode;
            playerData.Name = dbPlayerData.Name;
            playerData.Surname = dbPlayerData.Surname;
            playerData.Level = dbPlayerData.Stats.Level;
            if (dbPlayerData.Type == FootballManagement.PlayerType.Main)
            {
                playerData.Type = FootballPlayerType.LocalHuman;
            }
            else if (dbPlayerData.Type == FootballManagement.PlayerType.RemoteHuman)
            {
                playerData.Type = FootballPlayerType.RemoteHuman;
            }
            else
            {
                playerData.Type = FootballPlayerType.CPU;
            }

            // Records are always replaced, with every distance starting at Mathf.Infinity. Only
            // Main players with stored Career or Season statistics get their goal and pass
            // distances, and the assist distance stays infinite in every case.
            playerData.CareerRecords = new FootballPlayerRecords(Mathf.Infinity, Mathf.Infinity, Mathf.Infinity);
            playerData.SeasonRecords = new FootballPlayerRecords(Mathf.Infinity, Mathf.Infinity, Mathf.Infinity);

            if (dbPlayerData.Type == FootballManagement.PlayerType.Main)
            {
                if (dbPlayerData.HasStatistics(FootballManagement.GameModeCategory.Career))
                {
                    var MaxGoalCareerDistance = dbPlayerData.GetStatistics(FootballManagement.GameModeCategory.Career).goalDistance;
                    var MaxPassCareerDistance = dbPlayerData.GetStatistics(FootballManagement.GameModeCategory.Career).passDistance;
                    var MaxAssistCareerDistance = Mathf.Infinity;
                    playerData.CareerRecords = new FootballPlayerRecords(MaxGoalCareerDistance, MaxPassCareerDistance, MaxAssistCareerDistance);
                }

                if (dbPlayerData.HasStatistics(FootballManagement.GameModeCategory.Season))
                {
                    var MaxGoalSeasonDistance = dbPlayerData.GetStatistics(FootballManagement.GameModeCategory.Season).goalDistance;
                    var MaxPassSeasonDistance = dbPlayerData.GetStatistics(FootballManagement.GameModeCategory.Season).passDistance;
                    var MaxAssistSeasonDistance = Mathf.Infinity;
                    playerData.SeasonRecords = new FootballPlayerRecords(MaxGoalSeasonDistance, MaxPassSeasonDistance, MaxAssistSeasonDistance);
                }
            }
        }
    }
}
