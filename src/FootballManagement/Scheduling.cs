/*
 * Static calendar hooks that apply weekly, mid-season and yearly effects through the
 * ManagementDataManager singleton. Each week the main player's consumables wear, injury and
 * disqualification counters drop by one week, and sponsors and agent negotiations update. At the
 * new year, scheduled clubs carry their league forward and old competition instances are pruned.
 * Every player's season stats are reset and their age rises. The main player's contract,
 * negotiations, national-team status and energy are also refreshed. Most weekly and yearly steps
 * touch only the main player.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using FootballManagement;

namespace FootballManagement {
    public static class Scheduling {

        /// <summary>
        /// Every weekly step is passed a span of one week.
        /// </summary>
        public static void ApplyNewWeekConsequences() {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();

            dataManager.MainPlayer.ApplyWeekWearToEquippedConsumables(1);
            HealAllPLayersInjuries(1);
            UpdatePlayersDisqualifications(1);

            dataManager.MainPlayer.UpdateSponsors();
            UpdateAgentsNegotiations();
        }

        /// <summary>
        /// Runs only when the player already holds a national contract. A prestige below the
        /// national team's costs 10 points of coach relation, once per new year.
        /// </summary>
        private static void UpdateNationalRelationship(Player player) {
            if (player.NationalContract != null) {

                Team nationalTeam = player.Country.NationalTeam;
                if (player.Prestige < nationalTeam.Prestige) {
                    player.NationalContract.ModifyCoachRelation(-10f);
                }
            }
        }

        /// <summary>
        /// The removal uses an exact comparison, so only a relation equal to 0 drops the national
        /// contract.
        /// </summary>
        private static void DropNationalIfNecessary(Player player) {
            if (player.NationalContract != null) {
                if (player.NationalContract.Data.relation == 0f) {
                    ManagementDataManager.GetInstance().RemovePlayerContract(player.NationalContract);
                }
            }
        }

        /// <summary>
        /// Returns true only when a national contract was signed in this call. The player needs no
        /// current national contract, a club of type Club, and prestige times the configured
        /// multiplier at least equal to the national team's prestige. The season's average vote
        /// times 10 becomes all three relation values. For example, an average of 6.5 gives 65. All
        /// money arguments are zero.
        /// </summary>
        private static bool JoinNationalIfNecessary(Player player) {
            if (player.NationalContract == null) {
                Team nationalTeam = player.Country.NationalTeam;

                if (player.Club != null && player.Club.Data.Type == TeamType.Club && 
                    player.Prestige * StaticConf.Management.Player.PrestigeMultiplierWhenComapringWithNationalToJoin >= nationalTeam.Prestige) {

                    float relation = player.Data.GetStatistics(GameModeCategory.Season).AverageVote;
                    float coachRelation = relation * 10f;

                    PlayersContractsHandler.NewPlayerSignedTeamContract(player, nationalTeam, 0, 0, 0, 0, coachRelation, coachRelation, coachRelation);
                    return true;
                }
                else {
                    return false;
                }
            }
            else {
                return false;
            }
        }

        public static void ApplyEndMainPlayerLeagueFirstLegConsequences() {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            PlayersContractsHandler.GenerateInterestedLeagueMidYear(dataManager.MainPlayer);
        }

        /// <summary>
        /// Runs once per calendar-year change. The order matters for the main player, who joins,
        /// loses relation or is dropped only after the yearly player loop has run.
        /// </summary>
        public static void ApplyNewYearConsequences() {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();

            Dictionary<int, Team> teams = dataManager.GetTeams();
            foreach (KeyValuePair<int, Team> teamEntry in teams) {
                Team team = teamEntry.Value;
                TeamData teamData = team.Data;
                // Only clubs with loaded data, the Schedule flag set and macro type Club are
                // advanced. When NumLeagueIdsYears is below the current year, the previous year's
                // league id is applied to the current year as SameConfirmed. For example, in year
                // 3 with a count of 2, year 2's league is copied to year 3.
                if (team.DataHaveBeenLoaded && team.Data.Schedule && teamData.MacroType == TeamMacroType.Club) {

                    if (teamData.NumLeagueIdsYears < dataManager.selectedGame.CurrentCalendarTime.year) {
                        int leagueIdInPrevYear = teamData.GetLeagueIdInYear(dataManager.selectedGame.CurrentCalendarTime.year - 1).leagueId;
                        teamData.ApplyData(dataManager.selectedGame.CurrentCalendarTime.year, leagueIdInPrevYear, TeamData.ChangeLeagueType.SameConfirmed);
                    }
                }
            }

            CleanCompetitionsInstances();

            Dictionary<int, Player> players = dataManager.GetPlayers();
            foreach (KeyValuePair<int, Player> playerEntry in players) {
                Player player = playerEntry.Value;
                player.ClearSeasonStatistics();
                player.AddNewClubsYearStatistics(dataManager.selectedGame.CurrentCalendarTime.year);

                // Out-of-scope competition ids are cleared up to the previous year, and only from
                // year 2 on, so year 1 never asks for year 0.
                if (dataManager.selectedGame.CurrentCalendarTime.year > 1) {
                    player.CleanOutOfScopeCompetitionsIdsTillYear(dataManager.selectedGame.CurrentCalendarTime.year - 1);
                }

                // Age goes up by one by reading the stats, changing them and writing them back
                // through ApplyData. The same pattern is used for energy, injury and sanctions
                // below.
                PlayerStats playerStats = player.Data.Stats;
                playerStats.age++;
                player.Data.ApplyData(playerStats);
            }

            int latestCompetitionsVersion = dataManager.GetLatestCompetitionsVersion();
            dataManager.selectedGame.AddCompetitionsVersionInYear(dataManager.selectedGame.CurrentCalendarTime.year, latestCompetitionsVersion);

            // MainPlayer.Club is read only when a signed club contract exists. A tutorial club's
            // contract is not made renegotiable.
            if (dataManager.MainPlayer.SignedClubContract != null && dataManager.MainPlayer.Club.Data.Type != TeamType.Tutorial) {
                dataManager.MainPlayer.SignedClubContract.SetRenegotiable();
            }
            PlayersContractsHandler.GenerateInterestedLeaguesNewYear(dataManager.MainPlayer, -1);
            dataManager.MainPlayer.Data.AvailableNegotiations = 1;

            // A player who joined the national team this year skips the relation penalty and the
            // drop check.
            bool joinedNational = JoinNationalIfNecessary(dataManager.MainPlayer);
            if (!joinedNational) {
                UpdateNationalRelationship(dataManager.MainPlayer);
                DropNationalIfNecessary(dataManager.MainPlayer);
            }

            PlayerStats mainPlayerStats = dataManager.MainPlayer.Data.Stats;
            mainPlayerStats.energy = 100;
            dataManager.MainPlayer.Data.ApplyData(mainPlayerStats);
        }

        /// <summary>
        /// For each competition with more than one instance, instances are sorted newest year first
        /// and only those before the current year are considered. Completed ones beyond the newest
        /// are removed, and unfinished ones are removed only if their final week falls before the
        /// current year. For example, in year 4 with completed instances for years 3, 2 and 1, year
        /// 3 is kept and years 2 and 1 are removed. Current-year instances are never touched.
        /// </summary>
        public static void CleanCompetitionsInstances() {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();

            int numRemoved = 0;
            Dictionary<int, CompetitionDataVersions> competitions = dataManager.GetCompetitions();
            foreach (KeyValuePair<int, CompetitionDataVersions> competitionEntry in competitions) {
                CompetitionData competition = competitionEntry.Value.FirstVersion;
                int numInstancesToLeave = competition.MacroType == CompetitionMacroType.League ? 1 : 1;
                int numLeavedInstance = 0;
                List<CompetitionInstanceData> competitionInstances = dataManager.GetCompetitionInstances(competition);
                if (competitionInstances.Count > 1) {
                    competitionInstances.Sort(delegate (CompetitionInstanceData ci1, CompetitionInstanceData ci2) {
                        return ci2.Year.CompareTo(ci1.Year);
                    });
                    for (int i = 0; i < competitionInstances.Count; i++) {
                        CompetitionInstanceData competitionInstance = competitionInstances[i];
                        if (competitionInstance.Year < dataManager.selectedGame.CurrentCalendarTime.year) {
                            if (competitionInstance.Status == CompetitionStatus.Completed) {
                                numLeavedInstance++;
                                if (numLeavedInstance > numInstancesToLeave) {
                                    dataManager.RemoveCompetitionInstance(competitionInstance);
                                    numRemoved++;
                                }
                            }
                            else {
                                if (competitionInstance.FinalWeek.year < dataManager.selectedGame.CurrentCalendarTime.year) {
                                    dataManager.RemoveCompetitionInstance(competitionInstance);
                                }
                            }
                        }
                    }
                }
            }
        }

        private static void UpdateAgentsNegotiations() {
            Player mainPlayer = ManagementDataManager.GetInstance().MainPlayer;
            // The main player may be absent, and then nothing is updated.
            if (mainPlayer != null) {
                mainPlayer.UpdateAgentNegotiation();
            }
        }

        /// <summary>
        /// Only the main player's injury level is lowered, by healingAmount.
        /// </summary>
        private static void HealAllPLayersInjuries(int healingAmount) {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            PlayerStats mainPlayerStats = dataManager.MainPlayer.Data.Stats;
            mainPlayerStats.injuryLevel -= healingAmount;
            dataManager.MainPlayer.Data.ApplyData(mainPlayerStats);
        }

        /// <summary>
        /// For each confederation id the main player skips matches in, that sanction's
        /// disqualification count drops by numWeeks and is written back.
        /// </summary>
        private static void UpdatePlayersDisqualifications(int numWeeks) {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            List<int> skipMatchTypesIds = dataManager.MainPlayer.GetSkippingWeekMatchesConfederationsIds();
            for (int i = 0; i < skipMatchTypesIds.Count; i++) {
                int skipCategory = skipMatchTypesIds[i];
                ConfederationSanction playerSanction = dataManager.MainPlayer.Data.GetConfederationSanction(skipCategory);
                playerSanction.disqualifications -= numWeeks;
                dataManager.MainPlayer.Data.ApplyData(playerSanction);
            }
        }
    }
}
