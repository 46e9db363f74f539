/*
 * Defines a third-division league split into an even number of double round-robin groups of
 * randomly drawn clubs, followed by a two-sided playoff semifinal and a final. Each constructor
 * derives hashed ids and calls Init. Init registers the quick scheduler and three phase
 * schedulers, counts clubs when no team count is given, and fixes numGroups from the team count.
 * NumTeamsInGroup and NumTeamsInLastGroup size both the draw in LeagueRoundRobin and the week
 * spacing in GenerateCompetitionDataInfo. The semifinal takes the ranked teams of the completed
 * group phase, and the final is handled by SchedulingTemplates.StandardKnockoutStage.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FootballManagement
{
    public class LeagueCGroups : Competition, League
    {
        const int divisionNumber = 3;
        string fullId;
        int id;
        string countryFullId;
        int countryId;
        int numTeams;
        /// <summary>
        /// Even group count set by Init; it is 0 only when numTeams is 0.
        /// </summary>
        int numGroups;

        /// <summary>
        /// Leaves fields at their defaults and skips Init, so no schedulers, team count or group
        /// count are set.
        /// </summary>
        public LeagueCGroups()
        {
        }

        // numTeams 0 makes Init count the clubs for this league's id.
        public LeagueCGroups(string countryId)
            : this(countryId, 0)
        {
        }

        /// <summary>
        /// countryId is the full string id; the int ids are hash codes of it and of it plus "C".
        /// </summary>
        public LeagueCGroups(string countryId, int numTeams)
        {
            this.countryFullId = countryId;
            this.countryId = countryFullId.GetHashCode();
            this.fullId = countryId + "C";
            this.id = fullId.GetHashCode();
            this.numTeams = numTeams;
            Init();
        }

        /// <summary>
        /// Resolves the country by int id and then stores the hash of its string ID, matching the
        /// string constructor's values.
        /// </summary>
        public LeagueCGroups(int countryId, int numTeams)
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

        public LeagueCGroups(CompetitionData data)
            : this(data.CountryId, data.NumTeams)
        {
        }

        public LeagueCGroups(int countryId, int numTeams, CompetitionInstanceData instanceData)
            : this(countryId, numTeams)
        {
            // Init has already run in the chained constructor before competitionInstance is set.
            // The scheduling methods are the code that reads it.
            competitionInstance = instanceData;
        }

        /// <summary>
        /// Integer share of teams per group: 60 teams in 4 groups give 15, and 51 teams in 4 groups
        /// give 12.
        /// </summary>
        private int NumTeamsInGroup
        {
            get { return numTeams / numGroups; }
        }

        /// <summary>
        /// Takes the remainder, so this group is never smaller than the others: 51 teams in 4
        /// groups give 51 - 3 * 12 = 15.
        /// </summary>
        private int NumTeamsInLastGroup
        {
            get { return numTeams - (numGroups - 1) * NumTeamsInGroup; }
        }

        /// <summary>
        /// Registers the quick scheduler and three phase schedulers. The semifinal reads instance
        /// phase 1, and the final reads phase 2.
        /// </summary>
        private void Init()
        {
            quickScheduling = LeagueQuickScheduling;
            phasesSchedulers.Add(LeagueRoundRobin);
            phasesSchedulers.Add(PlayoffSemifinal);
            phasesSchedulers.Add(PlayoffFinal);

            if (numTeams == 0)
            {
                ManagementDataManager mdm = ManagementDataManager.GetInstance();
                List<Team> clubs = mdm.GetClubsInLeague(id, 1);
                numTeams = clubs.Count;
            }

            // Groups are sized from half the 50-team cap, which is 25. numTeams / 25 is rounded
            // up, and an odd result is made even. 60 teams give 2.4, then 3, then 4 groups; 30
            // teams give 1.2, then 2; any count from 1 to 50 gives 2; zero teams give 0 groups.
            const int maxTeamsInGroup = 50;
            int maxTeamsInProvedGroup = maxTeamsInGroup / 2;

            numGroups = Mathf.CeilToInt(((float)numTeams) / maxTeamsInProvedGroup);
            if (numGroups % 2 == 1)
                numGroups++;
        }

        public bool LeagueQuickScheduling()
        {
            ManagementDataManager mdm = ManagementDataManager.GetInstance();
            List<Team> clubs = mdm.GetClubsInLeague(competitionInstance.CompetitionId, competitionInstance.Year);
            competitionInstance.AddToRanking(CompetitionSchedulingUtils.QuickSimulateTeamsRanking(clubs));

            return true;
        }

        /// <summary>
        /// Returns false until promotions and relegations are complete. It then shuffles the
        /// season's clubs and cuts consecutive slices, one per group from 1 to numGroups, with the
        /// last slice taking NumTeamsInLastGroup. The slices total numTeams, which was fixed at
        /// construction. The club list must therefore hold at least numTeams teams, or GetRange
        /// throws; any extra clubs are left out.
        /// </summary>
        public bool LeagueRoundRobin(SchedulingData data)
        {
            if (competitionInstance.PromotionsAndRelegationsAreComplete() == false)
            {
                return false;
            }

            ManagementDataManager mdm = ManagementDataManager.GetInstance();
            List<Team> clubs = mdm.GetClubsInLeague(competitionInstance.CompetitionId, competitionInstance.Year);
            clubs.Shuffle();    //Who plays in what group is completely random

            int teamCounter = 0;
            for (int i = 1; i <= numGroups; i++)
            {
                // Each group number i gets its own Final-type scheduling list.
                ListIdentifier listIdenfitier = new ListIdentifier(SchedulingListType.Final, i, 1);
                List<Team> list = data.GetList(listIdenfitier);
                int teamsInGroup;
                //last group is different
                if (i == numGroups)
                {
                    teamsInGroup = NumTeamsInLastGroup;
                }
                else
                {
                    teamsInGroup = NumTeamsInGroup;
                }
                list.AddRange(clubs.GetRange(teamCounter, teamsInGroup));

                teamCounter += teamsInGroup;
            }

            return true;
        }

        /// <summary>
        /// Waits until instance phase 1 is Completed, then asks it for the teams by rank across all
        /// groups. The winner and potential-winner counts come from the first phase definition. The
        /// first half of the returned list, in the order returned, goes to List1Group1 and the
        /// second half to List2Group1. Four teams split 2 and 2; with five, the fifth is in neither
        /// list.
        /// </summary>
        public bool PlayoffSemifinal(SchedulingData data)
        {
            const int roundRobinPhaseIndex = 1;
            CompetitionInstancePhaseData lastMatchday = competitionInstance.GetPhase(roundRobinPhaseIndex);
            if (lastMatchday.status != CompetitionStatus.Completed)
            {
                return false;
            }

            CompetitionPhaseData leaguePhase = competitionInstance.Competition.Phases[0];
            List<Team> semifinalists = ManagementDataManager.GetInstance().GetTeamsByIds(
                lastMatchday.GetTeamsByRankInAllGroups(leaguePhase.numWinnersPerGroup, leaguePhase.numPotentialWinnersPerGroup),
                TeamNotFoundReaction.LoadTeamsAsset);

            List<Team> list1 = data.GetList(ListIdentifier.List1Group1);
            List<Team> list2 = data.GetList(ListIdentifier.List2Group1);
            list1.AddRange(semifinalists.GetRange(0, semifinalists.Count / 2));
            list2.AddRange(semifinalists.GetRange(semifinalists.Count / 2, semifinalists.Count / 2));

            return true;
        }

        public bool PlayoffFinal(SchedulingData data)
        {
            const int semifinalPhaseIndex = 2;
            // Builds the final through the shared knockout template from the results of phase 2.
            return SchedulingTemplates.StandardKnockoutStage(competitionInstance, data, semifinalPhaseIndex);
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

            // Two direct promotions and two direct relegations, whatever the team or group count.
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
            // Week spacing follows the largest group, the last one, where every team meets every
            // other team of its group.
            phase.secondLegWeek = phase.firstLegWeek + ((numGroups > 0 ? NumTeamsInLastGroup : numTeams) - 1);
            phase.legs = CompetitionPhaseLegs.Two;
            // The whole league size, which is never below any actual group's size.
            phase.maxNumTeamsPerGroup = numTeams;
            phase.name = "League";
            // PlayoffSemifinal reads numWinnersPerGroup from Phases[0] to choose which ranked
            // teams it fetches.
            phase.numWinnersPerGroup = 2;
            phase.outcome = CompetitionPhaseOutcome.Final;
            phase.rankingTieSolutionType = RankingTieSolutionType.Avulsa;
            info.phases.Add(phase);

            return info;
        }

        /// <summary>
        /// Builds numTeams placeholder clubs numbered from 1. Ids and names are the country id plus
        /// "_B_" and the number, and the year-0 rank equals the number. All clubs share the same
        /// shirts, skills 5 and wealth 1.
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
        /// Stores each generated club in teamsSaver under its HashCode, adds the Team and then runs
        /// InitReferences. It then registers the club's generated players and contracts, pairing
        /// the two lists by index.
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
            // For example "LeagueCGroups (X)".
            return GetType().Name + " (" + countryFullId + ")";
        }

        //Generate instance

        public override Competition GenerateInstance(CompetitionInstanceData instanceData)
        {
            // Rebuilds with the hashed countryId and the same numTeams, so Init recomputes the
            // same numGroups.
            return new LeagueCGroups(countryId, numTeams, instanceData);
        }

    }
}
