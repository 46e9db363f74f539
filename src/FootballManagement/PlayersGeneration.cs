/*
 * Generates placeholder CPU players with signed contracts for every club and writes them out as
 * XOR-masked JSON under the persistent data path. GeneratePlayers loads countries and teams,
 * clears existing contracts and gathers each club's new players into playersToSave. It then reads
 * the global names file into globalPlayersData, and only after that calls SaveGeneratedPlayers and
 * SaveGeneratedContracts, which read those fields. The static GenerateTeamPlayers and
 * GenerateNationalOnlyPlayers build players only in memory: they return the infos and fill the
 * out-lists, so other callers can use them without writing files. Roles follow shirt number: 1
 * goalkeeper, 2–5 attacker, 6–9 defender, the rest central.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace FootballManagement {

    public class PlayersGeneration {

        /// <summary>
        /// Name and surname read from the global players file. LoadPlayersGlobalData stores each
        /// entry under the hash of its id, and a missing name or surname key becomes an empty
        /// string.
        /// </summary>
        struct GlobaPlayerData {

            public string id;
            public string name;
            public string surname;
        }

        /// <summary>
        /// Every character of the files read and written here is XORed with this one character.
        /// LoadPlayersGlobalData decodes with it and both save methods encode with it, so all of
        /// them must use the same value.
        /// </summary>
        const char XORValue = '&';
        /// <summary>
        /// Target squad size. Shirt numbers are filled from the team's current player count plus
        /// one up to this value, so a team that already holds 15 or more players gets no new ones.
        /// </summary>
        public const int GeneratedPlayersPerTeam = 15;
        /// <summary>
        /// Cap on how many players in one GenerateTeamPlayers call get a random country other than
        /// the team's. It applies only when forceLeagueCountry is false.
        /// </summary>
        public const int MaxNumForeigners = 3;

        /// <summary>
        /// These paths are relative and use forward slashes. They are prefixed with
        /// FilesUtility.Persistent_Data_Path only when serialized, and each file name gets ".txt"
        /// appended.
        /// </summary>
        string saveDirectory = "Conf" + Path.AltDirectorySeparatorChar +
            "Management" + Path.AltDirectorySeparatorChar + "Generated";
        string globalSaveDirectory = "Conf" + Path.AltDirectorySeparatorChar +
            "Management" + Path.AltDirectorySeparatorChar + "Generated" +
            Path.AltDirectorySeparatorChar + "Global";
        string saveFile = "players";
        string contractsSaveFile = "contracts";
        string globalSaveFile = "players";
        /// <summary>
        /// Filled by GeneratePlayers and null until then, so SaveGeneratedPlayers must not run
        /// before that point.
        /// </summary>
        List<PlayerData> playersToSave;
        /// <summary>
        /// Keyed by the id string's GetHashCode, not by the id itself. SaveGeneratedPlayers looks
        /// entries up by each player's HashCode.
        /// </summary>
        IDictionary<int, GlobaPlayerData> globalPlayersData;

        public PlayersGeneration() {
        }

        /// <summary>
        /// resetPlayersNames ignores names held in the global file. generateCustomNamesPlaceholder
        /// writes "CUSTOM "-prefixed global entries for players whose names are not kept from that
        /// file.
        /// </summary>
        public void GeneratePlayers(bool resetPlayersNames, bool generateCustomNamesPlaceholder) {

            ManagementDataManager dataManager = ManagementDataManager.GetInstance();

            CountriesSaver countriesSaver = dataManager.countriesSaver;
            // Each SaveManager.Load is keyed by its saver's hash code. InitReferences runs only
            // after both countries and teams are loaded, so each object sees the full set of
            // countries and teams.
            SaveManager.Load(countriesSaver.GetHashCode());
            dataManager.InitCountries();

            TeamsSaver clubsSaver = dataManager.teamsSaver;
            SaveManager.Load(clubsSaver.GetHashCode());
            dataManager.InitTeams();

            foreach (KeyValuePair<int, Country> countryEntry in dataManager.GetCountries()) {
                countryEntry.Value.InitReferences();
            }
            Dictionary<int, Team> teams = dataManager.GetTeams();
            foreach (KeyValuePair<int, Team> teamEntry in teams) {
                teamEntry.Value.InitReferences();
            }

            // Existing contracts are cleared before generation. Each club gets forceLeagueCountry
            // true, so every player takes the club's country. playerNumberInNational is 0, and it
            // never equals a shirt number (those start at 1), so no national contracts are made
            // here.
            ManagementDataManager.GetInstance().ClearContracts();
            playersToSave = new List<PlayerData>();

            List<Team> clubs = ManagementDataManager.GetInstance().GetClubs();
            for (int i = 0; i < clubs.Count; i++) {
                Team team = clubs[i];
                List<PlayerData> teamPlayers;
                List<PlayerContractData.PlayerContractDataInfo> teamContracts;
                // The contracts out-list is not used here. Only the PlayerData list is kept for
                // saving.
                GenerateTeamPlayers(team, out teamPlayers, out teamContracts, true, 0);
                playersToSave.AddRange(teamPlayers);
            }

            // All loaded data is saved before the global names file is read. Only after both steps
            // are the two output files written, players first.
            SaveManager.SaveAll();
            LoadPlayersGlobalData();

            SaveGeneratedPlayers(resetPlayersNames, generateCustomNamesPlaceholder);
            SaveGeneratedContracts();
        }

        /// <summary>
        /// Fills the squad from shirt team.Players.Count + 1 up to 15. For example, a team with 12
        /// players gets shirts 13, 14 and 15, all central. forceLeagueCountry true keeps every
        /// player in the team's country. Otherwise the first three generated players take a random
        /// other country. The player whose shirt equals playerNumberInNational also gets a contract
        /// with his country's national team.
        /// </summary>
        public static List<PlayerData.PlayerDataInfo> GenerateTeamPlayers(Team team,
            out List<PlayerData> players, out List<PlayerContractData.PlayerContractDataInfo> contracts,
            bool forceLeagueCountry, int playerNumberInNational) {

            List<PlayerData.PlayerDataInfo> playersInfos = new List<PlayerData.PlayerDataInfo>();
            players = new List<PlayerData>();
            contracts = new List<PlayerContractData.PlayerContractDataInfo>();

            int maxForeigners = MaxNumForeigners;
            int maxPlayers = GeneratedPlayersPerTeam;
            int numAddedForeigners = 0;
            for (int i = team.Players.Count + 1; i <= maxPlayers; i++) {
                // Player data
                int attemptsInc = i;
                string playerIdStr = team.Data.ID + "_" + i;
                while (ManagementDataManager.GetInstance().GetPlayerById(playerIdStr.GetHashCode()) != null) {
                    attemptsInc++;
                    playerIdStr = team.Data.ID + "_" + attemptsInc;
                }
                PlayerData.PlayerDataInfo playerInfo = new PlayerData.PlayerDataInfo();
                playerInfo.id = team.Data.ID + "_" + attemptsInc;
                playerInfo.type = PlayerType.CPU;
                playerInfo.name = "Name_" + team.Data.Name + "_" + attemptsInc;
                playerInfo.surname = "Surname_" + team.Data.Name + "_" + attemptsInc;
                Country playerCountry;
                if (!forceLeagueCountry && numAddedForeigners < maxForeigners) {
                    numAddedForeigners++;
                    // The team's Country reference may be unset, so it falls back to a lookup by
                    // the team data's CountryId.
                    Country teamCountry = team.Country == null ?
                        ManagementDataManager.GetInstance().GetCountryById(team.Data.CountryId) : team.Country;
                    playerCountry = ManagementDataManager.GetInstance().RandomCountryExcluding(teamCountry);
                }
                else {
                    playerCountry = team.Country == null ?
                        ManagementDataManager.GetInstance().GetCountryById(team.Data.CountryId) : team.Country;
                }
                playerInfo.countryId = playerCountry.Data.HashCode;
                playerInfo.itemsIds = new List<PurchasedPlayerItem>();
                playerInfo.sponsorsIds = new List<int>();

                // Role by shirt: 1 is goalkeeper, 2–5 attacker, 6–9 defender, and 10 and up
                // central. For example, shirt 7 becomes a defender.
                if (i == 1) {
                    playerInfo.role = PlayerMacroRole.Goalkeeper;
                }
                else {
                    if (i <= 5) {
                        playerInfo.role = PlayerMacroRole.Attacker;
                    }
                    else {
                        if (i <= 9) {
                            playerInfo.role = PlayerMacroRole.Defender;
                        }
                        else {
                            playerInfo.role = PlayerMacroRole.Central;
                        }
                    }
                }
                playerInfo.shirtNum = i;
                playerInfo.stats = new PlayerStats();

                // PlayerData is built before teamsContracts is set on the info. Its HashCode
                // becomes the playerId of the contracts below.
                PlayerData playerData = new PlayerData(playerInfo);
                players.Add(playerData);

                playerInfo.teamsContracts = new List<PlayerContractData.PlayerContractDataInfo>();

                // Club contract
                PlayerContractData.PlayerContractDataInfo clubContractInfo = new PlayerContractData.PlayerContractDataInfo();
                clubContractInfo.playerId = playerData.HashCode;
                clubContractInfo.contractorId = team.Data.CompleteId;
                clubContractInfo.matchMoney = 0;
                clubContractInfo.goalMoney = 0;
                clubContractInfo.id = "C_" + playerInfo.id + "_1";
                clubContractInfo.phase = ContractPhase.Signed;
                playerInfo.teamsContracts.Add(clubContractInfo);
                contracts.Add(clubContractInfo);

                // Generated National contracts
                if (i == playerNumberInNational) {
                    // The national team comes from the player's chosen country, which may be a
                    // foreign one when forceLeagueCountry is false.
                    Team nationalTeam = playerCountry.NationalTeam;
                    PlayerContractData.PlayerContractDataInfo nationalContractInfo = new PlayerContractData.PlayerContractDataInfo();
                    nationalContractInfo.playerId = playerData.HashCode;
                    nationalContractInfo.contractorId = nationalTeam.Data.CompleteId;
                    nationalContractInfo.matchMoney = 0;
                    nationalContractInfo.goalMoney = 0;
                    nationalContractInfo.id = "C_" + playerInfo.id + "_1";
                    nationalContractInfo.phase = ContractPhase.Signed;
                    playerInfo.teamsContracts.Add(nationalContractInfo);
                    contracts.Add(nationalContractInfo);
                }

                playersInfos.Add(playerInfo);
            }

            return playersInfos;
        }

        /// <summary>
        /// Builds a full 15-player squad for a country without a club. Every player has that
        /// country's nationality and only a signed national-team contract. The country's
        /// NationalTeam must be set, because its CompleteId is read for each contract.
        /// </summary>
        public static List<PlayerData.PlayerDataInfo> GenerateNationalOnlyPlayers(Country country,
            out List<PlayerData> players, out List<PlayerContractData.PlayerContractDataInfo> contracts) {

            List<PlayerData.PlayerDataInfo> playersInfos = new List<PlayerData.PlayerDataInfo>();
            players = new List<PlayerData>();
            contracts = new List<PlayerContractData.PlayerContractDataInfo>();
       
            int maxPlayers = GeneratedPlayersPerTeam;
            for (int i = 1; i <= maxPlayers; i++) {
                // Player data
                int attemptsInc = i;
                // Same free-id search as in GenerateTeamPlayers, but based on the country's ID.
                string playerIdStr = country.Data.ID + "_" + i;
                while (ManagementDataManager.GetInstance().GetPlayerById(playerIdStr.GetHashCode()) != null) {
                    attemptsInc++;
                    playerIdStr = country.Data.ID + "_" + attemptsInc;
                }
                PlayerData.PlayerDataInfo playerInfo = new PlayerData.PlayerDataInfo();
                playerInfo.id = country.Data.ID + "_" + attemptsInc;
                playerInfo.type = PlayerType.CPU;
                playerInfo.name = "Name_" + country.Data.Name + "_" + attemptsInc;
                playerInfo.surname = "Surname_" + country.Data.Name + "_" + attemptsInc;
                Country playerCountry = country;
                playerInfo.countryId = playerCountry.Data.HashCode;
                playerInfo.itemsIds = new List<PurchasedPlayerItem>();
                playerInfo.sponsorsIds = new List<int>();

                if (i == 1) {
                    playerInfo.role = PlayerMacroRole.Goalkeeper;
                }
                else {
                    if (i <= 5) {
                        playerInfo.role = PlayerMacroRole.Attacker;
                    }
                    else {
                        if (i <= 9) {
                            playerInfo.role = PlayerMacroRole.Defender;
                        }
                        else {
                            playerInfo.role = PlayerMacroRole.Central;
                        }
                    }
                }
                playerInfo.shirtNum = i;
                playerInfo.stats = new PlayerStats();

                playerInfo.teamsContracts = new List<PlayerContractData.PlayerContractDataInfo>();

                // Generated National contracts
                Team nationalTeam = playerCountry.NationalTeam;
                PlayerContractData.PlayerContractDataInfo nationalContractInfo = new PlayerContractData.PlayerContractDataInfo();
                // The playerId is the hash of the id string, taken before PlayerData exists. Here
                // PlayerData is built only after the contract is attached to the info.
                nationalContractInfo.playerId = playerInfo.id.GetHashCode();
                nationalContractInfo.contractorId = nationalTeam.Data.CompleteId;
                nationalContractInfo.matchMoney = 0;
                nationalContractInfo.goalMoney = 0;
                nationalContractInfo.id = "C_" + playerInfo.id + "_1";
                nationalContractInfo.phase = ContractPhase.Signed;
                playerInfo.teamsContracts.Add(nationalContractInfo);
                contracts.Add(nationalContractInfo);

                playersInfos.Add(playerInfo);
                PlayerData playerData = new PlayerData(playerInfo);
                players.Add(playerData);
            }

            return playersInfos;
        }

        /// <summary>
        /// Reads the global players file from the players saver's global directory and file name.
        /// If FilesUtility returns null, globalPlayersData stays empty and all names count as new.
        /// Otherwise the text is XOR-decoded and parsed with MiniJSON. The root must hold a
        /// "players" list and every entry needs an "id". A second entry whose id hashes to an
        /// existing key makes Dictionary.Add throw.
        /// </summary>
        void LoadPlayersGlobalData() {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            string filePathDir = dataManager.playersSaver.GlobalConfSaveDirectory;
            string filePathName = dataManager.playersSaver.SaveFile;
            string filePath = filePathDir + Path.AltDirectorySeparatorChar + filePathName;
            char[] dataChars = FilesUtility.ReadFromDataPathToChar(filePath + ".txt");
            string dataStr = null;
            globalPlayersData = new Dictionary<int, GlobaPlayerData>();
            if (dataChars != null) {
                dataChars = FilesUtility.XOR(dataChars, XORValue);
                dataStr = new string(dataChars);
                // The decoded char buffer is dropped once it has been copied into a string.
                dataChars = null;

                Dictionary<string, object> root = MiniJSON.Json.Deserialize(dataStr) as Dictionary<string, object>;
                List<object> playersInfos = (List<object>)root["players"];
                for (int j = 0; j < playersInfos.Count; j++) {
                    Dictionary<string, object> playerInfo = playersInfos[j] as Dictionary<string, object>;

                    GlobaPlayerData player = new GlobaPlayerData();
                    string id = playerInfo["id"].ToString();
                    player.id = id;
                    if (playerInfo.ContainsKey("name")) {
                        player.name = playerInfo["name"].ToString();
                    }
                    else {
                        player.name = string.Empty;
                    }
                    if (playerInfo.ContainsKey("surname")) {
                        player.surname = playerInfo["surname"].ToString();
                    }
                    else {
                        player.surname = string.Empty;
                    }
                    
                    globalPlayersData.Add(id.GetHashCode(), player);
                }
            }
        }

        /// <summary>
        /// A PlayerContractsSaver is created only to read its ItemName, which serves as both the
        /// "id" value and the key of the list. This method adds no entries to that list. The target
        /// directory is created if missing before the XOR-masked JSON is written.
        /// </summary>
        void SaveGeneratedContracts() {
            PlayerContractsSaver contractsSaver = new PlayerContractsSaver();

            string saveDir = saveDirectory;
            string saveFile = contractsSaveFile;
            string filePath = saveDir + Path.AltDirectorySeparatorChar + saveFile;

            Dictionary<string, object> root = new Dictionary<string, object>();
            // Players write
            List<object> players = new List<object>();

            // Add general info
            root.Add("id", contractsSaver.ItemName);
            root.Add("version", "1");
            root.Add(contractsSaver.ItemName, players);


            // Save directories
            if (!FilesUtility.ExistDirectoryAtDataPath(saveDirectory)) {
                FilesUtility.MakeDirectoryAtDataPath(saveDirectory);
            }

            // Serialize
            MiniJSON.Json.SerializeSave(root, FilesUtility.Persistent_Data_Path + Path.AltDirectorySeparatorChar + filePath + ".txt", XORValue);
        }

        /// <summary>
        /// Writes two files. The main one holds, for each player in playersToSave, id, type, name,
        /// surname, countryId, role and shirtNum, all as strings. The global one holds name
        /// entries. An entry is copied from globalPlayersData when names are not reset and the
        /// player's HashCode is present. Otherwise, if placeholders are asked for, the entry uses
        /// the generated names with a "CUSTOM " prefix, for example "CUSTOM Name_X_3". With
        /// neither, the player gets no global entry.
        /// </summary>
        void SaveGeneratedPlayers(bool resetPlayersNames, bool generateCustomNamesPlaceholder) {
            PlayersSaver playersSaver = new PlayersSaver();

            string saveDir = saveDirectory;
            string saveFile = this.saveFile;
            string filePath = saveDir + Path.AltDirectorySeparatorChar + saveFile;

            string globalSaveDir = globalSaveDirectory;
            string globalSaveFile = this.globalSaveFile;
            string globalFilePath = globalSaveDir + Path.AltDirectorySeparatorChar + globalSaveFile;

            Dictionary<string, object> root = new Dictionary<string, object>();
            // Players write
            Dictionary<string, object> globalRoot = new Dictionary<string, object>();
            List<object> globalTeams = new List<object>();
            List<object> players = new List<object>();
            for (int j = 0; j < playersToSave.Count; j++) {
                Dictionary<string, object> playerData = new Dictionary<string, object>();

                playerData.Add("id", playersToSave[j].ID);
                playerData.Add("type", playersToSave[j].Type.ToString());
                playerData.Add("name", playersToSave[j].Name);
                playerData.Add("surname", playersToSave[j].Surname);
                playerData.Add("countryId", playersToSave[j].CountryId.ToString());
                playerData.Add("role", playersToSave[j].Role.ToString());
                playerData.Add("shirtNum", playersToSave[j].ShirtNum.ToString());

                if (!resetPlayersNames && globalPlayersData.ContainsKey(playersToSave[j].HashCode)) {
                    GlobaPlayerData globalPlayerData = globalPlayersData[playersToSave[j].HashCode];
                    IDictionary<string, object> globalPlayerInfo = new Dictionary<string, object>();
                    globalPlayerInfo.Add("id", globalPlayerData.id);
                    globalPlayerInfo.Add("name", globalPlayerData.name);
                    globalPlayerInfo.Add("surname", globalPlayerData.surname);
                    globalTeams.Add(globalPlayerInfo);
                }
                else {
                    if (generateCustomNamesPlaceholder) {
                        IDictionary<string, object> globalPlayerInfo = new Dictionary<string, object>();
                        globalPlayerInfo.Add("id", playersToSave[j].ID);
                        globalPlayerInfo.Add("name", "CUSTOM " + playersToSave[j].Name);
                        globalPlayerInfo.Add("surname", "CUSTOM " + playersToSave[j].Surname);
                        globalTeams.Add(globalPlayerInfo);                   
                    }
                }

                // Do not add composed players
                if (playerData.Keys.Count > 1) {
                    players.Add(playerData);
                }
            }
            globalRoot.Add("players", globalTeams);

            // Add general info
            root.Add("id", playersSaver.ItemName);
            root.Add("version", "1");
            root.Add(playersSaver.ItemName, players);


            // Save directories
            if (!FilesUtility.ExistDirectoryAtDataPath(saveDirectory)) {
                FilesUtility.MakeDirectoryAtDataPath(saveDirectory);
            }
            if (!FilesUtility.ExistDirectoryAtDataPath(globalSaveDirectory)) {
                FilesUtility.MakeDirectoryAtDataPath(globalSaveDirectory);
            }

            // Serialize
            MiniJSON.Json.SerializeSave(root, FilesUtility.Persistent_Data_Path + Path.AltDirectorySeparatorChar + filePath + ".txt", XORValue);
            MiniJSON.Json.SerializeSave(globalRoot, FilesUtility.Persistent_Data_Path + Path.AltDirectorySeparatorChar + globalFilePath + ".txt", XORValue);
        }
    }
}
