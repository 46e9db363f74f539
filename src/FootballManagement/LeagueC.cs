/*
 * Defines a third-division national league played as one double round-robin group. Each
 * constructor works from either a country's string id or an int id looked up through
 * ManagementDataManager, derives the hashed country and league ids, and calls Init. Init registers
 * the quick scheduler and the single round-robin scheduler, and counts the clubs already
 * registered for the league when no team count was given. The same object then acts as a template:
 * GenerateCompetitionDataInfo describes the league's rules and its one phase, GenerateClubsInfos
 * and RuntimeGenerateClubs create placeholder clubs with squads, and GenerateInstance builds a
 * copy tied to a CompetitionInstanceData, which the scheduling methods read.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FootballManagement
{
    public class LeagueC : Competition, League
    {
        /// <summary>
        /// Reported as info.level, placing the league at division 3.
        /// </summary>
        const int divisionNumber = 3;
        string fullId;
        int id;
        string countryFullId;
        int countryId;
        int numTeams;
        int numGroupsInPhase1;

        /// <summary>
        /// League counts for divisions 2 and 3, read only by GenerateCompetitionDataInfo to size
        /// direct promotion. Constructors without these parameters set both to 1; the parameterless
        /// one keeps 0.
        /// </summary>
        int numDivision2Leagues = 0;
        int numDivision3Leagues = 0;

        /// <summary>
        /// Leaves every field at its default and skips Init, so this constructor registers no
        /// schedulers.
        /// </summary>
        public LeagueC()
        {
        }

        /// <summary>
        /// countryId here is the country's full string id. The int countryId and league id are hash
        /// codes of it and of it plus "C". numTeams stays 0, so Init counts the clubs.
        /// </summary>
        public LeagueC(string countryId)
        {
            this.countryFullId = countryId;
            this.countryId = countryFullId.GetHashCode();
            this.fullId = countryId + "C";
            this.id = fullId.GetHashCode();
            numDivision2Leagues = 1;
            numDivision3Leagues = 1;
            Init();
        }

        public LeagueC(string countryId, int numTeams)
        {
            this.countryFullId = countryId;
            this.countryId = countryFullId.GetHashCode();
            this.fullId = countryId + "C";
            this.id = fullId.GetHashCode();
            this.numTeams = numTeams;
            numDivision2Leagues = 1;
            numDivision3Leagues = 1;
            Init();
        }

        /// <summary>
        /// Looks the country up by int id and then stores the hash of its string ID, so countryId
        /// ends up equal to what the string constructors store for the same country.
        /// </summary>
        public LeagueC(int countryId, int numTeams)
        {
            ManagementDataManager mdm = ManagementDataManager.GetInstance();
            Country country = mdm.GetCountryById(countryId);

            this.countryFullId = country.Data.ID;
            this.countryId = countryFullId.GetHashCode();
            this.fullId = countryFullId + "C";
            this.id = fullId.GetHashCode();
            this.numTeams = numTeams;
            numDivision2Leagues = 1;
            numDivision3Leagues = 1;
            Init();
        }

        /// <summary>
        /// Same as the two-int constructor, but also takes the division league counts that feed the
        /// promotion figure.
        /// </summary>
        public LeagueC(int countryId, int numTeams, int numDivision2Leagues, int numDivision3Leagues)
        {
            ManagementDataManager mdm = ManagementDataManager.GetInstance();
            Country country = mdm.GetCountryById(countryId);

            this.countryFullId = country.Data.ID;
            this.countryId = countryFullId.GetHashCode();
            this.fullId = countryFullId + "C";
            this.id = fullId.GetHashCode();
            this.numTeams = numTeams;
            this.numDivision2Leagues = numDivision2Leagues;
            this.numDivision3Leagues = numDivision3Leagues;
            Init();
        }

        /// <summary>
        /// Rebuilds the template from saved CompetitionData, keeping its country id and team count.
        /// </summary>
        public LeagueC(CompetitionData data)
            : this(data.CountryId, data.NumTeams)
        {
        }

        public LeagueC(int countryId, int numTeams, CompetitionInstanceData instanceData)
            : this(countryId, numTeams)
        {
            // The chained constructor has already run Init; competitionInstance is assigned only
            // afterwards, and the scheduling methods depend on it.
            competitionInstance = instanceData;
        }

        /// <summary>
        /// Sets the quick scheduler and one phase scheduler. A team count of 0 is replaced by the
        /// number of clubs GetClubsInLeague returns for this league's hashed id and year 1, so 18
        /// registered clubs give numTeams 18.
        /// </summary>
        private void Init()
        {
            quickScheduling = LeagueQuickScheduling;
            phasesSchedulers.Add(LeagueRoundRobin);

            if (numTeams == 0)
            {
                ManagementDataManager mdm = ManagementDataManager.GetInstance();
                List<Team> clubs = mdm.GetClubsInLeague(id, 1);
                numTeams = clubs.Count;
            }
        }

        /// <summary>
        /// Ranks this instance's clubs for its competition and year with
        /// CompetitionSchedulingUtils.QuickSimulateTeamsRanking and adds that ranking to the
        /// instance. Always returns true.
        /// </summary>
        public bool LeagueQuickScheduling()
        {
            ManagementDataManager mdm = ManagementDataManager.GetInstance();
            List<Team> clubs = mdm.GetClubsInLeague(competitionInstance.CompetitionId, competitionInstance.Year);
            competitionInstance.AddToRanking(CompetitionSchedulingUtils.QuickSimulateTeamsRanking(clubs));

            return true;
        }

        /// <summary>
        /// Returns false while the instance's promotions and relegations are incomplete, so the
        /// season's clubs are read only after that step. It then appends every club listed for this
        /// competition and year to List1Group1, the single group that plays the round robin.
        /// </summary>
        public bool LeagueRoundRobin(SchedulingData data)
        {
            if (competitionInstance.PromotionsAndRelegationsAreComplete()==false)
            {
                return false;
            }

            ManagementDataManager mdm = ManagementDataManager.GetInstance();
            List<Team> clubs = mdm.GetClubsInLeague(competitionInstance.CompetitionId, competitionInstance.Year);
            List<Team> list = data.GetList(ListIdentifier.List1Group1);
            list.AddRange(clubs);

            return true;
        }

        public CompetitionData GenerateCompetitionData()
        {
            return new CompetitionData(GenerateCompetitionDataInfo());
        }

        public CompetitionData.CompetitionDataInfo GenerateCompetitionDataInfo()
        {
            CompetitionData.CompetitionDataInfo info = new CompetitionData.CompetitionDataInfo();
            info.id = countryFullId + "C";
            info.groups = new List<string>();
            info.template = this.GetType().Name;

            info.countryFullId = countryFullId;
            info.countryId = countryId;
            info.level = divisionNumber;
            info.inputCompetitionsOffset = 0;
            ManagementDataManager mdm = ManagementDataManager.GetInstance();
            Country country = mdm.GetCountryById(countryId);
            info.name = country.Data.Name + " League C";

            // Direct promotion per division-3 league is 0 when there are no division-2 leagues.
            // Otherwise it is the larger league count, raised to at least 2, divided by
            // numDivision3Leagues using integer division. Defaults 1 and 1 give 1, raised to 2, so
            // 2 / 1 = 2; counts 1 and 4 give 4 / 4 = 1; counts 3 and 2 give 3 / 2 = 1.
            // numDivision3Leagues must be nonzero.
            int promoted;
            if (numDivision2Leagues == 0)
            {
                promoted = 0;
            }
            else
            {
                promoted = Mathf.Max(numDivision2Leagues, numDivision3Leagues);
                promoted = Mathf.Max(promoted, 2);
            }
            info.numDirectPromotion = promoted / numDivision3Leagues;
            info.numDirectRelegation = 0;
            info.numPlayoffPromotion = 0;
            info.numPlayoutRelegation = 0;
            info.numPotetialWinners = 0;
            info.numWinners = 1;
            info.numLaterPlayoffPromotion = 0;
            info.numLaterPlayoutRelegation = 0;
            info.playoffNumTeams = 0;
            info.playoutNumTeams = 0;
            info.type = CompetitionType.League;
            info.prestige = 0;
            info.version = 1;
            info.yearsOffset = 0;
            info.yearsFrequency = 1;
            info.rankingTieSolutionSteps = RankingTieSolution.GetAvulsaSolutionSteps();
            info.numTeams = numTeams;

            info.phases = new List<CompetitionPhaseData>();
            CompetitionPhaseData phase;


            phase = new CompetitionPhaseData();
            phase.type = CompetitionPhaseType.RoundRobin;
            phase.winnersRankOrder = 1;
            phase.loosersRankOrder = 2;
            phase.extratime = false;
            phase.penalties = false;
            phase.firstLegWeek = 7;
            // The return leg starts one week per opponent after the first leg. Each club has
            // numTeams - 1 opponents, so 20 teams give week 7 + 19 = 26.
            phase.secondLegWeek = phase.firstLegWeek + (numTeams - 1);
            phase.legs = CompetitionPhaseLegs.Two;
            // A single group holds the whole league.
            phase.maxNumTeamsPerGroup = numTeams;
            phase.name = "League";
            phase.numWinnersPerGroup = 2;
            phase.outcome = CompetitionPhaseOutcome.Final;
            phase.rankingTieSolutionType = RankingTieSolutionType.Avulsa;
            info.phases.Add(phase);

            return info;
        }

        /// <summary>
        /// Builds numTeams placeholder club descriptions numbered from 1. Id and name are the
        /// country id plus "_C_" and the number, e.g. "X_C_3" for country "X"; the number is also
        /// the year-0 league rank. Every club gets the same plain red, blue and green shirts,
        /// skills 5 and wealth 1. A numTeams of 0 yields an empty list.
        /// </summary>
        public List<TeamData.TeamDataInfo> GenerateClubsInfos()
        {
            List<TeamData.TeamDataInfo> data = new List<TeamData.TeamDataInfo>();

            for (int i = 1; i <= numTeams; i++)
            {
                TeamData.TeamDataInfo dataInfo = new TeamData.TeamDataInfo();
                dataInfo.id = countryFullId + "_C_" + i;
                dataInfo.countryId = countryId;
                dataInfo.type = TeamType.Club;
                // Each club belongs to this league alone, through its hashed id.
                dataInfo.leagueIds = new List<int>(new int[] { id });
                dataInfo.leagueYear0Rank = i;
                dataInfo.name = dataInfo.id;
                dataInfo.shirts = new List<ShirtData>();

                ShirtData shirtDataHome = new ShirtData();
                shirtDataHome.shirtStyle = ShirtStyle.Plain;
                shirtDataHome.shirtColors = new List<Color>(new Color[] { Color.red });
                dataInfo.shirts.Add(shirtDataHome);

                ShirtData shirtDataAway = new ShirtData();
                shirtDataAway.shirtStyle = ShirtStyle.Plain;
                shirtDataAway.shirtColors = new List<Color>(new Color[] { Color.blue });
                dataInfo.shirts.Add(shirtDataAway);

                ShirtData shirtDataAlt = new ShirtData();
                shirtDataAlt.shirtStyle = ShirtStyle.Plain;
                shirtDataAlt.shirtColors = new List<Color>(new Color[] { Color.green });
                dataInfo.shirts.Add(shirtDataAlt);

                dataInfo.skills.attack = 5;
                dataInfo.skills.defense = 5;
                dataInfo.skills.midfield = 5;
                dataInfo.wealth = 1f;
                data.Add(dataInfo);
            }

            return data;
        }

        /// <summary>
        /// Registers each generated club: its TeamData goes into teamsSaver keyed by HashCode, and
        /// the Team is added before InitReferences runs. PlayersGeneration then fills the squad.
        /// Players and contracts are paired by index, so contracts must hold at least as many
        /// entries as players. Each Player is added before its contract is built.
        /// </summary>
        public void RuntimeGenerateClubs()
        {
            ManagementDataManager mdm = ManagementDataManager.GetInstance();
            List<TeamData.TeamDataInfo> clubsInfos = GenerateClubsInfos();

            for (int i = 0; i < clubsInfos.Count; i++)
            {
                TeamData.TeamDataInfo clubInfo = clubsInfos[i];
                // fullId.GetHashCode() is the same value as id, the league id in the club's
                // leagueIds.
                TeamData teamData = new TeamData(clubInfo, fullId.GetHashCode());
                mdm.teamsSaver.ItemList.Add(teamData.HashCode, teamData);
                Team team = new Team(teamData);
                mdm.AddTeam(team);
                team.InitReferences();

                List<PlayerData> players;
                List<PlayerContractData.PlayerContractDataInfo> contracts;
                PlayersGeneration.GenerateTeamPlayers(team, out players, out contracts, true, 0);
                for (int j = 0; j < players.Count; j++)
                {
                    PlayerData playerData = players[j];
                    mdm.playersSaver.Add(playerData);
                    Player player = new Player(playerData);
                    mdm.AddPlayer(player);
                    PlayerContract contract = new PlayerContract(contracts[j], player);
                    mdm.AddContract(contract);
                }
            }
        }

        protected override string Name()
        {
            // For example "LeagueC (X)" for country id "X".
            return GetType().Name + " (" + countryFullId + ")";
        }

        //Generate instance

        public override Competition GenerateInstance(CompetitionInstanceData instanceData)
        {
            // Passes the hashed countryId to the int constructor, which resolves it through
            // GetCountryById and rebuilds the same ids. A template whose numTeams is still 0
            // passes 0, so the new instance counts clubs again.
            return new LeagueC(countryId, numTeams, instanceData);
        }
    }
}
