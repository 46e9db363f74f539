/*
 * Defines a country's top-division league as a competition. Each constructor except the
 * parameterless one derives fullId and id from the country's string id plus "A", then calls Init.
 * Init sets quickScheduling to LeagueQuickScheduling, registers one phase scheduler and, when
 * numTeams is still 0, counts the clubs registered under id. GenerateCompetitionDataInfo turns
 * these fields into the stored league definition. GenerateClubsInfos and RuntimeGenerateClubs
 * create numbered placeholder clubs, with their players and contracts, in the
 * ManagementDataManager singleton. GenerateInstance returns a copy bound to a
 * CompetitionInstanceData, which both schedulers read.
 */
namespace FootballManagement
{
    using System.Collections.Generic;
    using UnityEngine;

    public class LeagueA : Competition, League
    {
        // Fixed local variables
        const int divisionNumber = 1; // League A

        // Customized local variables
        string fullId;
        /// <summary>
        /// Hash of fullId. Init uses it as the key for its club lookup, and every generated club
        /// carries it as its only leagueIds entry.
        /// </summary>
        int id;
        /// <summary>
        /// Source of every derived id: fullId, the competition id and the club ids all start with
        /// this string.
        /// </summary>
        string countryFullId; // country id
        /// <summary>
        /// Every constructor except the parameterless one sets this to the hash of countryFullId,
        /// even when given an int country id. That hash is what GetCountryById receives again in
        /// GenerateCompetitionDataInfo and through GenerateInstance.
        /// </summary>
        int countryId; // country id
        /// <summary>
        /// Zero means not given. Init then replaces it with the number of clubs found for this
        /// league.
        /// </summary>
        int numTeams;
        /// <summary>
        /// Numbers of parallel leagues in divisions 1 and 2, and 1 unless the four-int constructor
        /// sets them. Only GenerateCompetitionDataInfo reads them, to size direct relegation.
        /// </summary>
        int numDivision1Leagues;
        int numDivision2Leagues;

        /// <summary>
        /// Runs no Init, so no scheduler is registered and the ids stay at their defaults.
        /// </summary>
        public LeagueA() : base() {}

        /// <summary>
        /// This constructor sets no numTeams, so Init looks up the clubs of this league to fill
        /// it.
        /// </summary>
        public LeagueA(string countryId)
        {
            countryFullId = countryId;
            this.countryId = countryFullId.GetHashCode();
            fullId = countryId + "A";
            id = fullId.GetHashCode();
            numDivision1Leagues = 1;
            numDivision2Leagues = 1;
            // Init comes last because its club lookup uses id, which is set just above.
            Init();
        }

        /// <summary>
        /// Here fullId is built from the string country id, e.g. "XYZ" gives "XYZA". The int
        /// constructors below build it the same way from the resolved string ID.
        /// </summary>
        public LeagueA(string countryId, int numTeams)
        {
            countryFullId = countryId;
            this.countryId = countryFullId.GetHashCode();
            fullId = countryId + "A";
            id = fullId.GetHashCode();
            this.numTeams = numTeams;               // Asumming this league is the league correspondent to 1st division (league A)
            numDivision1Leagues = 1;
            numDivision2Leagues = 1;
            Init();
        }

        public LeagueA(int countryId, int numTeams)
        {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            Country country = dataManager.GetCountryById(countryId);
            // The int parameter is only used to find the country. Its Data.ID becomes the string
            // id, and all other ids are derived from that.
            countryFullId = country.Data.ID;
            this.countryId = countryFullId.GetHashCode();
            // This concatenates countryFullId, so the league id hash matches the competition data id.
            fullId = countryFullId + "A";
            id = fullId.GetHashCode();
            this.numTeams = numTeams; // Asumming this league is the league correspondent to 1st division (league A)
            numDivision1Leagues = 1;
            numDivision2Leagues = 1;
            Init();
        }

