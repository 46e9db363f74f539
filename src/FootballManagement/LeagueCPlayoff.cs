/*
 * Defines a third-division league played as one double round-robin group, followed by a playoff
 * between two teams taken from its final ranking. Constructors derive hashed country and league
 * ids and call Init. Init registers the quick, league and playoff schedulers, and counts the
 * registered clubs when no team count is given. GenerateCompetitionDataInfo describes the single
 * round-robin phase with fixed promotion and relegation counts, while GenerateClubsInfos and
 * RuntimeGenerateClubs create placeholder clubs with squads. GenerateInstance produces the copy
 * tied to a CompetitionInstanceData, which the scheduling methods read.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FootballManagement
{
    public class LeagueCPlayoff : Competition, League
    {
        const int divisionNumber = 3;
        string fullId;
        int id;
        string countryFullId;
        int countryId;
        /// <summary>
        /// 0 until given or counted by Init. It also sets how many clubs are generated and the week
        /// spacing between legs.
        /// </summary>
        int numTeams;

        /// <summary>
        /// Skips Init, so no schedulers or team count are set.
        /// </summary>
        public LeagueCPlayoff()
        {
        }

        // Without a team count (numTeams 0), Init counts the clubs registered for this league.
        public LeagueCPlayoff(string countryId)
            : this(countryId, 0)
        {
        }

        /// <summary>
        /// countryId is the full string id; the countryId and id fields are hash codes of it and of
        /// it plus "C".
        /// </summary>
        public LeagueCPlayoff(string countryId, int numTeams)
        {
            this.countryFullId = countryId;
            this.countryId = countryFullId.GetHashCode();
            this.fullId = countryId + "C";
            this.id = fullId.GetHashCode();
            this.numTeams = numTeams;
            Init();
        }

        /// <summary>
        /// Looks up the country and stores the hash of its string ID, so both constructor paths
        /// agree on the ids.
        /// </summary>
        public LeagueCPlayoff(int countryId, int numTeams)
        {
            ManagementDataManager mdm = ManagementDataManager.GetInstance();
            Country country = mdm.GetCountryById(countryId);

            this.countryFullId = country.Data.ID;
            this.countryId = countryFullId.GetHashCode();
            this.fullId = countryFullId + "C";
            this.id = fullId.GetHashCode();
            this.numTeams = numTeams;
            Init();
        }

        public LeagueCPlayoff(CompetitionData data)
            : this(data.CountryId, data.NumTeams)
        {
        }

        public LeagueCPlayoff(int countryId, int numTeams, CompetitionInstanceData instanceData)
            : this(countryId, numTeams)  
        {
            // Set after the chained constructor's Init; the scheduling methods read it.
            competitionInstance = instanceData;
        }

        /// <summary>
        /// Registers the quick scheduler and two phase schedulers; Playoff reads instance phase 1.
        /// A numTeams of 0 is replaced by the club count for this league id in year 1.
        /// </summary>
        private void Init()
        {
            quickScheduling = LeagueQuickScheduling;
            phasesSchedulers.Add(LeagueRoundRobin);
            phasesSchedulers.Add(Playoff);

            if (numTeams == 0)
            {
                ManagementDataManager mdm = ManagementDataManager.GetInstance();
                List<Team> clubs = mdm.GetClubsInLeague(id, 1);
                numTeams = clubs.Count;
            }
        }

        /// <summary>
        /// Ranks the instance's clubs with the quick simulation and adds the result to the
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
        /// Returns false until promotions and relegations are complete. It then places every club
        /// for the competition and year into List1Group1 as one group.
        /// </summary>
        public bool LeagueRoundRobin(SchedulingData data)
        {
            if (competitionInstance.PromotionsAndRelegationsAreComplete() == false)
            {
                return false;
            }

            ManagementDataManager mdm = ManagementDataManager.GetInstance();
            List<Team> clubs = mdm.GetClubsInLeague(competitionInstance.CompetitionId, competitionInstance.Year);
            List<Team> list = data.GetList(ListIdentifier.List1Group1);
            list.AddRange(clubs);

            return true;
        }

        /// <summary>
        /// Returns false until instance phase 1 is Completed. It then fetches the teams by rank
        /// across all groups, using the winner counts from Phases[0]. The first returned team goes
        /// into List1Group1 and the second into List2Group1, making a single pairing. At least two
        /// teams must come back, or the indexing throws; any further teams are ignored.
        /// </summary>
        public bool Playoff(SchedulingData data)
        {
            const int roundRobinPhaseIndex = 1;
            CompetitionInstancePhaseData lastMatchday = competitionInstance.GetPhase(roundRobinPhaseIndex);
            if (lastMatchday.status != CompetitionStatus.Completed)
            {
                return false;
            }

            CompetitionPhaseData leaguePhase = competitionInstance.Competition.Phases[0];
            List<Team> playoffist = ManagementDataManager.GetInstance().GetTeamsByIds(
                lastMatchday.GetTeamsByRankInAllGroups(leaguePhase.numWinnersPerGroup, leaguePhase.numPotentialWinnersPerGroup),
                TeamNotFoundReaction.LoadTeamsAsset);

            List<Team> list1 = data.GetList(ListIdentifier.List1Group1);
            List<Team> list2 = data.GetList(ListIdentifier.List2Group1);
            list1.Add(playoffist[0]);
            list2.Add(playoffist[1]);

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

            info.countryFullId  = countryFullId;
            info.countryId = countryId;
            info.level = divisionNumber;
            info.inputCompetitionsOffset = 0;
            ManagementDataManager mdm = ManagementDataManager.GetInstance();
            Country country = mdm.GetCountryById(countryId);
            info.name = country.Data.Name + " League C";

            // Two direct promotions and two direct relegations, regardless of numTeams.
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
            // The return leg begins one week per opponent later: 16 teams give 7 + 15 = 22.
            phase.secondLegWeek = phase.firstLegWeek + (numTeams - 1);
            phase.legs = CompetitionPhaseLegs.Two;
            phase.maxNumTeamsPerGroup = numTeams;
            phase.name = "League";
            // Playoff reads this count from Phases[0], but its two list slots take only the first
            // two teams returned.
            phase.numWinnersPerGroup = 2;
            phase.outcome = CompetitionPhaseOutcome.Final;
            phase.rankingTieSolutionType = RankingTieSolutionType.Avulsa;
            info.phases.Add(phase);

            return info;
        }

        /// <summary>
        /// Builds numTeams placeholder clubs numbered from 1. Id and name are the country id plus
        /// "_B_" and the number, and the number is the year-0 rank. Shirts are plain red, blue and
        /// green, skills are 5 and wealth is 1.
        /// </summary>
        public List<TeamData.TeamDataInfo> GenerateClubsInfos()
        {
            List<TeamData.TeamDataInfo> data = new List<TeamData.TeamDataInfo>();

            for (int i = 1; i <= numTeams; i++)
            {
                TeamData.TeamDataInfo dataInfo = new TeamData.TeamDataInfo();
                dataInfo.id = countryFullId + "_B_" + i;
                dataInfo.countryId = countryId;
                dataInfo.type = TeamType.Club;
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
        /// Each club's TeamData is stored in teamsSaver keyed by HashCode, the Team is added, and
        /// then InitReferences runs. Generated players and contracts are paired by index and
        /// registered in that order.
        /// </summary>
        public void RuntimeGenerateClubs()
        {
            ManagementDataManager mdm = ManagementDataManager.GetInstance();
            List<TeamData.TeamDataInfo> clubsInfos = GenerateClubsInfos();

            for (int i = 0; i < clubsInfos.Count; i++)
            {
                TeamData.TeamDataInfo clubInfo = clubsInfos[i];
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
            // For example "LeagueCPlayoff (X)".
            return GetType().Name + " (" + countryFullId + ")";
        }

        //Generate instance

        public override Competition GenerateInstance(CompetitionInstanceData instanceData)
        {
            // Passes the hashed countryId and the current numTeams, so the instance recounts clubs
            // only if numTeams is still 0.
            return new LeagueCPlayoff(countryId, numTeams, instanceData);
        }

    }
}
