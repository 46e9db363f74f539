/*
 * Builds the starting team lists in SchedulingData for a competition phase, mostly from the
 * results of an earlier phase. Every public method except DirectMatchesAvodingSameCountryPairing
 * first checks that the input phase is Completed and returns false otherwise. It then resolves
 * team ids through the ManagementDataManager singleton and either appends teams to List1Group1 and
 * List2Group1 or passes a rank-sorted list to CompetitionSchedulingUtils to form pots and groups.
 * The pot-based methods depend on team1_Larger_Rank_Sorter ordering the merged teams before the
 * split. DirectMatchesAvodingSameCountryPairing instead draws random pairs from a given team list
 * so that two clubs from one country never share a pair.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace FootballManagement
{
	public static class SchedulingTemplates
	{
		/// <summary>
		/// Orders countries by numClubs descending, because it compares c2 to c1; a country with 3
		/// clubs sorts before one with 1.
		/// </summary>
		private static Comparison<NumClubsInCountryId> numClubsInCountryId1_Larger_Sorter = (c1, c2) => c2.numClubs.CompareTo(c1.numClubs);

		/// <summary>
		/// Sorts ascending by TormetroWorldRanking value, so the team with the smallest ranking number
		/// comes first. Every "sorted by rank" step below relies on this order.
		/// </summary>
		private static Comparison<Team> team1_Larger_Rank_Sorter = (t1, t2) => t1.Data.TormetroWorldRanking.CompareTo(t2.Data.TormetroWorldRanking);

		/// <summary>
		/// Splits teams into teams.Count / 2 pair slots at random, so that no slot holds two teams
		/// with the same CountryId. Example: teams A1, A2, B, C give 2 slots. Country A is placed
		/// first, so its two teams take distinct slots 0 and 1. B then picks, say, slot 0, which
		/// fills it. C can only get slot 1, giving pairs A1-B and A2-C.
		/// </summary>
		public static void DirectMatchesAvodingSameCountryPairing(SchedulingData data, List<Team> teams)
		{
			// Incremented once per distinct country; only written here, the loops below use
			// numClubsInCountries.Count.
			int totalCountries = 0;
			List<NumClubsInCountryId> numClubsInCountries = new List<NumClubsInCountryId>();
			Dictionary<int, List<Team>> teamsByCountry = new Dictionary<int, List<Team>>();
			// One pass groups the teams by CountryId and counts the clubs of each country.
			for (int i = 0; i < teams.Count; i++) {
				if (!teamsByCountry.ContainsKey(teams[i].Data.CountryId)) {
					teamsByCountry.Add (teams[i].Data.CountryId, new List<Team>{teams[i]});
					// The new entry's count starts at 1 for the team that created it.
					numClubsInCountries.Add(new NumClubsInCountryId(teams[i].Data.CountryId));
					totalCountries++;
				} else {
					teamsByCountry[teams[i].Data.CountryId].Add(teams[i]);
					// Linear search for this country's counter.
					for (int c = 0; c < numClubsInCountries.Count; c++) {
						NumClubsInCountryId numClubsInCountry = numClubsInCountries[c];
						if (numClubsInCountry.countryId == teams[i].Data.CountryId) {
							numClubsInCountry.numClubs++;
							// NumClubsInCountryId is a struct, so the incremented copy must be
							// written back, or the count in the list would stay unchanged.
							numClubsInCountries[c] = numClubsInCountry;
							break;
						}
					}
				}
			}
			// Countries with the most clubs pick slots first, while the most slots are still open
			// to them.
			numClubsInCountries.Sort(numClubsInCountryId1_Larger_Sorter);

			// Slot k is the pair tempList1[k] and tempList2[k].
			Team[] tempList1 = new Team[teams.Count / 2];
			Team[] tempList2 = new Team[teams.Count / 2];
			// Number of teams placed in each slot, from 0 to 2.
			int[] tempNumTeams = new int[teams.Count / 2];
			// Holds the indices of slots that still have room; only the first groupsAvailableNum
			// entries are valid, and full slots are swap-removed.
			int[] groupsAvailable = new int[teams.Count / 2];
			// Per-country pool of candidate slots, refilled from groupsAvailable for each country
			// and shrunk as that country's teams take slots.
			int[] refHelperList = new int[teams.Count / 2];
			for (int i = 0; i < teams.Count / 2; i++) {
				groupsAvailable[i] = i;
			}
			int groupsAvailableNum = teams.Count / 2;
			for (int j = 0; j < numClubsInCountries.Count; j++) {
				// Snapshots the open slots for this country, so a slot taken by one of its teams
				// is out of the pool for the rest of them, even if it still has room for another
				// country.
				for (int k = 0; k < groupsAvailableNum; k++) {
					refHelperList[k] = groupsAvailable[k];
				}
				
				int countryId = numClubsInCountries[j].countryId;
				// Count of valid entries in refHelperList for this country.
				int refHelperListStep = groupsAvailableNum;
				List<Team> countryTeams = teamsByCountry[countryId];
				for (int i = 0; i < countryTeams.Count; i++) {
					Team team = countryTeams[i];
					// Random.Range with int arguments excludes the upper bound, so index falls in
					// 0 to refHelperListStep - 1.
					int index = UnityEngine.Random.Range(0, refHelperListStep);
					int indexValue = refHelperList[index];
					// Removes the drawn entry by moving the last valid entry into its place, so
					// the valid entries stay contiguous without shifting the array.
					if (index != refHelperListStep - 1 && refHelperListStep > 0) {
						int lastIndex = refHelperListStep - 1;
						refHelperList[index] = refHelperList[lastIndex];
					}
					refHelperListStep--;

					// The first team in a slot goes to either side on a coin flip; a second team
					// takes whichever side is still empty.
					if (tempList1[indexValue] == null && (tempList2[indexValue] != null || UnityEngine.Random.Range(0, 2) == 0))
						tempList1[indexValue] = team;
					else
						tempList2[indexValue] = team;
					tempNumTeams[indexValue]++;
					// A slot with two teams is swap-removed from groupsAvailable, so later
					// countries never draw it.
					if (tempNumTeams[indexValue] == 2) {
						for (int k = 0; k < groupsAvailableNum; k++) {
							if (groupsAvailable[k] == indexValue) {
								groupsAvailable[k] = groupsAvailable[groupsAvailableNum - 1];
								break;
							}
						}
						groupsAvailableNum--;
					}
				}
			}

			// Appends the slots in index order, so each pair sits at matching positions in the two
			// arrays.
			List<Team> list1 = data.GetList(ListIdentifier.List1Group1);
			List<Team> list2 = data.GetList(ListIdentifier.List2Group1);
			list1.AddRange(tempList1);
			list2.AddRange(tempList2);
		}
    /// <summary>
    /// Appends the winners of the completed phase to the two lists; the two GetAllSkipping calls
    /// differ only in their starting offset, 0 for list1 and 1 for list2.
    /// </summary>
    public static bool StandardKnockoutStage(CompetitionInstanceData competitionInstance, SchedulingData data, int inputPhaseNum)
    {
      CompetitionInstancePhaseData phase = competitionInstance.GetPhase(inputPhaseNum);
      if (phase.status != CompetitionStatus.Completed) {
        return false;
      }
      ManagementDataManager instance = ManagementDataManager.GetInstance();
      List<TeamId> winers = phase.WinnersIds;
      List<Team> list1 = data.GetList(ListIdentifier.List1Group1);
      List<Team> list2 = data.GetList(ListIdentifier.List2Group1);
      list1.AddRange(instance.GetTeamsByIds(winers.GetAllSkipping(0, 1), TeamNotFoundReaction.LoadTeamsAsset));
      list2.AddRange(instance.GetTeamsByIds(winers.GetAllSkipping(1, 1), TeamNotFoundReaction.LoadTeamsAsset));
      return true;
    }

    /// <summary>
    /// Puts the first two losers of the completed phase on opposite sides; LoosersIds needs at
    /// least two entries, or the indexer throws.
    /// </summary>
    public static bool StandardThirdPlace(CompetitionInstanceData competitionInstance, SchedulingData data, int inputPhaseNum)
    {
      CompetitionInstancePhaseData phase = competitionInstance.GetPhase(inputPhaseNum);
      if (phase.status != CompetitionStatus.Completed) {
        return false;
      }
      ManagementDataManager instance = ManagementDataManager.GetInstance();
      List<TeamId> loosers = phase.LoosersIds;
      List<Team> list1 = data.GetList(ListIdentifier.List1Group1);
      List<Team> list2 = data.GetList(ListIdentifier.List2Group1);
      list1.Add(instance.GetTeamById(loosers[0], TeamNotFoundReaction.LoadTeamsAsset));
      list2.Add(instance.GetTeamById(loosers[1], TeamNotFoundReaction.LoadTeamsAsset));
      return true;
    }

    /// <summary>
    /// For each group, takes the teams ranked just below the direct winners:
    /// numPotentialWinnersPerGroup teams starting at index numWinnersPerGroup. Example: with 2
    /// winners and 1 potential winner per group, each group gives its third-placed team.
    /// </summary>
    public static bool PotentialWinnersInRoundRobinGroupsToDirectMatchesPairingByGroupsOrder(CompetitionInstanceData competitionInstance, SchedulingData data, int inputPhaseNum, int phaseNum)
    {
      CompetitionInstancePhaseData phase = competitionInstance.GetPhase(inputPhaseNum);
      if (phase.status != CompetitionStatus.Completed) {
        return false;
      }
      ManagementDataManager instance = ManagementDataManager.GetInstance();
      // Competition.Phases is indexed with inputPhaseNum - 1, while GetPhase gets inputPhaseNum
      // itself, so phase numbers here count from 1.
      CompetitionPhaseData competitionPhase = competitionInstance.Competition.Phases[inputPhaseNum - 1];
      List<Team> list1 = data.GetList(ListIdentifier.List1Group1);
      List<Team> list2 = data.GetList(ListIdentifier.List2Group1);
      for (int index = 0; index < phase.groups.Count; ++index)
      {
        List<TeamId> teamsIdsByRank = phase.groups[index].TeamsIdsByRank;
        // List.GetRange throws if a group ranks fewer teams than numWinnersPerGroup plus
        // numPotentialWinnersPerGroup.
        List<TeamId> range = teamsIdsByRank.GetRange(competitionPhase.numWinnersPerGroup, competitionPhase.numPotentialWinnersPerGroup);
        List<Team> teamsByIds = instance.GetTeamsByIds(range, TeamNotFoundReaction.LoadTeamsAsset);
        // Groups alternate by index: with groups A, B, C, D, list1 gets the teams of A then C and
        // list2 gets those of B then D.
        if (index % 2 == 0)
          list1.AddRange(teamsByIds);
        else
          list2.AddRange(teamsByIds);
      }
      return true;
    }

    /// <summary>
    /// Same alternation as the method above, but takes the top numWinnersPerGroup teams of each
    /// group, indices 0 up to that count.
    /// </summary>
    public static bool WinnersInRoundRobinGroupsToDirectMatchesPairingByGroupsOrder(CompetitionInstanceData competitionInstance, SchedulingData data, int inputPhaseNum, int phaseNum)
    {
      CompetitionInstancePhaseData phase = competitionInstance.GetPhase(inputPhaseNum);
      if (phase.status != CompetitionStatus.Completed) {
        return false;
      }
      ManagementDataManager instance = ManagementDataManager.GetInstance();
      CompetitionPhaseData competitionPhase = competitionInstance.Competition.Phases[inputPhaseNum - 1];
      List<Team> list1 = data.GetList(ListIdentifier.List1Group1);
      List<Team> list2 = data.GetList(ListIdentifier.List2Group1);
      for (int index = 0; index < phase.groups.Count; ++index)
      {
        List<TeamId> teamsIdsByRank = phase.groups[index].TeamsIdsByRank;
        List<TeamId> range = teamsIdsByRank.GetRange(0, competitionPhase.numWinnersPerGroup);
        List<Team> teamsByIds = instance.GetTeamsByIds(range, TeamNotFoundReaction.LoadTeamsAsset);
        if (index % 2 == 0)
          list1.AddRange(teamsByIds);
        else
          list2.AddRange(teamsByIds);
      }
      return true;
    }

    /// <summary>
    /// Collects the top numWinnersPerGroup teams of every group into list1 alone, then shuffles it.
    /// </summary>
    public static bool RoundRobinWinnersInEachGroupToRoundRobin(CompetitionInstanceData competitionInstance, SchedulingData data, int inputPhaseNum, List<RankingTieSolutionStep> rankingTieSolutionSteps)
    {
      CompetitionInstancePhaseData phase = competitionInstance.GetPhase(inputPhaseNum);
			if (phase.status != CompetitionStatus.Completed) {
				return false;
			}
      ManagementDataManager instance = ManagementDataManager.GetInstance();
      List<Team> list1 = data.GetList(ListIdentifier.List1Group1);
      CompetitionPhaseData competitionPhase = competitionInstance.Competition.Phases[inputPhaseNum - 1];
      List<TeamId> topRankedTeamIdsInEachGroup = phase.GetTopRankedTeamIdsInEachGroup(competitionPhase.numWinnersPerGroup);
      List<Team> teamsByIds = instance.GetTeamsByIds(topRankedTeamIdsInEachGroup, TeamNotFoundReaction.LoadTeamsAsset);
      list1.AddRange(teamsByIds);
      list1.Shuffle();
      return true;
    }

    /// <summary>
    /// Splits the top numWinnersPerGroup teams of each group in half at their position in the
    /// returned list, then shuffles each half.
    /// </summary>
    public static bool RoundRobinWinnersInEachGroupToDirectMatches(CompetitionInstanceData competitionInstance, SchedulingData data, int inputPhaseNum)
    {
      CompetitionInstancePhaseData phase = competitionInstance.GetPhase(inputPhaseNum);
      if (phase.status != CompetitionStatus.Completed) {
        return false;
      }
      ManagementDataManager instance = ManagementDataManager.GetInstance();
      List<Team> list1 = data.GetList(ListIdentifier.List1Group1);
      List<Team> list2 = data.GetList(ListIdentifier.List2Group1);

      CompetitionPhaseData competitionPhase = competitionInstance.Competition.Phases[inputPhaseNum - 1];
      List<TeamId> topRankedTeamIdsInEachGroup = phase.GetTopRankedTeamIdsInEachGroup(competitionPhase.numWinnersPerGroup);
			List<Team> teamsByIds = instance.GetTeamsByIds (topRankedTeamIdsInEachGroup, TeamNotFoundReaction.LoadTeamsAsset);
			// Integer halving: with an odd count, such as 5 teams, list1 gets indices 0 and 1,
			// list2 gets 2 and 3, and index 4 goes to neither list.
			list1.AddRange(teamsByIds.GetRange(0, teamsByIds.Count / 2));
			list2.AddRange(teamsByIds.GetRange(teamsByIds.Count / 2, teamsByIds.Count / 2));
      list1.Shuffle();
      list2.Shuffle();
      return true;
    }

    /// <summary>
    /// Same halving as RoundRobinWinnersInEachGroupToDirectMatches, but the ids come from
    /// GetTeamsByRankInAllGroups over rank positions 0 to numWinnersPerGroup.
    /// </summary>
    public static bool RoundRobinWinnersInEachGroupToDirectMatchesHigherRankedVsLowerRanked(CompetitionInstanceData competitionInstance, SchedulingData data, int inputPhaseNum)
    {
      CompetitionInstancePhaseData phase = competitionInstance.GetPhase(inputPhaseNum);
      if (phase.status != CompetitionStatus.Completed) {
        return false;
      }
      ManagementDataManager instance = ManagementDataManager.GetInstance();
      List<Team> list1 = data.GetList(ListIdentifier.List1Group1);
      List<Team> list2 = data.GetList(ListIdentifier.List2Group1);

      CompetitionPhaseData competitionPhase = competitionInstance.Competition.Phases[inputPhaseNum - 1];
      List<TeamId> teamsByRankInAllGroups = phase.GetTeamsByRankInAllGroups(0, competitionPhase.numWinnersPerGroup);
			List<Team> teamsByIds = instance.GetTeamsByIds (teamsByRankInAllGroups, TeamNotFoundReaction.LoadTeamsAsset);
			list1.AddRange(teamsByIds.GetRange(0, teamsByIds.Count / 2));
			list2.AddRange(teamsByIds.GetRange(teamsByIds.Count / 2, teamsByIds.Count / 2));
      list1.Shuffle();
      list2.Shuffle();
      return true;
    }

    /// <summary>
    /// Merges a slice of the confederation's national teams with the winners of the completed
    /// phase, sorts them by world ranking, and draws groups from pots. This overload takes per-pot
    /// team counts and per-pot group counts as lists.
    /// </summary>
    public static bool ConfederationNationalsByRankPlusDirectMatchesWinnersToRoundRobinWithGroupsComplex(CompetitionInstanceData competitionInstance, SchedulingData data, int inputPhaseNum, int phaseNum, FootballConfederation confederation, int numHigherRankedTeamsToSkip, int numLowerRankedTeamsToSkip, List<int> teamsPerPot, int numGroups, List<int> teamsFromPotsToGroups, List<RankingTieSolutionStep> rankingTieSolutionSteps)
    {
      CompetitionInstancePhaseData phase = competitionInstance.GetPhase(inputPhaseNum);
      if (phase.status != CompetitionStatus.Completed) {
        return false;
      }
      ManagementDataManager instance = ManagementDataManager.GetInstance();
      List<Team> nationalsInConfederation = CompetitionSchedulingUtils.GetNationalsInConfederationSortedByTormetroWorldRanking(confederation);
      // Drops numHigherRankedTeamsToSkip from the front and numLowerRankedTeamsToSkip from the end
      // of the ranked list. Example: 20 nationals, skipping 2 and 3, keeps indices 2 to 16, which
      // is 15 teams.
      nationalsInConfederation = nationalsInConfederation.GetRange(numHigherRankedTeamsToSkip, nationalsInConfederation.Count - numHigherRankedTeamsToSkip - numLowerRankedTeamsToSkip);
      nationalsInConfederation.AddRange(instance.GetTeamsByIds(phase.WinnersIds, TeamNotFoundReaction.LoadTeamsAsset));
      // Re-sorting after the merge places the phase winners at their own ranking positions, so the
      // pot split uses rank order across both sources.
      nationalsInConfederation.Sort(team1_Larger_Rank_Sorter);
      List<List<Team>> potsTeams = CompetitionSchedulingUtils.SplitTeamsInPotsAndShufflePots(nationalsInConfederation, teamsPerPot);
      CompetitionSchedulingUtils.ComposeGroupsFromPots(data, potsTeams, numGroups, teamsFromPotsToGroups);
      return true;
    }

    /// <summary>
    /// Same steps as the overload above it, but the pots come from a pot count and each group takes
    /// a fixed number of teams from each pot.
    /// </summary>
    public static bool ConfederationNationalsByRankPlusDirectMatchesWinnersToRoundRobinWithGroups(CompetitionInstanceData competitionInstance, SchedulingData data, int inputPhaseNum, int phaseNum, FootballConfederation confederation, int numHigherRankedTeamsToSkip, int numLowerRankedTeamsToSkip, int numPots, int numTeamsFromEachPotToEachGroup, int numGroups, List<RankingTieSolutionStep> rankingTieSolutionSteps)
    {
      CompetitionInstancePhaseData phase = competitionInstance.GetPhase(inputPhaseNum);
      if (phase.status != CompetitionStatus.Completed) {
        return false;
      }
      ManagementDataManager instance = ManagementDataManager.GetInstance();
      List<Team> nationalsInConfederation = CompetitionSchedulingUtils.GetNationalsInConfederationSortedByTormetroWorldRanking(confederation);
      nationalsInConfederation = nationalsInConfederation.GetRange(numHigherRankedTeamsToSkip, nationalsInConfederation.Count - numHigherRankedTeamsToSkip - numLowerRankedTeamsToSkip);
      nationalsInConfederation.AddRange(instance.GetTeamsByIds(phase.WinnersIds, TeamNotFoundReaction.LoadTeamsAsset));
      nationalsInConfederation.Sort(team1_Larger_Rank_Sorter);
      List<List<Team>> potsTeams = CompetitionSchedulingUtils.SplitTeamsInPotsAndShufflePots(nationalsInConfederation, numPots);
      CompetitionSchedulingUtils.ComposeGroupsFromPots(data, potsTeams, numGroups, numTeamsFromEachPotToEachGroup);
      return true;
    }

    /// <summary>
    /// Merges the ranked slice of confederation nationals with the top numWinnersPerGroup teams of
    /// each group in the completed phase, then sorts them by world ranking and draws groups from
    /// the pots. This overload takes a pot count and a fixed number of teams per pot per group.
    /// </summary>
    public static bool ConfederationNationalsByRankPlusRoundRobinWinnersToRoundRobinWithGroups(CompetitionInstanceData competitionInstance, SchedulingData data, int inputPhaseNum, int phaseNum, FootballConfederation confederation, int numHigherRankedTeamsToSkip, int numLowerRankedTeamsToSkip, int numPots, int numTeamsFromEachPotToEachGroup, int numGroups, List<RankingTieSolutionStep> rankingTieSolutionSteps)
    {
      CompetitionInstancePhaseData phase = competitionInstance.GetPhase(inputPhaseNum);
      if (phase.status != CompetitionStatus.Completed) {
        return false;
      }
      ManagementDataManager instance = ManagementDataManager.GetInstance();
      CompetitionPhaseData competitionPhase = competitionInstance.Competition.Phases[inputPhaseNum - 1];
      List<TeamId> topRankedTeamIdsInEachGroup = phase.GetTopRankedTeamIdsInEachGroup(competitionPhase.numWinnersPerGroup);
      List<Team> teamsByIds = instance.GetTeamsByIds(topRankedTeamIdsInEachGroup, TeamNotFoundReaction.LoadTeamsAsset);
      List<Team> nationalsInConfederation = CompetitionSchedulingUtils.GetNationalsInConfederationSortedByTormetroWorldRanking(confederation);
      // The same front and back skip as in the DirectMatches variants; the result must be
      // non-negative in length, or GetRange throws.
      nationalsInConfederation = nationalsInConfederation.GetRange(numHigherRankedTeamsToSkip, nationalsInConfederation.Count - numHigherRankedTeamsToSkip - numLowerRankedTeamsToSkip);
      nationalsInConfederation.AddRange(teamsByIds);
      nationalsInConfederation.Sort(team1_Larger_Rank_Sorter);
      List<List<Team>> potsTeams = CompetitionSchedulingUtils.SplitTeamsInPotsAndShufflePots(nationalsInConfederation, numPots);
      CompetitionSchedulingUtils.ComposeGroupsFromPots(data, potsTeams, numGroups, numTeamsFromEachPotToEachGroup);
      return true;
    }

    /// <summary>
    /// Overload of the method above that takes per-pot team counts and per-pot group counts as
    /// lists.
    /// </summary>
    public static bool ConfederationNationalsByRankPlusRoundRobinWinnersToRoundRobinWithGroups(CompetitionInstanceData competitionInstance, SchedulingData data, int inputPhaseNum, int phaseNum, FootballConfederation confederation, int numHigherRankedTeamsToSkip, int numLowerRankedTeamsToSkip, List<int> teamsPerPot, int numGroups, List<int> teamsFromPotsToGroups, List<RankingTieSolutionStep> rankingTieSolutionSteps)
    {
      CompetitionInstancePhaseData phase = competitionInstance.GetPhase(inputPhaseNum);
      if (phase.status != CompetitionStatus.Completed) {
        return false;
      }
      ManagementDataManager instance = ManagementDataManager.GetInstance();
      CompetitionPhaseData competitionPhase = competitionInstance.Competition.Phases[inputPhaseNum - 1];
      List<TeamId> topRankedTeamIdsInEachGroup = phase.GetTopRankedTeamIdsInEachGroup(competitionPhase.numWinnersPerGroup);
      List<Team> teamsByIds = instance.GetTeamsByIds(topRankedTeamIdsInEachGroup, TeamNotFoundReaction.LoadTeamsAsset);
      List<Team> nationalsInConfederation = CompetitionSchedulingUtils.GetNationalsInConfederationSortedByTormetroWorldRanking(confederation);
      nationalsInConfederation = nationalsInConfederation.GetRange(numHigherRankedTeamsToSkip, nationalsInConfederation.Count - numHigherRankedTeamsToSkip - numLowerRankedTeamsToSkip);
      nationalsInConfederation.AddRange(teamsByIds);
      nationalsInConfederation.Sort(team1_Larger_Rank_Sorter);
      List<List<Team>> potsTeams = CompetitionSchedulingUtils.SplitTeamsInPotsAndShufflePots(nationalsInConfederation, teamsPerPot);
      CompetitionSchedulingUtils.ComposeGroupsFromPots(data, potsTeams, numGroups, teamsFromPotsToGroups);
      return true;
    }

    /// <summary>
    /// Sorts the winners of the completed phase by world ranking, then splits them into pots and
    /// composes groups from them.
    /// </summary>
    public static bool DirectMatchesWinnersSortedByTORMETROWorldRankToRoundRobinWithGroups(CompetitionInstanceData competitionInstance, SchedulingData data, int inputPhaseNum, int phaseNum, int numPots, int numTeamsFromEachPotToEachGroup, int numGroups, List<RankingTieSolutionStep> rankingTieSolutionSteps)
    {
      CompetitionInstancePhaseData phase = competitionInstance.GetPhase(inputPhaseNum);
      if (phase.status != CompetitionStatus.Completed) {
        return false;
      }
      ManagementDataManager instance = ManagementDataManager.GetInstance();
      List<Team> teamsByIds = instance.GetTeamsByIds(phase.WinnersIds, TeamNotFoundReaction.LoadTeamsAsset);
      teamsByIds.Sort(team1_Larger_Rank_Sorter);
      List<List<Team>> potsTeams = CompetitionSchedulingUtils.SplitTeamsInPotsAndShufflePots(teamsByIds, numPots);
      CompetitionSchedulingUtils.ComposeGroupsFromPots(data, potsTeams, numGroups, numTeamsFromEachPotToEachGroup);
      return true;
    }

    /// <summary>
    /// Sorts the top numWinnersPerGroup teams of each group by world ranking, then splits them into
    /// pots and composes groups.
    /// </summary>
    public static bool RoundRobinWinnersSortedByTORMETROWorldRankToRoundRobinWithGroups(CompetitionInstanceData competitionInstance, SchedulingData data, int inputPhaseNum, int phaseNum, int numPots, int numTeamsFromEachPotToEachGroup, int numGroups, List<RankingTieSolutionStep> rankingTieSolutionSteps)
    {
      CompetitionInstancePhaseData phase = competitionInstance.GetPhase(inputPhaseNum);
      if (phase.status != CompetitionStatus.Completed) {
        return false;
      }
      ManagementDataManager instance = ManagementDataManager.GetInstance();
      CompetitionPhaseData competitionPhase = competitionInstance.Competition.Phases[inputPhaseNum - 1];
      List<TeamId> topRankedTeamIdsInEachGroup = phase.GetTopRankedTeamIdsInEachGroup(competitionPhase.numWinnersPerGroup);
      List<Team> teamsByIds = instance.GetTeamsByIds(topRankedTeamIdsInEachGroup, TeamNotFoundReaction.LoadTeamsAsset);
      teamsByIds.Sort(team1_Larger_Rank_Sorter);
      List<List<Team>> potsTeams = CompetitionSchedulingUtils.SplitTeamsInPotsAndShufflePots(teamsByIds, numPots);
      CompetitionSchedulingUtils.ComposeGroupsFromPots(data, potsTeams, numGroups, numTeamsFromEachPotToEachGroup);
      return true;
    }

    /// <summary>
    /// Sorts the qualifiers by world ranking before halving, so list1 receives the better-ranked
    /// half and list2 the rest; each half is then shuffled within itself.
    /// </summary>
    public static bool RoundRobinWinnersSortedByTORMETROWorldRankToDirectMatches(CompetitionInstanceData competitionInstance, SchedulingData data, int inputPhaseNum, int phaseNum)
    {
      CompetitionInstancePhaseData phase = competitionInstance.GetPhase(inputPhaseNum);
      if (phase.status != CompetitionStatus.Completed) {
        return false;
      }
      ManagementDataManager instance = ManagementDataManager.GetInstance();
			List<Team> list1 = data.GetList (ListIdentifier.List1Group1);
			List<Team> list2 = data.GetList (ListIdentifier.List2Group1);

      CompetitionPhaseData competitionPhase = competitionInstance.Competition.Phases[inputPhaseNum - 1];
      List<TeamId> topRankedTeamIdsInEachGroup = phase.GetTopRankedTeamIdsInEachGroup(competitionPhase.numWinnersPerGroup);
			List<Team> teamsByIds = instance.GetTeamsByIds(topRankedTeamIdsInEachGroup, TeamNotFoundReaction.LoadTeamsAsset);
      teamsByIds.Sort(team1_Larger_Rank_Sorter);
			list1.AddRange(teamsByIds.GetRange(0, teamsByIds.Count / 2));
			list2.AddRange(teamsByIds.GetRange(teamsByIds.Count / 2, teamsByIds.Count / 2));
			list1.Shuffle();
			list2.Shuffle();
      return true;
    }

		/// <summary>
		/// Picks the teams ranked below the first numberOfAutomaticallyWinningPhasePerGroup places
		/// and sends them on to direct matches. The better-ranked half, by world ranking, goes to
		/// list1 and the other half to list2. numTeams is only read when the group count is odd.
		/// </summary>
		public static bool RoundRobinWithPotentiallyUnevenGroupsToDirectMatches(CompetitionInstanceData competitionInstance, SchedulingData data, int inputPhaseNum, int phaseNum, int numberOfAutomaticallyWinningPhasePerGroup, int numTeams, List<RankingTieSolutionStep> rankingTieSolutionSteps)
    {
      CompetitionInstancePhaseData phase = competitionInstance.GetPhase(inputPhaseNum);
      if (phase.status != CompetitionStatus.Completed) {
        return false;
      }
		
      ManagementDataManager instance = ManagementDataManager.GetInstance();


      List<Team> finalTeams = new List<Team>();
      // Even group count: every team from index numberOfAutomaticallyWinningPhasePerGroup to the
      // end of each group's ranking is taken. Example: 2 groups of 4 with the value 2 give the
      // teams at indices 2 and 3 of each group, 4 teams in all.
      if (phase.groups.Count % 2 == 0) {
        for (int i = 0; i < phase.groups.Count; i++) {
          for (int j = numberOfAutomaticallyWinningPhasePerGroup; j < phase.groups[i].ranking.Count; j++) {
            RankingData groupRankingData = phase.groups[i].ranking[j];
			Team t = instance.GetTeamById(groupRankingData.teamId, TeamNotFoundReaction.LoadTeamsAsset);
            finalTeams.Add(t);
          }
        }
      } else {
        // Odd group count: groups are cut to the size of the smallest group, so every team is
        // compared over the same number of ranking places.
        int numPlayerPerGroup = phase.groups[0].ranking.Count;
        for (int i = 0; i < phase.groups.Count; i++) {
          if (phase.groups[i].ranking.Count < numPlayerPerGroup)
            numPlayerPerGroup = phase.groups[i].ranking.Count;
        }
				
        List<TeamId> ranking = new List<TeamId>();
				List<TeamId> potentialWinners = new List<TeamId>();
        // Example: groups of 4, 4 and 5 teams with the value 1 keep 4 places per group, so ranking
        // gets 12 ids and potentialWinners gets the 9 ids at places 1 to 3.
        for (int i = 0; i < phase.groups.Count; i++) {
          CompetitionInstanceGroup group = phase.groups[i];
          for (int j = 0; j < numPlayerPerGroup; j++) {
            RankingData groupRankingData = group.ranking[j];
            if (j >= numberOfAutomaticallyWinningPhasePerGroup) {
							potentialWinners.Add(groupRankingData.teamId);
						}
            ranking.Add(groupRankingData.teamId);
          }
        }

		List<Team> rankingTeams = instance.GetTeamsByIds(ranking, TeamNotFoundReaction.LoadTeamsAsset);
        // Builds a fresh combined ranking for the trimmed teams; only its first numTeams entries
        // are taken, so it must hold at least that many.
        List<RankingData> tieBreakingAfterBalancedNumGames = competitionInstance.GeneratePhaseRanking (inputPhaseNum, rankingTeams, potentialWinners);

        for (int i = 0; i < numTeams; i++) {
          TeamId playerId = tieBreakingAfterBalancedNumGames[i].teamId;
		  Team t = instance.GetTeamById(playerId, TeamNotFoundReaction.LoadTeamsAsset);
          finalTeams.Add(t);
        }
      }

      // Orders the chosen teams by world ranking before the split; unlike the other direct-match
      // methods, neither list is shuffled afterwards.
      finalTeams.Sort(team1_Larger_Rank_Sorter);
      List<Team> list1 = data.GetList(ListIdentifier.List1Group1);
      List<Team> list2 = data.GetList(ListIdentifier.List2Group1);
      list1.AddRange(finalTeams.GetRange(0, finalTeams.Count / 2));
			// As in the other halving methods, an odd number of chosen teams leaves the last one
			// out of both lists.
			list2.AddRange(finalTeams.GetRange(finalTeams.Count / 2, finalTeams.Count / 2));
      return true;
    }

    /// <summary>
    /// Puts the winners of the completed phase in list2 and the same number of top clubs from a
    /// league division in list1, then shuffles list1.
    /// </summary>
    public static bool PhaseWinnersAndSameNumberOfDivisionTeamsToDirectMatches(CompetitionInstanceData competitionInstance, SchedulingData data, int inputPhaseNum, int countryId, CompetitionType inputLeagueType, int inputDivisionNumber, int inputFromRankingNum, int leagueYearMod)
    {
      CompetitionInstancePhaseData phase = competitionInstance.GetPhase(inputPhaseNum);
      if (phase.status != CompetitionStatus.Completed) {
        return false;
      }
      ManagementDataManager instance = ManagementDataManager.GetInstance();
      List<TeamId> winers = phase.WinnersIds;
      List<Team> result1 = data.GetList(ListIdentifier.List1Group1);
      List<Team> result2 = data.GetList(ListIdentifier.List2Group1);
      result2.AddRange(instance.GetTeamsByIds(winers, TeamNotFoundReaction.LoadTeamsAsset));
      int teamsCount = winers.Count;
      // The league season read is competitionInstance.Year + leagueYearMod, and clubs are taken
      // from ranking position inputFromRankingNum, as many as there are winners.
      List<Team> leagueDivisionBestClubs = CompetitionSchedulingUtils.GetLeagueDivisionBestClubs(countryId, inputLeagueType, inputDivisionNumber, competitionInstance.Year + leagueYearMod, inputFromRankingNum, teamsCount);
      if (leagueDivisionBestClubs == null) {
        return false;
      }
      result1.AddRange(leagueDivisionBestClubs);
      result1.Shuffle();
      return true;
    }

    /// <summary>
    /// Fills list1 with inputNumTeams league division clubs and list2 with the winners of the
    /// completed phase, then hands both lists to BalanceAndShuffleLists.
    /// </summary>
    public static bool DivisionTeamsAndPhaseWinnersToDirectMatches(CompetitionInstanceData competitionInstance, SchedulingData data, int inputPhaseNum, int countryId, CompetitionType inputLeagueType, int inputDivisionNumber, int inputFromRankingNum, int inputNumTeams, int leagueYearMod)
    {
      CompetitionInstancePhaseData phase = competitionInstance.GetPhase(inputPhaseNum);
      if (phase.status != CompetitionStatus.Completed) {
        return false;
      }
      // The division clubs are fetched and null-checked before either list is touched, so a false
      // result leaves both lists unchanged.
      List<Team> leagueDivisionBestClubs = CompetitionSchedulingUtils.GetLeagueDivisionBestClubs(countryId, inputLeagueType, inputDivisionNumber, competitionInstance.Year + leagueYearMod, inputFromRankingNum, inputNumTeams);
      if (leagueDivisionBestClubs == null) {
        return false;
      }
      ManagementDataManager instance = ManagementDataManager.GetInstance();
      List<TeamId> list = phase.WinnersIds;
      List<Team> list1 = data.GetList(ListIdentifier.List1Group1);
      List<Team> list2 = data.GetList(ListIdentifier.List2Group1);
      list1.AddRange(leagueDivisionBestClubs);
      list2.AddRange(instance.GetTeamsByIds(list, TeamNotFoundReaction.LoadTeamsAsset));
      CompetitionSchedulingUtils.BalanceAndShuffleLists(list1, list2);
      return true;
    }

    /// <summary>
    /// Per-country club tally used only by DirectMatchesAvodingSameCountryPairing; as a struct it
    /// is copied on read from the list, so updates must be stored back.
    /// </summary>
    private struct NumClubsInCountryId 
		{
			public int countryId;
			public int numClubs;
			
			public NumClubsInCountryId(int countryId) 
			{
				this.countryId = countryId;
				// Starts at 1 because an entry is created only for the first club found from its
				// country.
				this.numClubs = 1;
			}
		}
	}
}