        /// <summary>
        /// Only constructor that sets the division counts; the others fix both at 1.
        /// </summary>
        public LeagueA(int countryId, int numTeams, int numDivision1Leagues, int numDivision2Leagues)
        {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            Country country = dataManager.GetCountryById(countryId);
            countryFullId = country.Data.ID;
            this.countryId = countryFullId.GetHashCode();
            fullId = countryFullId + "A";
            id = fullId.GetHashCode();
            this.numTeams = numTeams; // Asumming this league is the league correspondent to 1st division (league A)
            this.numDivision1Leagues = numDivision1Leagues;
            this.numDivision2Leagues = numDivision2Leagues;
            Init();
        }

        /// <summary>
        /// Goes through the two-int constructor, so data.CountryId is resolved with GetCountryById
        /// and both division counts become 1.
        /// </summary>
        public LeagueA(CompetitionData data) : this(data.CountryId, data.NumTeams){ }

        public LeagueA(int countryId, int numTeams, CompetitionInstanceData instanceData) : this(countryId, numTeams)
        {
            // Assigned after the chained constructor and its Init have finished. Both
            // LeagueQuickScheduling and LeagueRoundRobin read competitionInstance.
            competitionInstance = instanceData;
        }

        private void Init()
        {
            // phasesSchedulers gets one entry, matching the single phase built in
            // GenerateCompetitionDataInfo.
            quickScheduling = LeagueQuickScheduling;
            phasesSchedulers.Add(LeagueRoundRobin);
            if (numTeams == 0)
            {
                ManagementDataManager dataManager = ManagementDataManager.GetInstance();
                // The lookup passes id and 1. If no clubs are registered yet, numTeams stays 0.
                List<Team> teams = dataManager.GetClubsInLeague(id, 1);
                numTeams = teams.Count; // Asumming this league is the league correspondent to 1st division (league A)
            }
        }

        public bool LeagueQuickScheduling()
        {
            // Reads the clubs for the instance's CompetitionId and Year and adds the ranking from
            // QuickSimulateTeamsRanking to the instance, reporting true every time. Needs
            // competitionInstance, which among these constructors only the instance constructor
            // sets.
            List<Team> clubs = ManagementDataManager.GetInstance().GetClubsInLeague(competitionInstance.CompetitionId, competitionInstance.Year);
            competitionInstance.AddToRanking(CompetitionSchedulingUtils.QuickSimulateTeamsRanking(clubs));
            return true;
        }

        public bool LeagueRoundRobin(SchedulingData data)
        {
            // Returns false, leaving data untouched, until the instance reports promotions and
            // relegations complete. Only then are the year's clubs read.
            if (!competitionInstance.PromotionsAndRelegationsAreComplete())
            {
                return false;
            }

            // Teams
            List<Team> clubs = ManagementDataManager.GetInstance().GetClubsInLeague(competitionInstance.CompetitionId, competitionInstance.Year);

            // Fill scheduling data
            List<Team> group1 = data.GetList(ListIdentifier.List1Group1);
            // Every club of the league goes into the one group list, and AddRange appends to
            // whatever the list already holds.
            group1.AddRange(clubs);

            return true;
        }

        /**
        * 
        * It generates the data of the league (CompetitionData).
        * 
        **/
        public CompetitionData GenerateCompetitionData()
        {
            // Wraps the info from GenerateCompetitionDataInfo in a new CompetitionData.
            return new CompetitionData(GenerateCompetitionDataInfo());
        }

