/*
 * Defines two national-team competitions for the UEFA confederation. The qualification draws the
 * top 51 ranked nationals into pots and groups and then runs a playoff. The final tournament is
 * fed by that qualification's winners: its group stage waits until the qualification of the same
 * year is complete, and each knockout scheduler reads the phase before it. Phase 1 is the group
 * stage, phase 2 the quarter-finals and phase 3 the semi-finals.
 */
using System.Collections.Generic;
using static StaticConf.Management;

namespace FootballManagement
{
	public class UEFAEuroQualification : Competition
	{
		//Constructors
		public UEFAEuroQualification()
		{
			Init();
		}

		public UEFAEuroQualification(CompetitionInstanceData instanceData)
		{
		    competitionInstance = instanceData;
			Init();
		}

		/// <summary>
		/// Registers the qualification group stage and then the playoff, in phase order.
		/// </summary>
		public void Init()
		{
            quickScheduling = UEFAEuroQualificationQuickScheduling;

			phasesSchedulers.Add(UEFAEuroQualificationStage);
			phasesSchedulers.Add(UEFAEuroQualificationPlayoff);
		}

		public bool UEFAEuroQualificationQuickScheduling()
		{
			// Ranks all UEFA nationals in world-ranking order without scheduling matches.
			FootballConfederation conf = FootballConfederation.UEFA;

			List<Team> sortedTeams = CompetitionSchedulingUtils.GetNationalsInConfederationSortedByTormetroWorldRanking(conf);
            competitionInstance.AddToRanking(CompetitionSchedulingUtils.QuickSimulateTeamsRanking(sortedTeams));
			return true;
		}

		//In the real world, TORMETRO's ranking on the last comp ID of the qualis is used to split 6 pots of 9 national teams
		public bool UEFAEuroQualificationStage(SchedulingData data)
		{
            //First 51 teams from Tormetro World Ranking
			FootballConfederation conf = FootballConfederation.UEFA;
			int numPots = 6;
			int numGroups = 1;
			int numTeamsPerPotPerGroup = 9;
            int numTeamsPerPot = 9;
            // GetRange throws when fewer than 51 nationals are available; six pots of nine give 54
            // slots for the 51 teams taken.
            List<Team> sortedTeams = CompetitionSchedulingUtils.GetNationalsInConfederationSortedByTormetroWorldRanking(conf).GetRange(0, 51);
			List<List<Team>> pots = CompetitionSchedulingUtils.SplitTeamsInPotsAndShufflePots(sortedTeams, numPots, numTeamsPerPot);
			CompetitionSchedulingUtils.ComposeGroupsFromPots(data, pots, numTeamsPerPotPerGroup, numGroups);
			return true;
		}

		//UEFA doesnt seed by tormetro ranking here
		public bool UEFAEuroQualificationPlayoff(SchedulingData data)
		{
			// All pairing logic lives in the template; these values give it one input group, two
			// rounds per handicap and one direct group of 8 teams, with two-leg tie-break steps.
			int numGroupsInInputCompetitionPhase = 1;
			int roundsPerHandicap = 2;
			int numDirectGroups = 1;
			int numTeamsPerGroup = 8;
            List<RankingTieSolutionStep> playoffSteps = RankingTieSolution.GetDefaultGlobalFirstDirectLastSolutionSteps2Legs();

			return SchedulingTemplates.RoundRobinWithPotentiallyUnevenGroupsToDirectMatches(competitionInstance, data, numGroupsInInputCompetitionPhase, 
                roundsPerHandicap, numDirectGroups, numTeamsPerGroup, playoffSteps);
		}

        public override Competition GenerateInstance(CompetitionInstanceData instanceData)
        {
            return new UEFAEuroQualification(instanceData);
        }
    }


	public class UEFAEuro : Competition
	{
		//Constructors
		public UEFAEuro()
		{
			Init();
		}

		public UEFAEuro(CompetitionInstanceData instanceData)
		{
		    competitionInstance = instanceData;
			Init();
		}

		/// <summary>
		/// Registers the group stage, quarter-finals, semi-finals and final in phase order.
		/// </summary>
		public void Init()
		{
			phasesSchedulers.Add(UEFAEuroGroupStage);
			phasesSchedulers.Add(UEFAEuroQuarterFinals);
			phasesSchedulers.Add(UEFAEuroSemiFinals);
			phasesSchedulers.Add(UEFAEuroFinal);
		}

