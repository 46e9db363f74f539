/*
 * Defines a second-division league whose season runs a double round robin followed by a playoff
 * and a playout. Init registers four phase schedulers in order: the league, PlayoffSemifinal,
 * Playoff and Playout. PlayoffSemifinal and Playout both wait until phase 1 is Completed and then
 * take teams from its ranking; Playoff hands phase 2 to SchedulingTemplates.StandardKnockoutStage.
 * Ids and clubs come from the country's string id plus "B", as in LeagueB, but promotion and
 * relegation are fixed at 2 and there are no division counts. GenerateInstance binds the
 * definition to a CompetitionInstanceData, which every scheduler reads.
 */
namespace FootballManagement
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class LeagueBPlayoffPlayout : Competition, League
    {
        // Fixed local variables
        const int divisionNumber = 2; // League B

        // Customized local variables
        string fullId;
        /// <summary>
        /// Hash of fullId, so for the same country it equals LeagueB's id. Init uses it as the club
        /// lookup key, and each generated club carries it in leagueIds.
        /// </summary>
        int id;
        /// <summary>
        /// The string that fullId, the competition id and the club ids are built from.
        /// </summary>
        string countryFullId; // country id
        /// <summary>
        /// Hash of countryFullId in every constructor except the parameterless one; it is passed
        /// back to GetCountryById later.
        /// </summary>
        int countryId; // country id
        /// <summary>
        /// Zero until given, or until Init counts the registered clubs.
        /// </summary>
        int numTeams;
        int numGroupsInPhase1;

        /// <summary>
        /// No Init runs, so no phase schedulers are registered.
        /// </summary>
        public LeagueBPlayoffPlayout() : base() {}

        /// <summary>
        /// No numTeams is set here, so Init looks it up from the clubs in the league.
        /// </summary>
        public LeagueBPlayoffPlayout(string countryId)
        {
            countryFullId = countryId;
            this.countryId = countryFullId.GetHashCode();
            fullId = countryId + "B";
            id = fullId.GetHashCode();
            // Init runs last because its lookup needs id.
            Init();
        }

        public LeagueBPlayoffPlayout(string countryId, int numTeams)
        {
            countryFullId = countryId;
            this.countryId = countryFullId.GetHashCode();
            fullId = countryId + "B";
            id = fullId.GetHashCode();
            this.numTeams = numTeams;
            Init();
        }

        public LeagueBPlayoffPlayout(int countryId, int numTeams)
        {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            Country country = dataManager.GetCountryById(countryId);
            // The int only locates the country; every id comes from its Data.ID.
            countryFullId = country.Data.ID;
            this.countryId = countryFullId.GetHashCode();
            fullId = countryFullId + "B";
            id = fullId.GetHashCode();
            this.numTeams = numTeams;
            Init();
        }

        /// <summary>
        /// Rebuilds through the two-int constructor from the stored CountryId and NumTeams.
        /// </summary>
        public LeagueBPlayoffPlayout(CompetitionData data) : this(data.CountryId, data.NumTeams) { }

        public LeagueBPlayoffPlayout(int countryId, int numTeams, CompetitionInstanceData instanceData) : this(countryId, numTeams)
        {
            // Attached after Init; all four schedulers read it.
            competitionInstance = instanceData;
        }

        private void Init()
        {
            quickScheduling = LeagueQuickScheduling;
            // The four schedulers are added in a fixed order: league, playoff semifinal, playoff,
            // playout.
            phasesSchedulers.Add(LeagueRoundRobin);
            phasesSchedulers.Add(PlayoffSemifinal);
            phasesSchedulers.Add(Playoff);
            phasesSchedulers.Add(Playout);
            if (numTeams == 0)
            {
                ManagementDataManager dataManager = ManagementDataManager.GetInstance();
                List<Team> teams = dataManager.GetClubsInLeague(id, 1);
                // Stays 0 when no clubs are registered for id with second argument 1.
                numTeams = teams.Count;
            }
        }

        public bool LeagueQuickScheduling()
        {
            // Ranks this year's clubs with QuickSimulateTeamsRanking and adds the result to the
            // instance, returning true every time.
            List<Team> clubs = ManagementDataManager.GetInstance().GetClubsInLeague(competitionInstance.CompetitionId, competitionInstance.Year);
            competitionInstance.AddToRanking(CompetitionSchedulingUtils.QuickSimulateTeamsRanking(clubs));
            return true;
        }

        public bool LeagueRoundRobin(SchedulingData data)
        {
            // Returns false and adds nothing until promotions and relegations are complete.
            if (!competitionInstance.PromotionsAndRelegationsAreComplete())
            {
                return false;
            }

            // Teams
            List<Team> clubs = ManagementDataManager.GetInstance().GetClubsInLeague(competitionInstance.CompetitionId, competitionInstance.Year);

            // Fill scheduling data
            List<Team> group1 = data.GetList(ListIdentifier.List1Group1);
            // Appends every club to the single group list.
            group1.AddRange(clubs);

            return true;
        }

        /// <summary>
        /// Fills the playoff semifinal once phase 1 is Completed; before that it returns false and
        /// adds nothing.
        /// </summary>
        public bool PlayoffSemifinal(SchedulingData data)
        {
            // Check
            int phaseNum = 1;
            CompetitionInstancePhaseData phase = competitionInstance.GetPhase(phaseNum);
            if (phase.status != CompetitionStatus.Completed)
            {
                return false;
            }

            // GetPhase takes 1 for the league phase, while Phases is indexed with 0 for the same
            // phase, hence phaseNum - 1.
            CompetitionPhaseData phaseData = competitionInstance.Competition.Phases[phaseNum - 1];


            // Fill scheduling data
            List<Team> teams = ManagementDataManager.GetInstance().GetTeamsByIds(phase.GetTeamsByRankInAllGroups(phaseData.numWinnersPerGroup, phaseData.numPotentialWinnersPerGroup), TeamNotFoundReaction.LoadTeamsAsset);
            List<Team> group1 = data.GetList(ListIdentifier.List1Group1);
            List<Team> group2 = data.GetList(ListIdentifier.List2Group1);
            // The first two returned teams go into the first list, and the second list gets the
            // fourth, then the third.
            group1.Add(teams[0]);
            group1.Add(teams[1]);
            group2.Add(teams[3]);
            group2.Add(teams[2]);
            return true;
        }

        public bool Playoff(SchedulingData data)
        {
            int phaseNum = 2;
            // Hands phase 2 to StandardKnockoutStage and returns its result unchanged.
            return SchedulingTemplates.StandardKnockoutStage(competitionInstance, data, phaseNum);
        }

        /// <summary>
        /// Same gate as PlayoffSemifinal: nothing is scheduled until phase 1 is Completed.
        /// </summary>
        public bool Playout(SchedulingData data)
        {
            // Check
            int phaseNum = 1;
            CompetitionInstancePhaseData phase = competitionInstance.GetPhase(phaseNum);
            if (phase.status != CompetitionStatus.Completed)
            {
                return false;
            }

            CompetitionPhaseData phaseData = competitionInstance.Competition.Phases[phaseNum - 1];


            // Fill scheduling data
            List<Team> teams = ManagementDataManager.GetInstance().GetTeamsByIds(phase.GetLastTeamsByRankInAllGroupsSkipping(phaseData.numPotentialLoosersPerGroup, phaseData.numDeepLoosersPerGroup), TeamNotFoundReaction.LoadTeamsAsset);
            List<Team> group1 = data.GetList(ListIdentifier.List1Group1);
            List<Team> group2 = data.GetList(ListIdentifier.List2Group1);
            // Each of the two teams goes to its own list, teams[0] to the first and teams[1] to
            // the second. Fewer than two teams makes the indexing throw.
            group1.Add(teams[0]);
            group2.Add(teams[1]);
            return true;
        }

        /**
        * 
        * It generates the data of the League (CompetitionData).
        * 
        **/
        public CompetitionData GenerateCompetitionData()
        {
            // Wraps GenerateCompetitionDataInfo in a new CompetitionData.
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
            // This hash is what the name lookup below passes to GetCountryById.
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
            info.numDirectPromotion = 2;
            info.numDirectRelegation = 2;
            info.numPlayoffPromotion = 0;
            info.numPlayoutRelegation = 0;
            info.numPotetialWinners = 0;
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
            CompetitionPhaseData phaseData1 = new CompetitionPhaseData();
            phaseData1.type = CompetitionPhaseType.RoundRobin;
            phaseData1.winnersRankOrder = 1;
            phaseData1.loosersRankOrder = 2;
            phaseData1.extratime = false;
            phaseData1.penalties = false;
            phaseData1.firstLegWeek = 7;
            // The second leg starts numTeams - 1 weeks after week 7: 18 teams give week 24.
            phaseData1.secondLegWeek = phaseData1.firstLegWeek + (numTeams - 1);
            phaseData1.legs = CompetitionPhaseLegs.Two;
            // One group holds every team.
            phaseData1.maxNumTeamsPerGroup = numTeams;
            phaseData1.name = "League";
            // The 4 potential winners below the 2 winners are the 4 teams PlayoffSemifinal reads.
            // The 2 potential losers above the 2 directly relegated deep losers are the 2 teams
            // Playout reads.
            phaseData1.numWinnersPerGroup = 2;
            phaseData1.numPotentialWinnersPerGroup = 4;
            phaseData1.numPotentialLoosersPerGroup = 2;
            phaseData1.numDeepLoosersPerGroup = 2;
            phaseData1.outcome = CompetitionPhaseOutcome.Final;
            phaseData1.rankingTieSolutionType = RankingTieSolutionType.Avulsa;
            info.phases.Add(phaseData1);

            return info;
        }

        public List<TeamData.TeamDataInfo> GenerateClubsInfos()
        {
            List<TeamData.TeamDataInfo> infos = new List<TeamData.TeamDataInfo>();
            // One club per number from 1 to numTeams, with an empty list for 0. Each club's year-0
            // rank is its number and its name is its id.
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
                // Three identical plain kits per club: red, blue, green.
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
                // Every club gets skill 5 in each line and wealth 1.
                info.skills.defense = 5;
                info.skills.midfield = 5;

                // Wealth
                info.wealth = 1;

                infos.Add(info);
            }
            return infos;
        }

        /// <summary>
        /// For each generated info, stores the TeamData in teamsSaver, registers a Team and
        /// initializes its references, then generates and registers its players and contracts.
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
                TeamData teamData = new TeamData(clubInfo, idCompetition.GetHashCode());
                // Keyed by the TeamData's HashCode.
                dataManager.teamsSaver.ItemList.Add(teamData.HashCode, teamData);

                // Runtime object
                Team team = new Team(teamData);
                ManagementDataManager.GetInstance().AddTeam(team);
                // Called after AddTeam, so the team is already registered when references are set
                // up.
                team.InitReferences();

                // Players
                List<PlayerData> datas;
                List<PlayerContractData.PlayerContractDataInfo> contractInfos;
                // Passes 0 as the last argument for every club, as LeagueB does.
                PlayersGeneration.GenerateTeamPlayers(team, out datas, out contractInfos, true, 0);
                // datas[j] and contractInfos[j] are read in step, so both lists must match in
                // length and order.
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
            // For example, "LeagueBPlayoffPlayout (XYZ)".
            return GetType().Name + " (" + countryFullId + ")";
        }

        public override Competition GenerateInstance(CompetitionInstanceData instanceData)
        {
            // Passes the hashed countryId and numTeams; the chained constructor looks the country
            // up again and reruns Init.
            return new LeagueBPlayoffPlayout(countryId, numTeams, instanceData);
        }
    }
}