        public CompetitionData.CompetitionDataInfo GenerateCompetitionDataInfo()
        {
            CompetitionData.CompetitionDataInfo info = new CompetitionData.CompetitionDataInfo();

            // ID
            info.id = countryFullId + "A";

            // Groups
            info.groups = new List<string>();

            // Base Template
            info.template = GetType().Name;

            // Country reference
            info.countryFullId = countryFullId;
            // The hash stored here is also what GetCountryById receives a few lines down to build
            // the name.
            info.countryId = countryId;

            // Level
            info.level = divisionNumber;

            // Input competitions references
            info.inputCompetitionsOffset = 0;

            // Name
            Country countryObject = ManagementDataManager.GetInstance().GetCountryById(countryId);
            // A country named "X" gives "X League A".
            info.name = countryObject.Data.Name + " League A";

            // Direct relegation-promotion rules
            int numDirectPromotion;
            // Without a second-division league there is nowhere to drop, so the count is 0.
            if (numDivision2Leagues == 0)
            {
                numDirectPromotion = 0;
            }
            else
            {
                // Otherwise the count is the larger of the two league counts, raised to at least
                // 2.
                numDirectPromotion = Mathf.Max(numDivision2Leagues, numDivision1Leagues);
                numDirectPromotion = Mathf.Max(numDirectPromotion, 2);
            }

            // Top division, so nobody is promoted.
            info.numDirectPromotion = 0;
            // Integer division spreads the drops over the first-division leagues. Defaults 1 and 1
            // give max(1,1) = 1, raised to 2, then 2 / 1 = 2. With 2 first- and 3 second-division
            // leagues the total is 3, and 3 / 2 = 1.
            info.numDirectRelegation = numDirectPromotion / numDivision1Leagues;
            info.numPlayoffPromotion = 0;
            info.numPlayoutRelegation = 0;
            info.numPotetialWinners = 0;
            // One champion.
            info.numWinners = 1;
            info.numLaterPlayoffPromotion = 0;
            info.numLaterPlayoutRelegation = 0;
            info.playoffNumTeams = 0;
            info.playoutNumTeams = 0;

            // Type
            info.type = CompetitionType.League;

            // Prestige 
            info.prestige = 0;

            // Version
            info.version = 1;

            // Years offset
            info.yearsOffset = 0;

            // Years frequency
            info.yearsFrequency = 1;

            // Ranking tie-solution rules
            info.rankingTieSolutionSteps = RankingTieSolution.GetAvulsaSolutionSteps();

            // Num Visible teams		
            info.numTeams = numTeams;

            // Competition phases
            info.phases = new List<CompetitionPhaseData>();

            // Main LEAGUE phase
            CompetitionPhaseData phase1 = new CompetitionPhaseData();
            phase1.type = CompetitionPhaseType.RoundRobin;
            phase1.winnersRankOrder = 1;
            phase1.loosersRankOrder = 2;
            phase1.deepLoosersRankOrder = 3;
            phase1.extratime = false;
            phase1.penalties = false;
            // The league starts in week 7, and the second leg begins numTeams - 1 weeks later: 20
            // teams give 7 + 19 = 26.
            phase1.firstLegWeek = 7;
            phase1.secondLegWeek = phase1.firstLegWeek + (numTeams - 1);
            phase1.legs = CompetitionPhaseLegs.Two;
            // All teams share one group.
            phase1.maxNumTeamsPerGroup = numTeams;
            phase1.name = "League";
            // numDeepLoosersPerGroup stays 2, whatever numDirectRelegation came to above.
            phase1.numWinnersPerGroup = 1;
            phase1.numDeepLoosersPerGroup = 2;
            phase1.outcome = CompetitionPhaseOutcome.Final;
            phase1.rankingTieSolutionType = RankingTieSolutionType.Avulsa;
            info.phases.Add(phase1);

            return info;
        }

