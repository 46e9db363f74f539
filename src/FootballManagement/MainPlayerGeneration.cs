/*
 * Builds the main player's starting record and signs their first club contract. GenerateMainPlayer
 * fills a PlayerDataInfo with default values and wraps it in PlayerData and then Player. It
 * registers both with the ManagementDataManager singleton and initialises the player's references
 * and schedule. MainPlayerFirstContract then reads that player back through manager.MainPlayer, so
 * GenerateMainPlayer has to run first. It prices the contract with the PlayersContractsHandler
 * money formulas.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FootballManagement
{
    public static class MainPlayerGeneration
    {
        /// <summary>
        /// Every collection in the record is created empty rather than left null, so the new player
        /// starts with no items, sponsors, consumables, trainings, sanctions, contracts or
        /// inventory entries.
        /// </summary>
        public static void GenerateMainPlayer()
        {
            PlayerData.PlayerDataInfo playerInfo = new PlayerData.PlayerDataInfo();
            playerInfo.id = "MainPlayer";
            playerInfo.type = PlayerType.Main;
            playerInfo.name = string.Empty;
            playerInfo.surname = string.Empty;
            playerInfo.shirtNum = 1;
            playerInfo.itemsIds = new List<PurchasedPlayerItem>();
            playerInfo.sponsorsIds = new List<int>();
            playerInfo.consumables = new Dictionary<ConsumableType, List<PlayerConsumable>>();
            playerInfo.role = PlayerMacroRole.Attacker;

            playerInfo.stats = new PlayerStats();
            playerInfo.stats.age = 16;
            playerInfo.stats.money = 50;
            playerInfo.stats.gold = 0;
            playerInfo.stats.energy = 100f;
            playerInfo.stats.credits = 7;

            playerInfo.footballSkills = new FootballSkillsData();
            playerInfo.footballSkills.power = 6;
            playerInfo.footballSkills.control = 5;
            playerInfo.footballSkills.technique = 5;
            playerInfo.footballSkills.endurance = 5;
            playerInfo.footballSkills.vision = 5;
            playerInfo.footballSkills.powerFeat = 0;
            playerInfo.footballSkills.controlFeat = 0;
            playerInfo.footballSkills.techniqueFeat = 0;
            playerInfo.footballSkills.enduranceFeat = 0;
            playerInfo.footballSkills.visionFeat = 0;

            // Ten training-level slots, all starting at zero.
            playerInfo.skillsTrainLevel = new int[10];
            playerInfo.completedTrainings = new List<int>();

            playerInfo.staff = new PlayerStaffData();
            playerInfo.staff.physiotherapistLevel = 0;
            playerInfo.staff.personalTrainerLevel = 0;
            playerInfo.staff.personalCoachLevel = 0;
            playerInfo.staff.pressAgentLevel = 0;
            playerInfo.staff.personalTrainerRank = 0;
            playerInfo.staff.personalCoachRank = 0;

            PlayerEffects effects = new PlayerEffects();
            effects.iceSpray = false;
            playerInfo.effects = effects;

            // One statistics entry is added for each of the five game mode categories, all seeded
            // with the hash code of the id string set above.
            playerInfo.statistics = new Dictionary<GameModeCategory, PlayerCategoryStatistics>();
            playerInfo.statistics.Add(GameModeCategory.International, new PlayerCategoryStatistics(GameModeCategory.International, playerInfo.id.GetHashCode()));
            playerInfo.statistics.Add(GameModeCategory.League, new PlayerCategoryStatistics(GameModeCategory.League, playerInfo.id.GetHashCode()));
            playerInfo.statistics.Add(GameModeCategory.Online, new PlayerCategoryStatistics(GameModeCategory.Online, playerInfo.id.GetHashCode()));
            playerInfo.statistics.Add(GameModeCategory.Season, new PlayerCategoryStatistics(GameModeCategory.Season, playerInfo.id.GetHashCode()));
            playerInfo.statistics.Add(GameModeCategory.Career, new PlayerCategoryStatistics(GameModeCategory.Career, playerInfo.id.GetHashCode()));
            // The year-by-club statistics start with a single empty inner list rather than with no
            // lists at all.
            playerInfo.clubsYearsStatistics = new List<List<PlayerInTeamYearStatistics>>();
            playerInfo.clubsYearsStatistics.Add(new List<PlayerInTeamYearStatistics>());

            playerInfo.competitionsStatistics = new List<PlayerCompetitionStatistics>();

            playerInfo.sanctions = new Dictionary<int, ConfederationSanction>();
            playerInfo.agentNegotiatedOffers = new List<TeamId>();

            playerInfo.teamsContracts = new List<PlayerContractData.PlayerContractDataInfo>();
            playerInfo.negotiatingLeagues = new List<int>();
            playerInfo.outOfScopeCompInsts = new List<CompetitionInstanceId>();
            playerInfo.availableNegotiations = 0;
            playerInfo.friendlyMatchEnabled = false;
            playerInfo.inventoryItemsIds = new List<int>();
            // Inventory capacity starts at 3 while the item list itself is empty.
            playerInfo.inventorySize = 3;
            
            // The player's data is wrapped once in PlayerData; the save list and the Player object
            // below both receive this same instance.
            PlayerData playerData = new PlayerData(playerInfo);

            // The order matters here: the data joins the save list first, then the Player is
            // registered with the manager. InitReferences runs only after registration, and the
            // match schedule is refreshed last.
            ManagementDataManager.GetInstance().playersSaver.Add(playerData);
            Player mainPlayer = new Player(playerData);
            ManagementDataManager.GetInstance().AddPlayer(mainPlayer);
            mainPlayer.InitReferences();
            mainPlayer.UpdateScheduledMatches();
            return;
        }

        /// <summary>
        /// Creates an already-signed contract between the main player and the chosen club, with no
        /// negotiation phase. It reads the player from manager.MainPlayer. For example, with player
        /// level 3, club prestige 60 and wealth 1, match money is 180, goal money 18, assist money
        /// 0 (prestige below 90) and man-of-the-match money 45.
        /// </summary>
        public static PlayerContract MainPlayerFirstContract(Team choosenClub)
        {
            ManagementDataManager manager = ManagementDataManager.GetInstance();
            Player mainPlayer = manager.MainPlayer;

            PlayerContractData.PlayerContractDataInfo signedClubContractData = new PlayerContractData.PlayerContractDataInfo();
            signedClubContractData.playerId = mainPlayer.Data.HashCode;
            signedClubContractData.contractorId = choosenClub.Data.CompleteId;
            signedClubContractData.matchMoney = PlayersContractsHandler.PlayerTeamContractMatchMoney(mainPlayer, choosenClub);
            signedClubContractData.goalMoney = PlayersContractsHandler.PlayerTeamContractGoalMoney(mainPlayer, choosenClub, signedClubContractData.matchMoney);
            signedClubContractData.assistMoney = PlayersContractsHandler.PlayerTeamContractAssistMoney(mainPlayer, choosenClub, signedClubContractData.matchMoney);
            signedClubContractData.manOfTheMatchMoney = PlayersContractsHandler.PlayerTeamContractManOfTheMatchMoney(mainPlayer, choosenClub, signedClubContractData.matchMoney);
            // The id follows the C_<player ID>_<n> pattern that PlayersContractsHandler uses, with
            // the number fixed at 1 instead of looked up through GetFirstUnsusedPlayerContractNum.
            signedClubContractData.id = "C_" + mainPlayer.Data.ID + "_1";
            signedClubContractData.phase = ContractPhase.Signed;
            signedClubContractData.renegotiable = false;
            // Relation, auxiliaryRelation and auxiliaryRelation2 all start at the neutral value
            // 50.
            signedClubContractData.relation = 50f;
            signedClubContractData.auxiliaryRelation = 50f;
            signedClubContractData.auxiliaryRelation2 = 50f;
            PlayerContract signedClubContract = mainPlayer.AddContract(signedClubContractData);
            // The schedule is refreshed after AddContract so that it reflects the newly signed
            // contract.
            mainPlayer.UpdateScheduledMatches();

            return signedClubContract;
        }
    }
}
