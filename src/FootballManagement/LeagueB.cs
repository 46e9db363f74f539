/*
 * Defines a country's second-division league as a competition, with ids derived from the country's
 * string id plus "B". Init sets quickScheduling to LeagueQuickScheduling and registers one phase
 * scheduler, and it fills numTeams from the registered clubs when it is 0.
 * GenerateCompetitionDataInfo builds the stored definition. It sizes promotion from the first- and
 * second-division league counts and relegation from the second- and third-division counts.
 * GenerateClubsInfos and RuntimeGenerateClubs create placeholder clubs, players and contracts in
 * the data manager. GenerateInstance returns a copy bound to a CompetitionInstanceData, which the
 * schedulers need.
 */
namespace FootballManagement
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Every constructor except the parameterless one ends by calling Init.
    /// </summary>
    public class LeagueB : Competition, League
    {
        // Fixed local variables
        const int divisionNumber = 2; // League B

        // Customized local variables
        string fullId;
        /// <summary>
        /// Hash of fullId. It is the key Init passes to GetClubsInLeague and the single entry in
        /// each generated club's leagueIds.
        /// </summary>
        int id;
        /// <summary>
        /// The string that fullId, the competition id and club ids such as "XYZ_B_1" are built
        /// from.
        /// </summary>
        string countryFullId; // country id
        /// <summary>
        /// Set to the hash of countryFullId by every constructor except the parameterless one.
        /// GenerateCompetitionDataInfo and GenerateInstance hand it back to GetCountryById.
        /// </summary>
        int countryId; // country id
        /// <summary>
        /// Zero means unknown until Init counts the registered clubs.
        /// </summary>
        int numTeams;
        /// <summary>
        /// League counts in divisions 1, 2 and 3, default 1 each. GenerateCompetitionDataInfo uses
        /// divisions 1 and 2 for promotion and 2 and 3 for relegation, and divides both results by
        /// the division-2 count.
        /// </summary>
        int numDivision1Leagues;
        int numDivision2Leagues;
        int numDivision3Leagues;

        /// <summary>
        /// No Init here, so no schedulers and default fields.
        /// </summary>
        public LeagueB() : base() {}

        /// <summary>
        /// This constructor sets no numTeams, so Init looks up the clubs of this league to fill
        /// it.
        /// </summary>
        public LeagueB(string countryId)
        {
            countryFullId = countryId;
            this.countryId = countryFullId.GetHashCode();
            fullId = countryId + "B";
            id = fullId.GetHashCode();
            numDivision1Leagues = 1;
            numDivision2Leagues = 1;
            numDivision3Leagues = 1;
            // Init runs after id is set, since its lookup needs it.
            Init();
        }

        public LeagueB(string countryId, int numTeams)
        {
            countryFullId = countryId;
            this.countryId = countryFullId.GetHashCode();
            fullId = countryId + "B";
            id = fullId.GetHashCode();
            this.numTeams = numTeams;
            numDivision1Leagues = 1;
            numDivision2Leagues = 1;
            numDivision3Leagues = 1;
            Init();
        }

        public LeagueB(int countryId, int numTeams)
        {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            Country country = dataManager.GetCountryById(countryId);
            // The country's Data.ID replaces the int as the source of every id, and the stored
            // countryId becomes its hash.
            countryFullId = country.Data.ID;
            this.countryId = countryFullId.GetHashCode();
            // This uses the country string id, so the hash comes from that id plus "B".
            fullId = countryFullId + "B";
            id = fullId.GetHashCode();
            this.numTeams = numTeams;
            numDivision1Leagues = 1;
            numDivision2Leagues = 1;
            numDivision3Leagues = 1;
            Init();
        }

        /// <summary>
        /// The only constructor that takes all three division counts; the rest default them to 1.
        /// </summary>
        public LeagueB(int countryId, int numTeams, int numDivision1Leagues, int numDivision2Leagues, int numDivision3Leagues)
        {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            Country country = dataManager.GetCountryById(countryId);
            countryFullId = country.Data.ID;
            this.countryId = countryFullId.GetHashCode();
            fullId = countryFullId + "B";
            id = fullId.GetHashCode();
            this.numTeams = numTeams;
            this.numDivision1Leagues = numDivision1Leagues;
            this.numDivision2Leagues = numDivision2Leagues;
            this.numDivision3Leagues = numDivision3Leagues;
            Init();
        }

        /// <summary>
        /// Rebuilds through the two-int constructor from data.CountryId and data.NumTeams. Division
        /// counts are not restored and become 1.
        /// </summary>
        public LeagueB(CompetitionData data) : this(data.CountryId, data.NumTeams) { }

        public LeagueB(int countryId, int numTeams, CompetitionInstanceData instanceData) : this(countryId, numTeams)
        {
            // Set only after the chained constructor and its Init complete; both schedulers read
            // it.
            competitionInstance = instanceData;
        }

        private void Init()
        {
            quickScheduling = LeagueQuickScheduling;
            // One phase scheduler, matching the single round-robin phase in
            // GenerateCompetitionDataInfo.
            phasesSchedulers.Add(LeagueRoundRobin);
            if (numTeams == 0)
            {
                ManagementDataManager dataManager = ManagementDataManager.GetInstance();
                List<Team> teams = dataManager.GetClubsInLeague(id, 1);
                // Stays 0 if nothing is registered for id with second argument 1.
                numTeams = teams.Count;
            }
        }

        public bool LeagueQuickScheduling()
        {
            // Ranks the clubs of the instance's CompetitionId and Year with
            // QuickSimulateTeamsRanking, adds that ranking to the instance and returns true every
            // time. competitionInstance must already be set.
            List<Team> clubs = ManagementDataManager.GetInstance().GetClubsInLeague(competitionInstance.CompetitionId, competitionInstance.Year);
            competitionInstance.AddToRanking(CompetitionSchedulingUtils.QuickSimulateTeamsRanking(clubs));
            return true;
        }

        public bool LeagueRoundRobin(SchedulingData data)
        {
            // Until promotions and relegations are complete, this returns false and adds no teams.
            if (!competitionInstance.PromotionsAndRelegationsAreComplete())
            {
                return false;
            }

            // Teams
            List<Team> clubs = ManagementDataManager.GetInstance().GetClubsInLeague(competitionInstance.CompetitionId, competitionInstance.Year);

            // Fill scheduling data
            List<Team> group1 = data.GetList(ListIdentifier.List1Group1);
            // The whole club list is appended to the one group.
            group1.AddRange(clubs);

            return true;
        }

        /**
        * 
        * It generates the data of the League (CompetitionData).
        * 
        **/
        public CompetitionData GenerateCompetitionData()
        {
            // Thin wrapper over GenerateCompetitionDataInfo.
            return new CompetitionData(GenerateCompetitionDataInfo());
        }

        public CompetitionData.CompetitionDataInfo GenerateCompetitionDataInfo()
        {
            CompetitionData.CompetitionDataInfo info = new CompetitionData.CompetitionDataInfo();

            // ID
            info.id = countryFullId + "B";

            // Groups
            info.groups = new List<string>();

            // Base Template
            info.template = GetType().Name;

            // Country reference
            info.countryFullId = countryFullId;
            // The hash is reused for the country lookup that builds the name.
            info.countryId = countryId;

            // Level
            info.level = divisionNumber;

            // Input competitions references
            info.inputCompetitionsOffset = 0;

            // Name
            Country countryObject = ManagementDataManager.GetInstance().GetCountryById(countryId);
            // A country named "X" gives "X League B".
            info.name = countryObject.Data.Name + " League B";

            // Direct relegation-promotion rules
            int numDirectPromotion;
            // With no first-division league there is no promotion target, so promotion is 0.
            if (numDivision1Leagues == 0)
            {
                numDirectPromotion = 0;
            }
            else
            {
                // Otherwise promotion is the larger of the division 1 and 2 counts, at least 2.
                numDirectPromotion = Mathf.Max(numDivision1Leagues, numDivision2Leagues);
                numDirectPromotion = Mathf.Max(numDirectPromotion, 2);
            }

            int numDirectRelegation;
            // Same rule downward: 0 with no third division, otherwise the larger of the division 3
            // and 2 counts, at least 2.
            if (numDivision3Leagues == 0)
            {
                numDirectRelegation = 0;
            }
            else
            {
                numDirectRelegation = Mathf.Max(numDivision3Leagues, numDivision2Leagues);
                numDirectRelegation = Mathf.Max(numDirectRelegation, 2);
            }

            // Both totals are split over the division-2 leagues with integer division. Defaults 1,
            // 1, 1 give 2 / 1 = 2 up and 2 down. With counts 1, 2, 4, promotion is max(1,2) = 2,
            // so 2 / 2 = 1, and relegation is max(4,2) = 4, so 4 / 2 = 2.
            info.numDirectPromotion = numDirectPromotion / numDivision2Leagues;
            info.numDirectRelegation = numDirectRelegation / numDivision2Leagues;
            info.numPlayoffPromotion = 0;
            info.numPlayoutRelegation = 0;
            info.numPotetialWinners = 0;
            // A single champion.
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
            phase1.firstLegWeek = 7;
            // The second leg starts numTeams - 1 weeks after week 7: 16 teams give week 22.
            phase1.secondLegWeek = phase1.firstLegWeek + (numTeams - 1);
            phase1.legs = CompetitionPhaseLegs.Two;
            phase1.maxNumTeamsPerGroup = numTeams;
            phase1.name = "League";
            // Two winners and two deep losers per group, fixed whatever the division-based counts
            // above come to.
            phase1.numWinnersPerGroup = 2;
            phase1.numDeepLoosersPerGroup = 2;
            phase1.outcome = CompetitionPhaseOutcome.Final;
            phase1.rankingTieSolutionType = RankingTieSolutionType.Avulsa;
            info.phases.Add(phase1);

            return info;
        }

        public List<TeamData.TeamDataInfo> GenerateClubsInfos()
        {
            List<TeamData.TeamDataInfo> infos = new List<TeamData.TeamDataInfo>();
            // One club per number from 1 to numTeams, with an empty result when numTeams is 0.
            // Each club's year-0 rank equals its number and its name equals its id.
            for (int i = 1; i <= numTeams; i++)
            {
                TeamData.TeamDataInfo info = new TeamData.TeamDataInfo();

                // Id
                info.id = countryFullId + "_B_" + i; // club id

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
                // The same three plain kits, red, blue and green, for each club.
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
                // All clubs are equal: skill 5 in each line and wealth 1.
                info.skills.defense = 5;
                info.skills.midfield = 5;

                // Wealth
                info.wealth = 1;

                infos.Add(info);
            }
            return infos;
        }

        /// <summary>
        /// For each generated info, stores the TeamData under its HashCode, registers a Team and
        /// initializes its references, then creates and registers its players and contracts.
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
                // Passes fullId's hash, equal to id.
                TeamData teamData = new TeamData(clubInfo, idCompetition.GetHashCode());
                dataManager.teamsSaver.ItemList.Add(teamData.HashCode, teamData);

                // Runtime object
                Team team = new Team(teamData);
                ManagementDataManager.GetInstance().AddTeam(team);
                // Runs after AddTeam, so the team is registered before it resolves its references.
                team.InitReferences();

                // Players
                List<PlayerData> datas;
                List<PlayerContractData.PlayerContractDataInfo> contractInfos;
                // The last argument is 0 for every club here, whereas LeagueA passes 1 to 15 for
                // its first fifteen clubs.
                PlayersGeneration.GenerateTeamPlayers(team, out datas, out contractInfos, true, 0);
                // contractInfos[j] must correspond to datas[j], since the two lists are read in
                // step.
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
            // For example, "LeagueB (XYZ)".
            return GetType().Name + " (" + countryFullId + ")";
        }

        public override Competition GenerateInstance(CompetitionInstanceData instanceData)
        {
            // Passes on the hashed countryId and numTeams. The division counts go back to 1 and
            // Init runs again.
            return new LeagueB(countryId, numTeams, instanceData);
        }
    }
}
