/*
 * Defines a single global league whose identity is generated from fixed strings and whose
 * placeholder clubs can be created at run time. Its one phase is a two-leg round robin that holds
 * every club registered to the league id; one club wins and the bottom two are relegated.
 * GenerateClubsInfos describes numTeams near-identical clubs, and RuntimeGenerateClubs turns them
 * into registered teams with generated players and contracts, so the team count has to be known
 * before either runs.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FootballManagement
{
	//This is adapted from Leagues class, no names yet, run time generated
    //Country != locality
	public class Street : Competition, League
	{
		//Members
        private string fullId;
        /// <summary>
        /// Hash of fullId; used as the league id when looking up clubs and written into the league
        /// list of each generated club.
        /// </summary>
        private int id;
        private string countryFullId;
        private int countryId;
		private int numTeams;
		private int numGroupsInPhase1;

		//Constructors
		// With no team count given (numTeams 0), Init reads it from the clubs already stored for this
		// league in year 1.
		public Street()
			: this(0)
		{
		}

		/// <summary>
		/// Country and league ids are both hashes of fixed strings, so every Street instance refers
		/// to the same league.
		/// </summary>
		public Street(int numTeams)
		{
            countryFullId = "Global";
            countryId = countryFullId.GetHashCode();
            fullId = "Street";
            id = fullId.GetHashCode();
			this.numTeams = numTeams;
			Init();
		}

        //Data only constructor
        public Street(CompetitionData data)
            : this(data.NumTeams)
        {
         
        }

        public Street(int countryId, int numTeams, CompetitionInstanceData instanceData) :this(numTeams)
        {
            competitionInstance = instanceData;
        }

		/// <summary>
		/// Registers a single phase scheduler, the round robin.
		/// </summary>
		private void Init()
		{
			quickScheduling = LeagueQuickScheduling;
			phasesSchedulers.Add(LeagueRoundRobin);

			if (numTeams == 0)
			{
                ManagementDataManager man = ManagementDataManager.GetInstance();
                List<Team> teams = man.GetClubsInLeague(id, 1);
				numTeams = teams.Count;
			}
		}

		/// <summary>
		/// Ranks the clubs stored for this instance's competition id and year without playing
		/// matches.
		/// </summary>
		public bool LeagueQuickScheduling()
		{
            List<Team> teams = ManagementDataManager.GetInstance().GetClubsInLeague(competitionInstance.CompetitionId, competitionInstance.Year);
            competitionInstance.AddToRanking(CompetitionSchedulingUtils.QuickSimulateTeamsRanking(teams));
			return true;
		}


        /// <summary>
        /// Puts every club of the league for this year into the one group list; it has no
        /// preconditions to wait for and always returns true.
        /// </summary>
        public bool LeagueRoundRobin(SchedulingData data)
		{
            List<Team> clubs = ManagementDataManager.GetInstance().GetClubsInLeague(competitionInstance.CompetitionId, competitionInstance.Year);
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
			CompetitionData.CompetitionDataInfo data;
			data = new CompetitionData.CompetitionDataInfo();

			//Series data
			data.id = "Street";
			data.groups = new List<string>();
			data.template = this.GetType().Name;
			data.countryFullId = countryFullId;
		    data.countryId = "Global".GetHashCode();
			data.level = 1;
			data.inputCompetitionsOffset = 0;
			data.name = "Street";
			data.numDirectPromotion = 0;
			// Matches numDeepLoosersPerGroup below: the bottom two clubs go down.
			data.numDirectRelegation = 2;
			data.numPlayoffPromotion = 0;
			data.numPlayoutRelegation = 0;
			data.numPotetialWinners = 0;
			data.numWinners = 1;
			data.numLaterPlayoffPromotion = 0;
			data.numLaterPlayoutRelegation = 0;
			data.playoffNumTeams = 0;
			data.playoutNumTeams = 0;
			data.type = CompetitionType.League;
			data.prestige = 0;
			data.version = 1;
			data.yearsOffset = 0;
			data.yearsFrequency = 1;

			data.rankingTieSolutionSteps = RankingTieSolution.GetAvulsaSolutionSteps();

			data.numTeams = numTeams;

			//Phases
			data.phases = new List<CompetitionPhaseData>();

			CompetitionPhaseData currentPhase;

			currentPhase = new CompetitionPhaseData();
			currentPhase.type = CompetitionPhaseType.RoundRobin;
			currentPhase.winnersRankOrder = 1;
			currentPhase.loosersRankOrder = 2;
			currentPhase.deepLoosersRankOrder = 3;
			currentPhase.extratime = false;
			currentPhase.penalties = false;
			currentPhase.firstLegWeek = 7;
			// One round per opponent in each leg: 10 clubs start the second leg at week 7 + 9 =
			// 16.
			currentPhase.secondLegWeek = currentPhase.firstLegWeek + (numTeams - 1);
			currentPhase.legs = CompetitionPhaseLegs.Two;
			currentPhase.maxNumTeamsPerGroup = numTeams;
			currentPhase.name = "League";
			currentPhase.numWinnersPerGroup = 1;
			currentPhase.numDeepLoosersPerGroup = 2;
			currentPhase.outcome = CompetitionPhaseOutcome.Final;
			currentPhase.rankingTieSolutionType = RankingTieSolutionType.Avulsa;
			data.phases.Add(currentPhase);

			return data;
		}

		//Generate team infos for database save
		public List<TeamData.TeamDataInfo> GenerateClubsInfos()
		{
			// Every club gets the same id and name string, the same three plain shirts, skills of
			// 5 and wealth 1; only leagueYear0Rank differs, running from 1 to numTeams in creation
			// order.
			List<TeamData.TeamDataInfo> dataList = new List<TeamData.TeamDataInfo>();

			for (int i = 1; i <= numTeams; i++)
			{
				TeamData.TeamDataInfo data;
				data = new TeamData.TeamDataInfo();

				data.id = "Street";
			    data.countryId = countryId;
				data.type = TeamType.Club;

			    data.leagueIds = new List<int> {id};
                //On initial generation should start at 1 and be reseted for each new comp. instance
				data.leagueYear0Rank = i;

				data.name = data.id;

				data.shirts = new List<ShirtData>();

			    ShirtData shirt1;
                shirt1 = new ShirtData();
				shirt1.shirtStyle = ShirtStyle.Plain;
				shirt1.shirtColors = new List<Color>() {Color.red};

                data.shirts.Add(shirt1);

                ShirtData shirt2;
                shirt2 = new ShirtData();
                shirt2.shirtStyle = ShirtStyle.Plain;
				shirt2.shirtColors = new List<Color>() {Color.blue};

                data.shirts.Add(shirt2);

                ShirtData shirt3;
                shirt3 = new ShirtData();
                shirt3.shirtStyle = ShirtStyle.Plain;
				shirt3.shirtColors = new List<Color>() {Color.green};

                data.shirts.Add(shirt3);


				data.skills.attack = 5;
				data.skills.defense = 5;
				data.skills.midfield = 5;
				data.wealth = 1f;

				dataList.Add(data);
			}
			return dataList;
		}

        /// <summary>
        /// For each described club, builds its data, registers the team and sets its references,
        /// then generates its players and registers each player with its contract.
        /// </summary>
        public void RuntimeGenerateClubs()
        {
            ManagementDataManager man = ManagementDataManager.GetInstance();
            List<TeamData.TeamDataInfo> dataList = GenerateClubsInfos();

            for (int i = 0; i < dataList.Count; i++)
            {
                TeamData.TeamDataInfo teamInfo = dataList[i];
                string fullId = this.fullId;
                // The second argument is the hash of the league's string id; the resulting
                // HashCode keys the team in the saver's item list.
                TeamData data = new TeamData(teamInfo, fullId.GetHashCode());
                man.teamsSaver.ItemList.Add(data.HashCode, data);
                Team newTeam = new Team(data);
                ManagementDataManager.GetInstance().AddTeam(newTeam);
                newTeam.InitReferences();

                //Generate players
                //Give better shitty players to first teams (just for fun)
                List<PlayerData> teamPlayers;
                List<PlayerContractData.PlayerContractDataInfo> contracts;
                int qualityDecrement;
                // Clubs at indexes 0 to 14 get decrements 1 to 15 in turn; every later club gets
                // 0.
                if (i < 15)
                    qualityDecrement = i + 1;
                else
                    qualityDecrement = 0;
                PlayersGeneration.GenerateTeamPlayers(newTeam, out teamPlayers, out contracts, true, qualityDecrement);
                for (int j = 0; j < teamPlayers.Count; j++)
                {
                    PlayerData playerData = teamPlayers[j];
                    man.playersSaver.Add(playerData);
                    Player player = new Player(playerData);
                    man.AddPlayer(player);
                    // Contracts are paired with players by index, so the generator has to return
                    // both lists in the same order and length.
                    PlayerContractData.PlayerContractDataInfo contract = contracts[j];
                    PlayerContract playerContract = new PlayerContract(contract, player);
                    man.AddContract(playerContract);
                }
            }
        }

		protected override string Name()
		{
            // Produces for example "Street (Global)".
            return this.GetType().Name + " (" + countryFullId + ")";
		}

        public override Competition GenerateInstance(CompetitionInstanceData instanceData)
        {
            // Passes the known numTeams, so the new instance skips the club lookup in Init unless
            // the count is 0.
            return new Street(countryId, numTeams, instanceData);
        }
    }
}