		public bool UEFAEuroGroupStage(SchedulingData data)
		{
		    List<int> inputCompetitions = new List<int> {CompetitionsIds.UEFAEuroQualification};
			int numPots = 4;
		    int numTeamsPerGroup = 4;
			int numDirectGroups = 1;


            // Returns false until the qualification of this year is complete, so the groups are
            // never drawn from partial results.
            if (!CompetitionSchedulingUtils.CompetitionsAreComplete(inputCompetitions, competitionInstance.Year))
                return false;

			//Winners list of the input competition (in case later one had runners up ranking also
			List<Team> teams = CompetitionSchedulingUtils.GetCompetitionsWinners(inputCompetitions, competitionInstance.Year);
			//Order by TORMETRO ranking
			teams.Sort(delegate(Team t1, Team t2)
			{
				// Sorts ascending by ranking value, so the team with the lowest value comes first
				// when the pots are split.
				return t1.Data.TormetroWorldRanking.CompareTo(t2.Data.TormetroWorldRanking);
			});
			List<List<Team>> pots = CompetitionSchedulingUtils.SplitTeamsInPotsAndShufflePots(teams, numPots);
			CompetitionSchedulingUtils.ComposeGroupsFromPots(data, pots, numTeamsPerGroup, numDirectGroups);

			return true;
		}

		/// <summary>
		/// Collects all group winners followed by all runners-up into one list, read from phase 1
		/// once it is completed.
		/// </summary>
		public bool UEFAEuro16(SchedulingData data)
		{
			int inputCompetitionPhase = 1;

            CompetitionInstancePhaseData compPhase = competitionInstance.GetPhase(inputCompetitionPhase);

			//Check if latest phase was completed
            if (compPhase.status != CompetitionStatus.Completed)
				return false;

            ManagementDataManager man = ManagementDataManager.GetInstance();

            List<Team> quarterFinalsTeams = data.GetList(ListIdentifier.List1Group1);

            List<TeamId> winnersIdsList;
            List<TeamId> runnersUpIdsList;
            CompetitionSchedulingUtils.GroupsWinnersAndRunnersUpsSpacedOut(compPhase, out winnersIdsList, out runnersUpIdsList);

            //Get each team object by id and put in quarterfinals list
            quarterFinalsTeams.AddRange(man.GetTeamsByIds(winnersIdsList, TeamNotFoundReaction.LoadTeamsAsset));
            quarterFinalsTeams.AddRange(man.GetTeamsByIds(runnersUpIdsList, TeamNotFoundReaction.LoadTeamsAsset));

			return true;
		}

		public bool UEFAEuroQuarterFinals(SchedulingData data)
		{
			int inputCompetitionPhase = 1;

            CompetitionInstancePhaseData compPhase = competitionInstance.GetPhase(inputCompetitionPhase);

			//Check if latest phase was completed
            if (compPhase.status != CompetitionStatus.Completed)
				return false;

            ManagementDataManager man = ManagementDataManager.GetInstance();

            // Winners go into the first list and runners-up into the second, so the two are kept
            // apart when the quarter-final draw is built.
            List<Team> semiFinalsTeams1 = data.GetList(ListIdentifier.List1Group1);
            List<Team> semiFinalsTeams2 = data.GetList(ListIdentifier.List2Group1);

            List<TeamId> winnersIdsList;
            List<TeamId> runnersUpIdsList;
            CompetitionSchedulingUtils.GroupsWinnersAndRunnersUpsSpacedOut(compPhase, out winnersIdsList, out runnersUpIdsList);

            //Get each team object by id and put in respective semifinals list
            semiFinalsTeams1.AddRange(man.GetTeamsByIds(winnersIdsList, TeamNotFoundReaction.LoadTeamsAsset));
            semiFinalsTeams2.AddRange(man.GetTeamsByIds(runnersUpIdsList, TeamNotFoundReaction.LoadTeamsAsset));

			return true;
		}

		public bool UEFAEuroSemiFinals(SchedulingData data)
		{
			// Phase 2, the quarter-finals, is the input of this round; the standard knockout
			// template builds the semi-final draw from it.
			int inputAndOuputCompetitionPhase = 2;
			return SchedulingTemplates.StandardKnockoutStage(competitionInstance, data, inputAndOuputCompetitionPhase);
		}

		public bool UEFAEuroFinal(SchedulingData data)
		{
			// Phase 3, the semi-finals, is the input; its winners fill the final.
			int inputAndOuputCompetitionPhase = 3;
			return SchedulingTemplates.StandardKnockoutStage(competitionInstance, data, inputAndOuputCompetitionPhase);
		}

        public override Competition GenerateInstance(CompetitionInstanceData instanceData)
        {
            // Creates a tournament bound to the given season instance.
            return new UEFAEuro(instanceData);
        }
    }
}
