/*
 * Decides which leagues and clubs make contract offers to a player, prices those offers, and moves
 * contracts through negotiation, signing, failure and yearly renewal.
 * GenerateInterestedLeaguesNewYear returns a list of leagues in the form
 * GenerateInterestedClubsContracts takes as input. Both methods combine the player's equipped
 * skill average, press-agent level and Season average vote into a modified skill. They then map it
 * through piecewise-linear tables to a prestige ceiling. Every offer starts from
 * PlayerTeamContractMatchMoney, and the goal, assist and man-of-the-match amounts are integer
 * fractions of it. Contracts are created through Player.AddContract with ids of the form C_<player
 * ID>_<n>.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static StaticConf.Management;
using MathUtility;
using UnityEngine;

namespace FootballManagement
{
    public static class PlayersContractsHandler
    {
        private const int interestedLeagueUpperPrestigeOffset = 20;
        private const int interestedClubUpperPrestigeOffset = 20;
        private const int interestedClubLowerPrestigeOffset = 20;

        private const int maxAgeForFeederClubs = 19;

        /// <summary>
        /// These ratios are divisors of match money. For match money 180, goal money is 18, assist
        /// money 9 and man-of-the-match money 45, before the prestige thresholds below are applied.
        /// </summary>
        private const int matchToAssistMoneyRatio = 20;
        private const int matchToGoalMoneyRatio = 10;
        private const int matchToManOfTheMatchMoneyRatio = 4;

        /// <summary>
        /// Assist money is paid only when team prestige is at least 90, and man-of-the-match money
        /// only when it is at least 60; below these thresholds the amount is 0.
        /// </summary>
        private const int minTeamPrestigeForAssistMoney = 90;
        private const int minTeamPrestigeForManOfTheMatchMoney = 60;

        /// <summary>
        /// Creates a contract in the Negotiation phase with all three relations at 50. The numeric
        /// suffix comes from GetFirstUnsusedPlayerContractNum, so the id never matches a contract
        /// the player already holds.
        /// </summary>
        public static PlayerContract NewPlayerTeamContractNegotiation(Player player, Team team, int matchMoney, int goalMoney, int assistMoney, int manOfTheMatchMoney)
        {
            PlayerContractData.PlayerContractDataInfo info = new PlayerContractData.PlayerContractDataInfo();

            info.playerId = player.Data.HashCode;
            string id = "C_" + player.Data.ID + "_";
            id += GetFirstUnsusedPlayerContractNum(player, id).ToString();
            info.contractorId = team.Data.CompleteId;

            info.matchMoney = matchMoney;
            info.goalMoney = goalMoney;
            info.assistMoney = assistMoney;
            info.manOfTheMatchMoney = manOfTheMatchMoney;
            info.relation = 50f;
            info.auxiliaryRelation = 50f;
            info.auxiliaryRelation2 = 50f;
            info.captain = false;
            info.id = id;
            info.phase = ContractPhase.Negotiation;
            info.renegotiable = false;

            return player.AddContract(info);
        }

        /// <summary>
        /// Same as the negotiation builder, except the phase is Signed and the relations are passed
        /// in. The coach relation goes to relation, the team relation to auxiliaryRelation and the
        /// fans relation to auxiliaryRelation2.
        /// </summary>
        public static PlayerContract NewPlayerSignedTeamContract(Player player, Team team, int matchMoney, int goalMoney, int assistMoney, int manOfTheMatchMoney,
                                                                  float coachRelation, float teamRelation, float fansRelation)
        {
            PlayerContractData.PlayerContractDataInfo info = new PlayerContractData.PlayerContractDataInfo();

            info.playerId = player.Data.HashCode;
            string id = "C_" + player.Data.ID + "_";
            id += GetFirstUnsusedPlayerContractNum(player, id).ToString();
            info.contractorId = team.Data.CompleteId;

            info.matchMoney = matchMoney;
            info.goalMoney = goalMoney;
            info.assistMoney = assistMoney;
            info.manOfTheMatchMoney = manOfTheMatchMoney;
            info.relation = coachRelation;
            info.auxiliaryRelation = teamRelation;
            info.auxiliaryRelation2 = fansRelation;
            info.captain = false;
            info.id = id;
            info.phase = ContractPhase.Signed;
            info.renegotiable = false;

            return player.AddContract(info);
        }

        /// <summary>
        /// Probes the ids contractName+1, contractName+2 and so on until GetContractById returns
        /// null. If C_X_1 and C_X_2 exist it returns 3. If only C_X_2 exists it returns 1, so gaps
        /// are reused. The result is never below 1.
        /// </summary>
        public static int GetFirstUnsusedPlayerContractNum(Player player, string contractName)
        {
            int i = 1;
            while (true)
            {
                if (player.GetContractById(contractName + i) == null)
                    break;
                i++;
            }

            return i;
        }

        public static void SignTeamContract(PlayerContract contract)
        {
            var manager = ManagementDataManager.GetInstance();
            // Every change below happens between StartContractsUpdateMacroSequence and
            // EndContractsUpdateMacroSequence, using the Signed change type.
            contract.Player.StartContractsUpdateMacroSequence(PlayerData.ContractChangeType.Signed);

            // The new contract becomes Signed with the WaitForOtherContractRemove event mode
            // before the player's old club contract is removed in the block below.
            contract.SetPhase(ContractPhase.Signed, PlayerData.SetContractPhaseEventMode.WaitForOtherContractRemove);

            Team team = contract.Contractor;

            // Only for Club and FeederClub contractors is the previous signed club contract
            // removed and every pending negotiation failed; other team types keep them.
            if ((team.Data.Type == TeamType.Club) || (team.Data.Type == TeamType.FeederClub) || (team.Data.Type == TeamType.FeederClub))
            {
                contract.Player.RemoveContract(contract.Player.SignedClubContract);
                FailAllNegotiatingContracts(contract.Player, ContractorType.Team);
            }

                // A zeroed statistics row for the current calendar year and the new team is added
                // for every contractor type.
                PlayerInTeamYearStatistics year = new PlayerInTeamYearStatistics();
                year.year = manager.selectedGame.CurrentCalendarTime.year;
                year.teamId = team.Data.CompleteId;
                year.caps = 0;
                year.goals = 0;
                year.assists = 0;
                year.manOfTheMatch = 0;
                contract.Player.Data.ApplyData(year);

            // References are rebuilt after the contract list has changed, and only then is the
            // update sequence closed.
            contract.Player.InitReferences();
            contract.Player.EndContractsUpdateMacroSequence();

            // Only Main and RemoteHuman players trigger the human-match preparation.
            if ((contract.Player.Data.Type == PlayerType.Main) || (contract.Player.Data.Type == PlayerType.RemoteHuman))
                MatchPlayer.GetInstance().PrepareForPlayHumanPlayersMatches();
        }

        /// <summary>
        /// Mid-season offers: a player at a feeder club in a level-1 or level-2 league gets none.
        /// Past that check the code reads player.Club.CurrentLeagueId, so player.Club must be
        /// non-null.
        /// </summary>
        public static void GenerateInterestedLeagueMidYear(Player player)
        {
            if (player.Club != null && player.Club.Data.Type == TeamType.FeederClub && player.Club.CurrentLeague.Level == 2)
                return;
            if (player.Club != null && player.Club.Data.Type == TeamType.FeederClub && player.Club.CurrentLeague.Level == 1)
                return;

            int currentLeagueId = player.Club.CurrentLeagueId;
            // The negotiating leagues are replaced, not extended, by the player's current league
            // alone.
            player.Data.NegotiatingLeagues = new List<int>() { currentLeagueId };
            player.SendGeneratedPlayerContractsInNegotiationEvent();

            var manager = ManagementDataManager.GetInstance();
            var agentNegotiatedOffers = player.Data.AgentNegotiatedOffers;
            // Each team the agent has negotiated with gets a priced negotiation offer.
            // GeneratedAgentNegotiatedOffers is called once, after the whole loop.
            for (int i = 0; i < agentNegotiatedOffers.Count; ++i)
            {
                var teamId = agentNegotiatedOffers[i];
                Team team = manager.GetTeamById(teamId, TeamNotFoundReaction.LoadTeamsAsset);
                GeneratePlayerTeamOffer(player, team);
            }
                player.Data.GeneratedAgentNegotiatedOffers();
        }

        /// <summary>
        /// Chooses the leagues the player may receive offers from at season start and stores their
        /// ids as the negotiating leagues. yearMod shifts the calendar year used to pick the
        /// competitions version.
        /// </summary>
        public static List<CompetitionData> GenerateInterestedLeaguesNewYear(Player player, int yearMod)
        {
            var countries = new List<CompetitionData>();
            var manager = ManagementDataManager.GetInstance();

                int year = manager.selectedGame.CurrentCalendarTime.year + yearMod;
                int latestLeaguesVersionId = manager.selectedGame.CompetitionsVersionInYear(year);
                bool mustForce = false;
                // At a level-2 feeder club the only possible league is Street, added when the club
                // finished in the top 2 of its previous league instance. Rank 3, or no previous
                // instance, leaves the list empty.
                if ((player.Club != null && player.Club.Data.Type == TeamType.FeederClub && player.Club.CurrentLeague.Level == 2))
                {
                var yearMinus1PersonalCategoryStats = player.Club.PreviousLeagueInstance;
                if (yearMinus1PersonalCategoryStats != null)
                {
                    int teamRank = yearMinus1PersonalCategoryStats.GetTeamRank(player.Club.Data.CompleteId);
                    if (teamRank <= 2)
                    {
                        var street = manager.GetCompetitionByIdLatestVersion(StaticConf.Management.LeagueIds.Street);
                        countries.Add(street);
                    }
                }
            }
            else if (player.Club != null && player.Club.Data.Type == TeamType.FeederClub && player.Club.CurrentLeague.Level == 1)
            {
                // Level-1 feeder clubs, like every other case, go through the prestige-based
                // league selection below.
                mustForce = true;
            }
            else
            {
                mustForce = true;
            }
                
            if (mustForce)
            {
                int leaguePrestigePlayerMaxValue = (int)(player.Prestige * StaticConf.Management.Player.PrestigeMultiplierWhenComparingWithInterestedLeagues);
                leaguePrestigePlayerMaxValue += player.EndOfSeasonContractsPrestigeBonus;
                
                bool alreadyConsideredForceCountryInEligibleLeagues = false;
                if (player.EndOfSeasonForceContract != null) {
                    alreadyConsideredForceCountryInEligibleLeagues = false;
                }
                else
                {
                    alreadyConsideredForceCountryInEligibleLeagues = true;
                }
                
                
                // Modified skill is the equipped skill average plus the agent bonus. If the sum
                // exceeds the agent's cap, it becomes max(average, cap + 2). At agent level 2
                // (bonus 15, cap 27) with average 20, the sum 35 exceeds 27, giving max(20, 29) =
                // 29.
                int contractsInterestBonus = ContractsInterestBonusByAgentLevel(player.Data.Staff.pressAgentLevel);
                int contractsInterestMaxResult = ContractsInterestBonusMaxResultByAgentLevel(player.Data.Staff.pressAgentLevel);
                var personalCategoryStats = player.Data.GetStatistics(GameModeCategory.Season);
                float playerAverageVote = personalCategoryStats.AverageVote;

                int modifiedPlayerSkill = (int)player.FootballSkillsWithEquip.AverageValue + contractsInterestBonus;
                if (modifiedPlayerSkill > contractsInterestMaxResult)
                {
                    modifiedPlayerSkill = Mathf.Max((int)player.FootballSkillsWithEquip.AverageValue, contractsInterestMaxResult + 2);
                }

                // When the agent is below level 6 and cannot be upgraded, a low average vote
                // brings no penalty.
                bool skillLimitByResult = player.Data.Staff.pressAgentLevel < 6 && !player.MayUpgradeAgent().mayUpgrade;

                // A vote below 6 subtracts (int)(5 * vote / 6), so a vote of 3 gives -2. A vote of
                // 6 or more adds (int)(5 * vote / 10), so a vote of 7 gives +3.
                float maxChangeApply = 6f;
                if (playerAverageVote < maxChangeApply)
                {
                    if (!skillLimitByResult)
                        modifiedPlayerSkill += (int)(-5f * playerAverageVote / maxChangeApply);
                }
                else
                {
                    modifiedPlayerSkill += (int)(5f * playerAverageVote / 10f);
                }

                // A modified skill of 20 lies between breakpoints 11 and 38 and maps to league
                // prestige 10 + 9*5/27 = 11.
                int leaguePrestigePlayerEnoughtValue = PlayerModifiedSkillToLeaguePrestige(modifiedPlayerSkill);
                var leagues = manager.GetLeagues(latestLeaguesVersionId);
                for (int i = 0; i < leagues.Count; ++i)
                {
                    CompetitionData currentCompetitionData = leagues[i];
                    // Every league with prestige at or below the ceiling qualifies except
                    // LiechtensteinA, which is never added.
                    if (currentCompetitionData.HashCode != StaticConf.Management.LeagueIds.LiechtensteinA && currentCompetitionData.Prestige <= leaguePrestigePlayerEnoughtValue)
                    {
                        countries.AddIfNew(currentCompetitionData);

                        if (!alreadyConsideredForceCountryInEligibleLeagues
                            && player.EndOfSeasonForceContract.countryId == currentCompetitionData.CountryId)
                        {
                            alreadyConsideredForceCountryInEligibleLeagues = true;
                        }
                    }
                }
            }

            // The league ids replace the negotiating leagues. The negotiation event is sent only
            // if at least one league was chosen.
            List<int> leaguesIds = new List<int>();
            for (int i = 0; i < countries.Count; i++)
            {
                leaguesIds.Add(countries[i].HashCode);
            }

            player.Data.NegotiatingLeagues = leaguesIds;

            if (leaguesIds.Count > 0)
            {
                player.SendGeneratedPlayerContractsInNegotiationEvent();
            }
            
            var agentNegotiatedOffers = player.Data.AgentNegotiatedOffers;
            for (int i = 0; i < agentNegotiatedOffers.Count; ++i)
            {
                var teamId = agentNegotiatedOffers[i];
                Team team = manager.GetTeamById(teamId, TeamNotFoundReaction.LoadTeamsAsset);
                GeneratePlayerTeamOffer(player, team);
            }
            player.Data.GeneratedAgentNegotiatedOffers();
            // The returned list may be empty, or may hold only Street in the level-2 feeder case.
            return countries;
        }

        /// <summary>
        /// Loads the team by id, loading the teams asset if it is not found, and then prices the
        /// offer like the Team overload.
        /// </summary>
        public static PlayerContract GeneratePlayerTeamOffer(Player player, TeamId teamId)
        {
            var manager = ManagementDataManager.GetInstance();
            Team team = manager.GetTeamById(teamId, TeamNotFoundReaction.LoadTeamsAsset);
            return GeneratePlayerTeamOffer(player, team);
        }

        /// <summary>
        /// Prices an offer from the match money and its derived amounts, then creates it in the
        /// Negotiation phase. Level 3, prestige 60 and wealth 1 give 180, 18, 0 and 45.
        /// </summary>
        public static PlayerContract GeneratePlayerTeamOffer(Player player, Team team)
        {
            int playerTeamContractMatchMoney = PlayersContractsHandler.PlayerTeamContractMatchMoney(player, team);
            int playerTeamContractGoalMoney = PlayersContractsHandler.PlayerTeamContractGoalMoney(player, team, playerTeamContractMatchMoney);
            int playerTeamContractAssistMoney = PlayersContractsHandler.PlayerTeamContractAssistMoney(player, team, playerTeamContractMatchMoney);
            int playerTeamContractManOfTheMatchMoney = PlayersContractsHandler.PlayerTeamContractManOfTheMatchMoney(player, team, playerTeamContractMatchMoney);
            return PlayersContractsHandler.NewPlayerTeamContractNegotiation(
                player,
                team,
                playerTeamContractMatchMoney,
                playerTeamContractGoalMoney,
                playerTeamContractAssistMoney,
                playerTeamContractManOfTheMatchMoney);
        }

        /// <summary>
        /// Returns the league's clubs as groups, each in the rank order its source gives. It
        /// prefers the instance whose final phase falls in the given year. Otherwise it uses the
        /// most recent instance. With no instance at all, it loads the league's teams and uses the
        /// starting clubs as a single group.
        /// </summary>
        private static List<List<Team>> GetClubsByGroupByRankInMostRecentLeagueInstance(CompetitionData league, int year)
        {
            var manager = ManagementDataManager.GetInstance();
            List<List<Team>> clubsInLeague = new List<List<Team>>();
            var leagueFinalInstance = manager.GetCompetitionInstanceByFinalPhaseYear(league.HashCode, year);
            if (leagueFinalInstance == null)
            {
                var leagueInstance = manager.GetMostRecentCompetitionInstance(league.HashCode, year);
                if (leagueInstance == null)
                {
                    DataScopeTracker.Instance.LoadTeamsInCompetition(league);
                    List<Team> firstYearTeams = manager.GetClubsInLeagueInYear0(league.HashCode);
                    // Starting clubs are sorted by ascending LeagueYear0Rank.
                    firstYearTeams.Sort((t1, t2) => t1.Data.LeagueYear0Rank.CompareTo(t2.Data.LeagueYear0Rank));
                    clubsInLeague.Add(firstYearTeams);
                }
                else
                {
                    // A completely simulated instance supplies its final-phase groups. Any other
                    // instance supplies its overall Ranking as one group.
                    if (leagueInstance.Simulation == CompetitionInstanceData.SimulationType.Complete)
                    {
                        var lastGroups = leagueInstance.FinalPhase.groups;
                        for (int i = 0; i < lastGroups.Count; ++i)
                        {
                            var currentGroup = lastGroups[i];
                            List<Team> groupTeams = manager.GetTeamsByIds(currentGroup.TeamsIdsByRank, TeamNotFoundReaction.LoadTeamsAsset);
                            clubsInLeague.Add(groupTeams);
                        }
                    }
                    else
                    {
                        List<Team> singleGroupTeams = manager.GetTeamsByIds(leagueInstance.Ranking, TeamNotFoundReaction.LoadTeamsAsset);
                        clubsInLeague.Add(singleGroupTeams);
                    }
                }
            }
            else
            {
                var lastGroups = leagueFinalInstance.FinalPhase.groups;
                for (int i = 0; i < lastGroups.Count; ++i)
                {
                    var currentGroup = lastGroups[i];
                    List<Team> groupTeams = manager.GetTeamsByIds(currentGroup.TeamsIdsByRank, TeamNotFoundReaction.LoadTeamsAsset);
                    clubsInLeague.Add(groupTeams);
                }
            }

            return clubsInLeague;
        }

        /// <summary>
        /// Builds negotiation offers from clubs in the given leagues, aiming for about seven clubs
        /// whose prestige fits the player. It adds a few clubs above that level by chance, and
        /// falls back to the lowest-prestige club when nothing qualifies.
        /// </summary>
        public static List<PlayerContract> GenerateInterestedClubsContracts(Player player, List<CompetitionData> leagues, int yearMod)
        {
            var manager = ManagementDataManager.GetInstance();
            // Any week after week 1 counts as mid-year, which changes both how clubs are sorted
            // and how the list is trimmed.
            bool isMidYear = manager.selectedGame.CurrentCalendarTime.week > 1;

            List<Team> noClubMustPlaceYouTeamsInterested = new List<Team>();
            // The starting value 1000 acts as a minimum to beat. A lower-prestige club clears the
            // list and becomes the new minimum, and a club with equal prestige is appended.
            int noClubMustPlaceYouTeamsInterestedMinPrestige = 1000;

            List<Team> feederClubsInterested = new List<Team>();
            List<Team> afterFeederClubsInterested = new List<Team>();

            int contractsInterestBonus = ContractsInterestBonusByAgentLevel(player.Data.Staff.pressAgentLevel);
            int contractsInterestMaxResult = ContractsInterestBonusMaxResultByAgentLevel(player.Data.Staff.pressAgentLevel);
            var personalCategoryStats = player.Data.GetStatistics(GameModeCategory.Season);
            float playerAverageVote = personalCategoryStats.AverageVote;
            // This is the same modified-skill calculation as in GenerateInterestedLeaguesNewYear,
            // but the result is mapped through the team-prestige table.
            int modifiedPlayerSkill = (int)player.FootballSkillsWithEquip.AverageValue + contractsInterestBonus;
            if (modifiedPlayerSkill > contractsInterestMaxResult)
            {
                modifiedPlayerSkill = Mathf.Max((int)player.FootballSkillsWithEquip.AverageValue, contractsInterestMaxResult + 2);
            }

            bool skillLimitByResult = player.Data.Staff.pressAgentLevel < 6 && !player.MayUpgradeAgent().mayUpgrade;

            float maxChangeApply = 6f;
            if (playerAverageVote < maxChangeApply)
            {
                if (!skillLimitByResult)
                    modifiedPlayerSkill += (int)(-5f * playerAverageVote / maxChangeApply);
            }
            else
            {
                modifiedPlayerSkill += (int)(5f * playerAverageVote / 10f);
            }
            
            // A modified skill of 20 gives team prestige limit 20 + 9*15/27 = 25.
            int teamPrestigeLimit = PlayerModifiedSkillToTeamPrestige(modifiedPlayerSkill);
            for (int i = 0; i < leagues.Count; ++i)
            {
                var league = leagues[i];
                var clubsInLeague = GetClubsByGroupByRankInMostRecentLeagueInstance(league, manager.selectedGame.CurrentCalendarTime.year + yearMod);
                if (isMidYear)
                {
                    for (int teamRankVec = 0; teamRankVec < clubsInLeague.Count; teamRankVec++)
                    {
                        var clubsInLeagueRanking = clubsInLeague[teamRankVec];
                        for (int teamRank = 0; teamRank < clubsInLeagueRanking.Count; teamRank++)
                        {
                            var team = clubsInLeagueRanking[teamRank];
                            // The player's current club and clubs already negotiating with the
                            // player are never considered.
                            if (team != player.Club && !player.IsNegotiatinContractWithTeam(team))
                            {
                                if (team.Prestige < noClubMustPlaceYouTeamsInterestedMinPrestige)
                                {
                                    noClubMustPlaceYouTeamsInterested.Clear();
                                    noClubMustPlaceYouTeamsInterested.Add(team);
                                    noClubMustPlaceYouTeamsInterestedMinPrestige = team.Prestige;
                                }
                                else if (team.Prestige == noClubMustPlaceYouTeamsInterestedMinPrestige)
                                {
                                    noClubMustPlaceYouTeamsInterested.Add(team);
                                }
                                // Mid-year, the first club of each group never enters the main
                                // list, even within the limit; it goes to the pool of extra
                                // candidates instead.
                                if (teamRank > 0 && team.Prestige <= teamPrestigeLimit){
                                    feederClubsInterested.Add(team);
                                }
                                else {
                                    afterFeederClubsInterested.Add(team);
                                }
                            }
                        }
                    }
                }
                else
                {   
                    for (int teamRankVec = 0; teamRankVec < clubsInLeague.Count; teamRankVec++)
                    {
                        var clubsInLeagueRanking = clubsInLeague[teamRankVec];
                        for (int teamRank = 0; teamRank < clubsInLeagueRanking.Count; teamRank++)
                        {
                            var team = clubsInLeagueRanking[teamRank];
                            if (team != player.Club && !player.IsNegotiatinContractWithTeam(team))
                            {
                                if (team.Prestige < noClubMustPlaceYouTeamsInterestedMinPrestige)
                                {
                                    noClubMustPlaceYouTeamsInterested.Clear();
                                    noClubMustPlaceYouTeamsInterested.Add(team);
                                    noClubMustPlaceYouTeamsInterestedMinPrestige = team.Prestige;
                                }
                                else if (team.Prestige == noClubMustPlaceYouTeamsInterestedMinPrestige)
                                {
                                    noClubMustPlaceYouTeamsInterested.Add(team);
                                }
                                // At season start rank is ignored, and only prestige against the
                                // limit decides which list a club joins.
                                if (team.Prestige <= teamPrestigeLimit){
                                    feederClubsInterested.Add(team);
                                }
                                else {
                                    afterFeederClubsInterested.Add(team);
                                }
                            }
                        }
                    }
                }
            }

            if (isMidYear)
            {
                // Mid-year, more than seven candidates are thinned per league and per group. With
                // 3 leagues each league gets max(2, 7/3) = 2 places. A league with 2 groups then
                // gets max(2, 2/2) = 2 per group.
                if (feederClubsInterested.Count > 7)
                {
                    List<Team> selectedTeams = new List<Team>();
                    int maxTeamsForEachLeague = Mathf.Max(2, 7 / leagues.Count);
                    for (int i = 0; i < leagues.Count; ++i)
                    {
                        var league = leagues[i];
                        var clubsInLeague = GetClubsByGroupByRankInMostRecentLeagueInstance(league, manager.selectedGame.CurrentCalendarTime.year + yearMod);
                        int maxTeamsForEachLeagueRanking = Mathf.Max(2, maxTeamsForEachLeague / clubsInLeague.Count);
                        for (int teamRankVec = 0; teamRankVec < clubsInLeague.Count; teamRankVec++)
                        {
                            var leagueRankingClubs = clubsInLeague[teamRankVec].Where(t => feederClubsInterested.Contains(t)).ToList();
                            if (leagueRankingClubs.Count > maxTeamsForEachLeagueRanking)
                            {
                                int totalExtras = maxTeamsForEachLeagueRanking + 1;
                                int rankingTeamDiff = leagueRankingClubs.Count - maxTeamsForEachLeagueRanking;
                                // Before each pick, gaps[k] clubs are skipped and then one is
                                // taken, so picks spread along the group's ranking instead of all
                                // coming from its top.
                                var gaps = MathUtility.MathUtility.EvenlyDistributeNumber(rankingTeamDiff,totalExtras);
                                int rankingPos = 0;
                                for (int leagueRanking = 0; leagueRanking < maxTeamsForEachLeagueRanking; leagueRanking++)
                                {
                                    rankingPos += gaps[leagueRanking];
                                    selectedTeams.Add(leagueRankingClubs[rankingPos]);
                                    rankingPos++;
                                }
                            }
                            else
                            {
                                for (int leagueRanking = 0; leagueRanking < leagueRankingClubs.Count; leagueRanking++)
                                {
                                    selectedTeams.Add(leagueRankingClubs[leagueRanking]);
                                }
                            }
                        }
                    }
                    feederClubsInterested.Clear();
                    feederClubsInterested = selectedTeams;
                }
            }
            else
            {
                // At season start, a random seven are kept.
                feederClubsInterested.Shuffle();
                if (feederClubsInterested.Count > 7)
                {
                    feederClubsInterested.RemoveRange(7, feederClubsInterested.Count - 7);
                }
            }

            // The target is 7 minus the current count, never below 0, yet at least two extra clubs
            // are always tried. With 5 clubs, 2 are tried; with 0 clubs, 7 are tried.
            int feederClubsNeededCount = Mathf.Max(0, 7 - feederClubsInterested.Count);
            int feederTrialsSeconds = Mathf.Max(2, feederClubsNeededCount);

            int afterFeederClubsIncorporated = 0;
            if (feederTrialsSeconds > 0)
            {
                afterFeederClubsInterested.Shuffle();
                for (int afterFeederClubsInterestedTry = 0; 
                     (afterFeederClubsIncorporated < feederTrialsSeconds && afterFeederClubsInterestedTry < afterFeederClubsInterested.Count);
                     ) {
                    // Each inner pass scans forward to the next club that passes the checks and
                    // then stops. The outer loop ends once enough clubs are added or the pool runs
                    // out.
                    while(afterFeederClubsInterestedTry < afterFeederClubsInterested.Count){
                        Team team = afterFeederClubsInterested[afterFeederClubsInterestedTry];
                        afterFeederClubsInterestedTry++;

                        // The chance of acceptance is 100 - 25 * (prestige above the limit)
                        // percent. A club 2 points above the limit has a 50% chance, one 4 or more
                        // above has none, and one at or below the limit is always accepted.
                        if (team != player.Club &&
                            !player.IsNegotiatinContractWithTeam(team) &&
                            UnityEngine.Random.Range(0, 100) < 100 - (int)((team.Prestige - teamPrestigeLimit) * 25f)
                        )
                        {
                            feederClubsInterested.Add(team);
                            afterFeederClubsIncorporated++;
                            break;
                        }
                    }
                }
            }

            // No club is interested in the player: pick one of the lowest prestige clubs at random
            if (feederClubsInterested.Count == 0 && noClubMustPlaceYouTeamsInterested.Count > 0)
            {
                // This runs only when no club qualified: one of the lowest-prestige eligible clubs
                // is chosen uniformly at random.
                Team team = noClubMustPlaceYouTeamsInterested[UnityEngine.Random.Range(0, noClubMustPlaceYouTeamsInterested.Count)];
                feederClubsInterested.Add(team);
            }

            // mustForce is false exactly when an end-of-season force contract exists. It stays
            // false while that country's offer has not been made yet.
            bool mustForce = false;
            if (player.EndOfSeasonForceContract != null) {
                mustForce = false;
            }
            else
            {
                mustForce = true;
            }

            List<PlayerContract> contracts = new List<PlayerContract>();
            for (int i = 0; i < feederClubsInterested.Count; i++)
            {
                Team team = feederClubsInterested[i];
                int playerTeamContractMatchMoney;
                // The first listed club from the force country gets its match money scaled by 1 +
                // moneyBonus, so 180 with a bonus of 0.2 becomes 216. The derived amounts follow
                // from that scaled value.
                if (!mustForce && player.EndOfSeasonForceContract.countryId == team.Country.Data.HashCode)
                {
                    playerTeamContractMatchMoney = (int)(PlayersContractsHandler.PlayerTeamContractMatchMoney(player, team) * (1f + player.EndOfSeasonForceContract.moneyBonus));
                    mustForce = true;
                }
                else
                {
                    playerTeamContractMatchMoney = PlayersContractsHandler.PlayerTeamContractMatchMoney(player, team);
                }
                int playerTeamContractGoalMoney = PlayersContractsHandler.PlayerTeamContractGoalMoney(player, team, playerTeamContractMatchMoney);
                int playerTeamContractAssistMoney = PlayersContractsHandler.PlayerTeamContractAssistMoney(player, team, playerTeamContractMatchMoney);
                int playerTeamContractManOfTheMatchMoney = PlayersContractsHandler.PlayerTeamContractManOfTheMatchMoney(player, team, playerTeamContractMatchMoney);
                PlayerContract contract = PlayersContractsHandler.NewPlayerTeamContractNegotiation(
                    player,
                    team,
                    playerTeamContractMatchMoney,
                    playerTeamContractGoalMoney,
                    playerTeamContractAssistMoney,
                    playerTeamContractManOfTheMatchMoney);
                contracts.Add(contract);
            }

            // If no listed club came from the force country, one random club of that country is
            // added with the same bonus-scaled offer.
            if (!mustForce)
            {
                Country forceCountry = ManagementDataManager.GetInstance().GetCountryById(player.EndOfSeasonForceContract.countryId);
                Team team = forceCountry.GetRandomClub();
                int playerTeamContractMatchMoney = (int)(PlayersContractsHandler.PlayerTeamContractMatchMoney(player, team) * (1f + player.EndOfSeasonForceContract.moneyBonus));
                int playerTeamContractGoalMoney = PlayersContractsHandler.PlayerTeamContractGoalMoney(player, team, playerTeamContractMatchMoney);
                int playerTeamContractAssistMoney = PlayersContractsHandler.PlayerTeamContractAssistMoney(player, team, playerTeamContractMatchMoney);
                int playerTeamContractManOfTheMatchMoney = PlayersContractsHandler.PlayerTeamContractManOfTheMatchMoney(player, team, playerTeamContractMatchMoney);
                PlayerContract contract = PlayersContractsHandler.NewPlayerTeamContractNegotiation(
                    player,
                    team,
                    playerTeamContractMatchMoney,
                    playerTeamContractGoalMoney,
                    playerTeamContractAssistMoney,
                    playerTeamContractManOfTheMatchMoney);
                contracts.Add(contract);
                mustForce = true;
            }
            
            
            return contracts;
        }

        /// <summary>
        /// Moves every Negotiation or Negotiated contract to Failed, sending the events
        /// immediately. It then removes all failed contracts, including ones that had already
        /// failed, and clears the negotiating leagues.
        /// </summary>
        public static void FailAllNegotiatingContracts(Player player, ContractorType type)
        {
            List<PlayerContract> contractsToRemove = new List<PlayerContract>();
            for (int j = 0; j < player.Contracts.Count; j++)
            {
                PlayerContract info = player.Contracts[j];
                if (info.Data.phase == ContractPhase.Negotiation || info.Data.phase == ContractPhase.Negotiated)
                {
                    info.SetPhase(ContractPhase.Failed, PlayerData.SetContractPhaseEventMode.SendImmediately);
                }

                if (info.Data.phase == ContractPhase.Failed)
                {
                    contractsToRemove.Add(info);
                }
            }

            var manager = ManagementDataManager.GetInstance();
            // Removal happens after the loop rather than inside it, so the indexed walk over
            // player.Contracts is not disturbed.
            manager.RemovePlayerContracts(contractsToRemove);

            player.Data.EmptyNegotiatingLeagues();

            // The code assumes the player has a signed club contract here.
            player.SignedClubContract.SetNotRenegotiable();
        }

        /// <summary>
        /// Integer division truncates, so match money below 10 gives no goal money.
        /// </summary>
        public static int PlayerTeamContractGoalMoney(Player player, Team team, int matchMoney)
        {
            return matchMoney / matchToGoalMoneyRatio;
        }

        public static int PlayerTeamContractManOfTheMatchMoney(Player player, Team team, int matchMoney)
        {
            if (team.Prestige >= minTeamPrestigeForManOfTheMatchMoney)
            {
                return matchMoney / matchToManOfTheMatchMoneyRatio;
            }
            else
            {
                return 0;
            }
        }

        public static int PlayerTeamContractAssistMoney(Player player, Team team, int matchMoney)
        {
            if (team.Prestige >= minTeamPrestigeForAssistMoney)
            {
                return matchMoney / matchToAssistMoneyRatio;
            }
            else
            {
                return 0;
            }
        }

        public static int PlayerTeamContractMatchMoney(Player player, Team team)
        {
            return PlayerTeamContractMatchMoney(player.Data.Stats.Level, team.Prestige, team.Data.Wealth);
        }
        /// <summary>
        /// For level 3, prestige 60 and wealth 1: low = 3*3*5*1 = 45 and high = 270, giving 45 +
        /// 225*60/100 = 180. The floor of 5 applies only when wealth is positive, so zero wealth
        /// can give 0.
        /// </summary>
        public static int PlayerTeamContractMatchMoney(int playerLevel, int teamPrestige, float teamWealth)
        {
            float equipRal = teamPrestige;
            float trainingRal = playerLevel;
            float salaryLowBoundary = (float)(trainingRal * trainingRal * 5f * teamWealth);
            float salaryHighBoundary = salaryLowBoundary * 6f;
            float termino = salaryLowBoundary + (((salaryHighBoundary - salaryLowBoundary) * equipRal) / 100f);
            int moneyToConsider = (int)termino;
            if (teamWealth > 0)
                moneyToConsider = Mathf.Max(moneyToConsider, 5);
            return moneyToConsider;
        }

        /// <summary>
        /// Renews the current club contract at most once per year and club. An existing statistics
        /// row for this year and club marks the renewal as done. Pending negotiations are failed
        /// before the renewal.
        /// </summary>
        public static void RenewCurrentClubContract(Player player)
        {
            if (player.Club != null)
            {
                if (!player.Data.HasClubYearStatistics(ManagementDataManager.GetInstance().selectedGame.CurrentCalendarTime.year, player.Club.Data.CompleteId))
                {
                    FailAllNegotiatingContracts(player, ContractorType.Team);
                    player.SignedClubContract.Renew();
                        PlayerInTeamYearStatistics year = new PlayerInTeamYearStatistics();
                        year.year = ManagementDataManager.GetInstance().selectedGame.CurrentCalendarTime.year;
                        year.teamId = player.Club.Data.CompleteId;
                        year.caps = 0;
                        year.goals = 0;
                        year.assists = 0;
                        year.manOfTheMatch = 0;
                        player.Data.ApplyData(year);
                }
            }
        }

        /// <summary>
        /// The national-team renewal uses the same once-per-year guard but leaves pending
        /// negotiations untouched.
        /// </summary>
        public static void RenewNationalContract(Player player)
        {
            if (player.NationalTeam != null)
            {
                if (!player.Data.HasClubYearStatistics(ManagementDataManager.GetInstance().selectedGame.CurrentCalendarTime.year, player.NationalTeam.Data.CompleteId))
                {
                    player.NationalContract.Renew();
                    PlayerInTeamYearStatistics year = new PlayerInTeamYearStatistics();
                    year.year = ManagementDataManager.GetInstance().selectedGame.CurrentCalendarTime.year;
                    year.teamId = player.NationalTeam.Data.CompleteId;
                    year.caps = 0;
                    year.goals = 0;
                    year.assists = 0;
                    year.manOfTheMatch = 0;
                    player.Data.ApplyData(year);
                }
            }
        }

        /// <summary>
        /// Agent levels 1 to 6 map to rising skill thresholds; any other level gives 0.
        /// </summary>
        public static int MinSkillforAgentLevel(int agentLevel)
        {
            switch (agentLevel)
            {
                case 1:
                    return 0;
                case 2:
                    return 12;
                case 3:
                    return 23;
                case 4:
                    return 35;
                case 5:
                    return 50;
                case 6:
                    return 65;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Any agent level outside 1 to 6 gives no bonus.
        /// </summary>
        public static int ContractsInterestBonusByAgentLevel(int agentLevel)
        {
            switch (agentLevel)
            {
                case 1:
                    return 0;
                case 2:
                    return 15;
                case 3:
                    return 15;
                case 4:
                    return 15;
                case 5:
                    return 20;
                case 6:
                    return 28;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// This is the cap used with the bonus: a modified skill above it is reset to max(average,
        /// cap + 2).
        /// </summary>
        public static int ContractsInterestBonusMaxResultByAgentLevel(int agentLevel)
        {
            switch (agentLevel)
            {
                case 1:
                    return 0;
                case 2:
                    return 27;
                case 3:
                    return 38;
                case 4:
                    return 46;
                case 5:
                    return 60;
                case 6:
                    return 73;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Linear interpolation between matching breakpoints, using integer division. A skill of 50
        /// lies between 46 and 60 and gives 20 + 4*14/14 = 24. A skill of 100 or more gives 100,
        /// and a negative skill gives a negative result.
        /// </summary>
        public static int PlayerModifiedSkillToLeaguePrestige(int modifiedPlayerSkills)
        {
            int[] modifiedPrestiges = {0, 5, 11, 38, 46, 60, 73, 100};
            int[] leaguePrestiges = {0, 5, 10, 15, 20, 34, 45, 100};

            for (int i = 1; i < modifiedPrestiges.Length; ++i)
            {
                int modifiedPrestigeFrom = modifiedPrestiges[i];
                if (modifiedPlayerSkills < modifiedPrestigeFrom)
                {
                    return leaguePrestiges[i-1] + (modifiedPlayerSkills - modifiedPrestiges[i-1]) * (leaguePrestiges[i] - leaguePrestiges[i-1]) / (modifiedPrestigeFrom - modifiedPrestiges[i-1]);
                }
            }
            return leaguePrestiges[leaguePrestiges.Length-1];
        }

        /// <summary>
        /// Same interpolation onto team prestige; a skill of 50 gives 45 + 4*15/14 = 49.
        /// </summary>
        public static int PlayerModifiedSkillToTeamPrestige(int modifiedPlayerSkills)
        {
            int[] modifiedPrestiges = {0, 5, 11, 38, 46, 60, 73, 100};
            int[] teamPrestiges = {0, 10, 20, 35, 45, 60, 85, 100};

            for (int i = 1; i < modifiedPrestiges.Length; ++i)
            {
                int modifiedPrestigeFrom = modifiedPrestiges[i];
                if (modifiedPlayerSkills < modifiedPrestigeFrom)
                {
                    return teamPrestiges[i-1] + (modifiedPlayerSkills - modifiedPrestiges[i-1]) * (teamPrestiges[i] - teamPrestiges[i-1]) / (modifiedPrestigeFrom - modifiedPrestiges[i-1]);
                }
            }
            return teamPrestiges[teamPrestiges.Length-1];
        }
    }
}