        public List<TeamData.TeamDataInfo> GenerateClubsInfos()
        {
            List<TeamData.TeamDataInfo> infos = new List<TeamData.TeamDataInfo>();
            // Builds one club per number from 1 to numTeams, so numTeams 0 gives an empty list.
            // Each club's year-0 rank equals its number and its name equals its id.
            for (int i = 1; i <= numTeams; i++)
            {
                TeamData.TeamDataInfo info = new TeamData.TeamDataInfo();

                // Id
                info.id = countryFullId + "_A_" + i; // club id

                // Country reference
                // Initialized asuming that all countries have a domestic league A.
                info.countryId = countryId; // country id

                // Type
                info.type = TeamType.Club;

                // Reference to the team's league(s)
                info.leagueIds = new List<int>() { id };

                // Rank in league the first year
                info.leagueYear0Rank = i;

                // Name
                info.name = info.id;

                // Shirts
                info.shirts = new List<ShirtData>();
                // Three plain kits, red, blue and green, the same for every club.
                ShirtData shirt1 = new ShirtData();
                shirt1.shirtStyle = ShirtStyle.Plain;
                shirt1.shirtColors = new List<Color>() { Color.red };
                info.shirts.Add(shirt1);
                ShirtData shirt2 = new ShirtData();
                shirt2.shirtStyle = ShirtStyle.Plain;
                shirt2.shirtColors = new List<Color>() { Color.blue };
                info.shirts.Add(shirt2);
                ShirtData shirt3 = new ShirtData();
                shirt3.shirtStyle = ShirtStyle.Plain;
                shirt3.shirtColors = new List<Color>() { Color.green };
                info.shirts.Add(shirt3);

                // Skills
                info.skills.attack = 5;
                // Every club gets 5 in attack, defense and midfield, and wealth 1.
                info.skills.defense = 5;
                info.skills.midfield = 5;

                // Wealth
                info.wealth = 1;

                infos.Add(info);
            }
            return infos;
        }

        /// <summary>
        /// Turns the GenerateClubsInfos output into live data in the manager. For each club, the
        /// TeamData goes into teamsSaver and a Team is registered; then its players and contracts
        /// are generated and registered.
        /// </summary>
        public void RuntimeGenerateClubs()
        {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            List<TeamData.TeamDataInfo> clubInfos = GenerateClubsInfos();
            for (int i = 0; i < clubInfos.Count; i++)
            {
                TeamData.TeamDataInfo clubInfo = clubInfos[i];

                // Data
                string idCompetition = fullId;
                // Passes fullId's hash, the same value as id.
                TeamData teamData = new TeamData(clubInfo, idCompetition.GetHashCode());
                dataManager.teamsSaver.ItemList.Add(teamData.HashCode, teamData);

                // Runtime object
                Team team = new Team(teamData);
                ManagementDataManager.GetInstance().AddTeam(team);
                // Runs after AddTeam, so the team is already registered when it sets up its
                // references.
                team.InitReferences();

                // Players
                List<PlayerData> datas;
                List<PlayerContractData.PlayerContractDataInfo> contractInfos;
                // The last argument is i + 1 for the first 15 clubs (1 to 15) and 0 for the rest;
                // LeagueB passes 0 for every club.
                PlayersGeneration.GenerateTeamPlayers(team, out datas, out contractInfos, true, i < 15 ? i + 1 : 0);
                // contractInfos[j] is paired with datas[j], so the generator must return both
                // lists with the same length and order.
                for (int j = 0; j < datas.Count; j++)
                {
                    // Data
                    PlayerData data = datas[j];
                    dataManager.playersSaver.Add(data);

                    // Runtime object
                    Player player = new Player(data);
                    dataManager.AddPlayer(player);

                    // Contract data
                    PlayerContractData.PlayerContractDataInfo contractInfo = contractInfos[j];

                    // Runtime object
                    PlayerContract contract = new PlayerContract(contractInfo, player);
                    dataManager.AddContract(contract);
                }
            }
        }

        protected override string Name()
        {
            // For example, "LeagueA (XYZ)".
            return GetType().Name + " (" + countryFullId + ")";
        }

        public override Competition GenerateInstance(CompetitionInstanceData instanceData)
        {
            // Rebuilds from the hashed countryId and the current numTeams. The chained constructor
            // looks the country up again, runs Init and resets both division counts to 1.
            return new LeagueA(countryId, numTeams, instanceData);
        }
    }
}
