/*
 * Static helpers that turn competition results and rankings into the team lists a new competition
 * phase is built from, then order, pot and place those teams. The selection methods look up
 * leagues and cups through ManagementDataManager.GetInstance() and fetch each season with
 * MatchesGeneration.GetOrGenerateCompetitionInstance. Many of them return null as soon as a
 * competition they read is not Completed, so callers must treat null as "not ready" rather than as
 * an empty result. Ordering helpers sort, split into pots, shuffle and balance Team lists.
 * Composition helpers then append the pots to the SchedulingData lists addressed by
 * ListIdentifier, so the usual order is: collect, sort, pot, compose.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FootballManagement
{
	/// <summary>
	/// Holds no fields of its own; state lives in the arguments and in the ManagementDataManager
	/// singleton the methods read.
	/// </summary>
	public static class CompetitionSchedulingUtils
	{
        /// <summary>
        /// Builds one ListIdentifier per (group, list) pair named in rawData under keys formed from
        /// prefix, so the default "to" reads toGroup, toGroups, toList and so on. Groups default to
        /// group 1 when no group key exists, but no list key means an empty result. Example:
        /// toGroups [1, 2] with toTempLists [3, 4] yields (group 1, list 3), (1, 4), (2, 3), (2,
        /// 4), all Temp.
        /// </summary>
        public static List<ListIdentifier> GetListsIdentifiers( Dictionary<string, object> rawData, string prefix = "to" )
        {
            List<ListIdentifier> identifiers = new List<ListIdentifier>();
            List<int> groupsNum = new List<int>();
            if (rawData.ContainsKey(prefix + "Group"))
            {
                // Values go through ToString and then int.Parse, so numbers and numeric strings
                // both work; anything else throws FormatException.
                int groupNum = int.Parse(rawData[prefix + "Group"].ToString());
                groupsNum.Add(groupNum);
            }
            else if (rawData.ContainsKey(prefix + "Groups"))
            {
                // The plural keys must hold a List<object>; any other collection type makes this
                // cast throw InvalidCastException. An empty list leaves groupsNum empty, which
                // makes the whole result empty.
                List<System.Object> objects = (List<System.Object>)rawData[prefix + "Groups"];
                for (int i = 0; i < objects.Count; i++)
                {
                    int groupNum = int.Parse(objects[i].ToString());
                    groupsNum.Add(groupNum);
                }
            }
            else
            {
                // Without any group key, every identifier targets group 1.
                groupsNum.Add(1);
            }

            // Only matters when one of the list keys below is found; with none, listsNum stays
            // empty and no identifier is built.
            SchedulingListType listType = SchedulingListType.Final;
            List<int> listsNum = new List<int>();
            // The keys are checked in a fixed priority: List, TempList, Lists, TempLists. Only the
            // first one present is read, so an entry holding both toList and toTempList yields
            // Final identifiers only.
            if (rawData.ContainsKey(prefix + "List"))
            {
                int listNum = int.Parse(rawData[prefix + "List"].ToString());
                listsNum.Add(listNum);
                listType = SchedulingListType.Final;
            }
            else if (rawData.ContainsKey(prefix + "TempList"))
            {
                int listNum = int.Parse(rawData[prefix + "TempList"].ToString());
                listsNum.Add(listNum);
                listType = SchedulingListType.Temp;
            }
            else if (rawData.ContainsKey(prefix + "Lists"))
            {
                List<System.Object> objects = (List<System.Object>)rawData[prefix + "Lists"];
                for (int i = 0; i < objects.Count; i++)
                {
                    int listNum = int.Parse(objects[i].ToString());
                    listsNum.Add(listNum);
                }
                listType = SchedulingListType.Final;
            }
            else if (rawData.ContainsKey(prefix + "TempLists"))
            {
                List<System.Object> objects = (List<System.Object>)rawData[prefix + "TempLists"];
                for (int i = 0; i < objects.Count; i++)
                {
                    int listNum = int.Parse(objects[i].ToString());
                    listsNum.Add(listNum);
                }
                listType = SchedulingListType.Temp;
            }

            // Groups form the outer loop, so all lists of the first group come before any list of
            // the second group.
            for (int a = 0; a < groupsNum.Count; a++)
            {
                for (int i = 0; i < listsNum.Count; i++)
                {
                    ListIdentifier identifier = new ListIdentifier();
                    identifier.listNum = listsNum[i];
                    identifier.listType = listType;
                    identifier.groupNum = groupsNum[a];
                    identifiers.Add(identifier);
                }
            }

            return identifiers;
        }

        /// <summary>
        /// Returns only national teams whose data is loaded and whose country is in the given
        /// confederation. They are sorted by ascending TormetroWorldRanking value, so the lowest number
        /// comes first. Teams that are not loaded are left out rather than loaded here.
        /// </summary>
        public static List<Team> GetNationalsInConfederationSortedByTormetroWorldRanking(FootballConfederation confederation)
		{
			Dictionary<int,Team> allTeams = ManagementDataManager.GetInstance ().GetTeams ();
			List<Team> sortedTeams = new List<Team> ();
			foreach (KeyValuePair<int,Team> kv in allTeams) {
				Team team = kv.Value;
				// The && short-circuits, so Data and Country are read only for teams whose data is
				// loaded.
				if (team.DataHaveBeenLoaded && team.Data.Type == TeamType.National && team.Country.Data.Confederation == confederation) {
					sortedTeams.Add (team);
				}
			}
			// List.Sort is not stable, so teams with equal TormetroWorldRanking may come out in
			// either order.
			sortedTeams.Sort( (Team t1, Team t2) => { return t1.Data.TormetroWorldRanking.CompareTo(t2.Data.TormetroWorldRanking); } );
			return sortedTeams;
		}

        /// <summary>
        /// Sorts descending by ConfederationRanking, so the country with the largest value comes
        /// first; this is the opposite direction from the TormetroWorldRanking sort above. The list
        /// returned by GetCountriesByConfederation is sorted in place and returned.
        /// </summary>
        public static List<Country> GetCountriesInConfederationSortedByConfederationRankingBestToWorst(FootballConfederation confederation)
        {
            List<Country> sortedCountries = ManagementDataManager.GetInstance().GetCountriesByConfederation(confederation);
            sortedCountries.Sort((Country c1, Country c2) => { return c2.Data.ConfederationRanking.CompareTo(c1.Data.ConfederationRanking); });
            return sortedCountries;
        }
        
        /// <summary>
        /// Same descending sort, applied to the countries GetCountriesByConfederation returns for
        /// both the confederation and the zone.
        /// </summary>
        public static List<Country> GetCountriesInConfederationSortedByConfederationRankingBestToWorst(FootballConfederation confederation, CountryZone zone)
        {
            List<Country> sortedCountries = ManagementDataManager.GetInstance().GetCountriesByConfederation(confederation, zone);
            sortedCountries.Sort((Country c1, Country c2) => { return c2.Data.ConfederationRanking.CompareTo(c1.Data.ConfederationRanking); });
            return sortedCountries;
        }

        /// <summary>
        /// Cuts the already ordered teams into consecutive slices of numTeamsPerPot and shuffles
        /// each slice. The input order therefore decides which pot a team lands in, and only its
        /// position inside the pot is random. Example: 10 teams, 3 pots, 4 per pot gives pots of 4,
        /// 4 and 2. Teams past numPots × numTeamsPerPot are left out, and pots after the teams run
        /// out are empty.
        /// </summary>
        public static List<List<Team>> SplitTeamsInPotsAndShufflePots(List<Team> teams, int numPots, int numTeamsPerPot)
        {
            int seqEnd = 0;
            List<List<Team>> pots = new List<List<Team>>();
            for (int i = 0; i < numPots; i++)
            {
                // Clamping to the remaining count keeps GetRange in range; once seqEnd reaches
                // teams.Count this is 0 and the pot is an empty list.
                int numTeamsInPot = Mathf.Min(numTeamsPerPot, teams.Count - seqEnd);
                // GetRange returns a new list, so shuffling the pot leaves the order of the input
                // list untouched.
                List<Team> pot = teams.GetRange(seqEnd, numTeamsInPot);
                pot.Shuffle();
                pots.Add(pot);
                seqEnd += numTeamsInPot;
            }
            return pots;
        }

        /// <summary>
        /// Chooses the pot size as teams.Count / numPots rounded up, then slices like the overload
        /// above. Example: 10 teams in 4 pots gives size 3 and pots of 3, 3, 3 and 1; 9 teams in 4
        /// pots gives 3, 3, 3 and an empty fourth pot.
        /// </summary>
        public static List<List<Team>> SplitTeamsInPotsAndShufflePots(List<Team> teams, int numPots )
        {
            // The float division avoids integer truncation before Ceil; with integers, 10 / 4
            // would give 2 and leave two teams out.
            int numTeamsPerPot = (int)Mathf.Ceil(teams.Count / (float)numPots );
            int seqEnd = 0;
            List<List<Team>> pots = new List<List<Team>>();
            for (int i = 0; i < numPots; i++)
            {
                int numTeamsInPot = Mathf.Min(numTeamsPerPot, teams.Count - seqEnd);
                List<Team> pot = teams.GetRange(seqEnd, numTeamsInPot);
                pot.Shuffle();
                pots.Add(pot);
                seqEnd += numTeamsInPot;
            }
            return pots;
        }

        /// <summary>
        /// Pot sizes come from teamsPerPot, one entry per pot, so the number of pots equals
        /// teamsPerPot.Count. Example: 9 teams with sizes [4, 4, 4] gives pots of 4, 4 and 1.
        /// </summary>
        public static List<List<Team>> SplitTeamsInPotsAndShufflePots(List<Team> teams, List<int> teamsPerPot )
        {
            int seqEnd = 0;
            List<List<Team>> pots = new List<List<Team>>();
            for (int i = 0, count = teamsPerPot.Count; i < count; i++)
            {
                int numTeamsInPot = Mathf.Min(teamsPerPot[i], teams.Count - seqEnd);
                List<Team> pot = teams.GetRange(seqEnd, numTeamsInPot);
                pot.Shuffle();
                pots.Add(pot);
                seqEnd += numTeamsInPot;
            }
            return pots;
        }

        /// <summary>
        /// For each group i from 1 to numGroups, appends a contiguous slice of every pot, in pot
        /// order, to the Final list identified by i and 1. Group i gets items (i-1)×n through i×n-1
        /// of each pot. Entries already in those lists are kept, since the slices are added with
        /// AddRange.
        /// </summary>
        public static void ComposeGroupsFromPots(SchedulingData data, List<List<Team>> pots, int numGroups, int numTeamsFromEachPotToEachGroup)
        {
            for (int i = 1; i <= numGroups; i++)
            {
                ListIdentifier identifier = new ListIdentifier(SchedulingListType.Final, i, 1);
                List<Team> list = data.GetList(identifier);
                for (int a = 0; a < pots.Count; a++)
                {
                    // Start and length are clamped for short pots. Example: a pot of 7 with n = 2:
                    // group 4 starts at min(6, 6) = 6 and takes min(2, 7 - 6) = 1 team; a fifth
                    // group would start at 6 and take max(0, 7 - 8) = 0. An empty pot gives start
                    // -1, which GetRange rejects with ArgumentOutOfRangeException, so each pot
                    // needs at least one team.
                    List<Team> groupPart = pots[a].GetRange( Mathf.Min((i - 1)*numTeamsFromEachPotToEachGroup, pots[a].Count - 1), Mathf.Min(numTeamsFromEachPotToEachGroup, Mathf.Max(0, pots[a].Count - (i - 1)*numTeamsFromEachPotToEachGroup)));
                    list.AddRange(groupPart);
                }
            }
        }

        /// <summary>
        /// Fills groups fromGroup through fromGroup + numGroups - 1 greedily. For each group it
        /// takes up to numTeamsFromEachPotToEachGroup unused teams from each pot, trying to keep
        /// two clubs of the same country out of one group. Groups are filled in order, so earlier
        /// groups get first pick and later ones are the likeliest to end up with a same-country
        /// pair.
        /// </summary>
        public static void ComposeGroupsFromPotsAvoidingSameCountryClubsInAGroup(SchedulingData data, List<List<Team>> pots, int numGroups, int numTeamsFromEachPotToEachGroup, int fromGroup = 1)
        {
            // potsData[a][j] marks whether team j of pot a has already been placed; it is shared
            // across all groups, so no team is placed twice.
            bool[][] potsData = new bool[pots.Count][];
            for (int i = 0; i < pots.Count; i++)
            {
                potsData[i] = new bool[pots[i].Count];
            }

            // Country hash codes already in the current group, gathered across all pots; cleared
            // at the start of each new group.
            List<int> countriesHashCodes = new List<int>();
            for (int i = fromGroup; i <= fromGroup + numGroups-1; i++)
            {
                countriesHashCodes.Clear();
                ListIdentifier identifier = new ListIdentifier(SchedulingListType.Final, i, 1);
                List<Team> list = data.GetList(identifier);
                for (int a = 0; a < pots.Count; a++)
                {
                    int numTeamsFromPotAdded = 0;
                    // First pass: in pot order, take only unused teams whose country is not yet in
                    // the group. Example: pot [A (country X), B (X), C (Y)], quota 1, and a group
                    // already holding an X club: A and B are passed over and C is taken.
                    for (int j = 0; j < pots[a].Count && numTeamsFromPotAdded < numTeamsFromEachPotToEachGroup; j++)
                    {
                        if (!potsData[a][j] && !countriesHashCodes.Contains(pots[a][j].Country.Data.HashCode))
                        {
                            list.Add(pots[a][j]);
                            potsData[a][j] = true;
                            countriesHashCodes.Add(pots[a][j].Country.Data.HashCode);
                            numTeamsFromPotAdded++;
                        }
                    }

                    // This second pass only adds teams when the first pass fell short of the
                    // quota. It takes the remaining unused teams regardless of country, so a
                    // same-country pair is accepted rather than leaving the group short. If the
                    // pot runs out of unused teams, the group simply gets fewer from it.
                    for (int j = 0; j < pots[a].Count && numTeamsFromPotAdded < numTeamsFromEachPotToEachGroup; j++)
                    {
                        if (!potsData[a][j] )
                        {
                            list.Add(pots[a][j]);
                            potsData[a][j] = true;
                            // Registering the country here too makes later pots avoid it for the
                            // same group.
                            countriesHashCodes.Add(pots[a][j].Country.Data.HashCode);
                            numTeamsFromPotAdded++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works like the first ComposeGroupsFromPots, but pot a contributes
        /// teamsFromPotsToGroups[a] teams to each group, so that list needs an entry for every pot.
        /// Group i takes the slice of pot a that starts at (i-1) × k, where k is that pot's entry.
        /// </summary>
        public static void ComposeGroupsFromPots(SchedulingData data, List<List<Team>> pots, int numGroups, List<int> teamsFromPotsToGroups)
		{
			for (int i = 1; i <= numGroups; i++)
			{
				ListIdentifier identifier = new ListIdentifier( SchedulingListType.Final, i, 1);
				List<Team> list = data.GetList(identifier);
				for (int a = 0; a < pots.Count; a++)
                {
                    // Only the length is clamped, not the start. Example: a pot of 7, k = 2, 4
                    // groups: group 4 starts at 6 and takes min(2, 1) = 1. With 5 groups, group 5
                    // would start at 8 with a negative count and GetRange would throw, so each pot
                    // needs at least (numGroups - 1) × k teams.
                    int numTeamsFromPotPutInTheGroup = Mathf.Min(teamsFromPotsToGroups[a], pots[a].Count - (i - 1) * teamsFromPotsToGroups[a]);
                    List<Team> groupPart = pots[a].GetRange(
						(i - 1) * teamsFromPotsToGroups[a],  numTeamsFromPotPutInTheGroup);
					list.AddRange(groupPart);
				}
			}
		}

        /// <summary>
        /// For each group i, fills list (i, 1) from pot 0 and list (i, 2) from pot 1 with
        /// teamsPerGroup[i-1] / 2 teams each. Both slices are read from the same offset, so index j
        /// of the two lists comes from the same position in the two pots. Odd sizes round down: 5
        /// gives 2 per list. Both pots need at least the sum of all halves, otherwise GetRange
        /// throws.
        /// </summary>
        public static void ComposeDirectMatchesGroupsFromPots(SchedulingData data, List<List<Team>> pots, int numGroups, List<int> teamsPerGroup)
        {
            int seqEnd = 0;
            for (int i = 1; i <= numGroups; i++)
            {
                int halfListSize = teamsPerGroup[i - 1] / 2;
                ListIdentifier firstListIdentifier = new ListIdentifier(SchedulingListType.Final, i, 1);
                ListIdentifier secondListIdentifier = new ListIdentifier(SchedulingListType.Final, i, 2);
                List<Team> firstList = data.GetList(firstListIdentifier);
                List<Team> secondList = data.GetList(secondListIdentifier);

                List<Team> firstTeamsToAdd = pots[0].GetRange(seqEnd, halfListSize );
                firstList.AddRange(firstTeamsToAdd);

                List<Team> secondTeamsToAdd = pots[1].GetRange(seqEnd, halfListSize);
                secondList.AddRange(secondTeamsToAdd);
                // seqEnd advances in both pots at once. Example: teamsPerGroup [4, 6] reads pot
                // entries 0-1 for group 1 and 2-4 for group 2.
                seqEnd += halfListSize;
            }
        }

        /// <summary>
        /// Returns false at the first competition whose instance for year is null or not Completed;
        /// an empty id list returns true.
        /// </summary>
        public static bool CompetitionsAreComplete(List<int> competitionsIds, int year )
        {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            for (int i = 0; i < competitionsIds.Count; i++)
            {
                // Each id is resolved to its latest version before the instance for year is
                // requested.
                CompetitionInstanceData latestCompInstance = MatchesGeneration.GetOrGenerateCompetitionInstance(dataManager.GetCompetitionByIdLatestVersion(competitionsIds[i]), year);
                if (latestCompInstance == null || latestCompInstance.Status != CompetitionStatus.Completed)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Concatenates FinalWinners of each competition's instance for year, in the order of
        /// competitionsIds, keeping duplicates. The list must hold at least one id, since index 0
        /// is read before the loop. Completion is not checked here; CompetitionsAreComplete reads
        /// the same instances and can be called first.
        /// </summary>
        public static List<Team> GetCompetitionsWinners(List<int> competitionsIds, int year)
        {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            CompetitionInstanceData latestCompInstance = MatchesGeneration.GetOrGenerateCompetitionInstance(dataManager.GetCompetitionByIdLatestVersion(competitionsIds[0]), year);
            // The first result list is also the accumulator that later winners are appended to.
            List<Team> competitionWinners = dataManager.GetTeamsByIds(latestCompInstance.FinalWinners, TeamNotFoundReaction.LoadTeamsAsset);
            for (int i = 1; i < competitionsIds.Count; i++)
            {
                latestCompInstance = MatchesGeneration.GetOrGenerateCompetitionInstance(dataManager.GetCompetitionByIdLatestVersion(competitionsIds[i]), year);
                competitionWinners.AddRange(dataManager.GetTeamsByIds(latestCompInstance.FinalWinners, TeamNotFoundReaction.LoadTeamsAsset));
            }
            return competitionWinners;
        }

        /// <summary>
        /// Keeps the teams whose country belongs to the confederation, in input order; the input
        /// list is not changed.
        /// </summary>
        public static List<Team> GetTeamsInConfederation(List<Team> teams, FootballConfederation confederation)
        {
            List<Team> result = new List<Team>();
            for (int i = 0; i < teams.Count; i++)
            {
                if (teams[i].Country.Data.Confederation == confederation)
                {
                    result.Add(teams[i]);
                }
            }
            return result;
        }

        /// <summary>
        /// Same filter against several confederations; an empty confederations list yields an empty
        /// result.
        /// </summary>
        public static List<Team> GetTeamsInConfederations(List<Team> teams, List<FootballConfederation> confederations)
        {
            List<Team> result = new List<Team>();
            for (int i = 0; i < teams.Count; i++)
            {
                if (confederations.Contains(teams[i].Country.Data.Confederation))
                {
                    result.Add(teams[i]);
                }
            }
            return result;
        }

        /// <summary>
        /// Ranks teams without playing matches. Each team gets TotalSkill plus a random bonus from
        /// 0 to 11, since the int form of UnityEngine.Random.Range excludes the maximum. That sum
        /// is stored in TempModifiedTotSkill, and the list is sorted in place, highest first, and
        /// returned as the same object. Example: skills 80 and 75 swap only if the 75 team draws at
        /// least 6 more than the 80 team.
        /// </summary>
        public static List<Team> QuickSimulateTeamsRanking(List<Team> teams)
        {
            for (int i = 0; i < teams.Count; i++)
            {
                teams[i].TempModifiedTotSkill = teams[i].TotalSkill + UnityEngine.Random.Range(0, 12);
            }
            teams.Sort((Team t1, Team t2) => { return t2.TempModifiedTotSkill.CompareTo(t1.TempModifiedTotSkill); });
            return teams;
        }

        /// <summary>
        /// Plays teams1[i] against teams2[i] for each index of teams1, using the same
        /// skill-plus-random-bonus rule, so teams2 must be at least as long as teams1. The outputs
        /// keep pair order: winners[i] and loosers[i] come from the same pair.
        /// </summary>
        public static void QuickSimulateDirectMatches(List<Team> teams1, List<Team> teams2, out List<TeamId> winners, out List<TeamId> loosers)
        {
            winners = new List<TeamId>();
            loosers = new List<TeamId>();

            for (int i = 0; i < teams1.Count; i++)
            {
                teams1[i].TempModifiedTotSkill = teams1[i].TotalSkill + UnityEngine.Random.Range(0, 12);
                teams2[i].TempModifiedTotSkill = teams2[i].TotalSkill + UnityEngine.Random.Range(0, 12);
                // The comparison is strict, so ties go to teams2. Example: 70 + 5 = 75 against 72
                // + 3 = 75 makes the teams2 club the winner.
                if (teams1[i].TempModifiedTotSkill > teams2[i].TempModifiedTotSkill ) {
                    winners.Add(teams1[i].Data.CompleteId);
                    loosers.Add(teams2[i].Data.CompleteId);
                } else {
                    winners.Add(teams2[i].Data.CompleteId);
                    loosers.Add(teams1[i].Data.CompleteId);
                }
            }
        }

        /// <summary>
        /// Pairs each group winner with the runner-up of a neighbouring group: even index i pairs
        /// with i + 1 and odd i with i - 1. Example with groups A, B, C, D: winners are A, C, B, D
        /// and runner-ups B, D, A, C, so index k of both lists gives A–B, C–D, B–A, D–C. The group
        /// count must be even and each ranking must hold at least two teams, or the indexing
        /// throws.
        /// </summary>
        public static void GroupsWinnersAndRunnersUpsSpacedOut(CompetitionInstancePhaseData phaseInstance, out List<TeamId> winners, out List<TeamId> runnerups )
        {
            winners = new List<TeamId>();
            runnerups = new List<TeamId>();
            for (int i = 0; i < phaseInstance.groups.Count; i += 2)
            {
                winners.Add(phaseInstance.groups[i].ranking[0].teamId );
                runnerups.Add(phaseInstance.groups[i + 1].ranking[1].teamId );
            }
            for (int i = 1; i < phaseInstance.groups.Count; i += 2)
            {
                winners.Add(phaseInstance.groups[i].ranking[0].teamId );
                runnerups.Add(phaseInstance.groups[i - 1].ranking[1].teamId );
            }
        }

        /// <summary>
        /// Collects totalNum clubs from all leagues at divisionNumber for the country, starting at
        /// 1-based rank fromNum in each league's final ranking. Returns null as soon as one league
        /// is not Completed, discarding clubs already gathered.
        /// </summary>
        public static List<Team> GetLeagueDivisionBestClubs(int countryId, CompetitionType leagueType, int divisionNumber, int year, int fromNum, int totalNum )
        {

            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            List<CompetitionData> leagueDivisions = dataManager.GetLeaguesByCountryDivisionNumber(countryId, divisionNumber, leagueType, year);
            List<Team> result = new List<Team>();

            for (int i = 0; i < leagueDivisions.Count; i ++) {
                // Splits totalNum as evenly as possible and gives the remainder to the first
                // leagues. Example: totalNum 7 over 3 leagues gives 3, 2, 2. With no leagues the
                // loop body never runs, so this division is never reached and an empty list comes
                // back.
                int numFromLeague = totalNum / leagueDivisions.Count;
                if (totalNum % leagueDivisions.Count > i)
                {
                    numFromLeague++;
                }
                CompetitionData competitionData = leagueDivisions[i];
                // Runs for every league before its instance is fetched, including a league whose
                // season then turns out not to be Completed.
                DataScopeTracker.Instance.LoadTeamsInLeague( competitionData );
                CompetitionInstanceData competitionInstanceData = MatchesGeneration.GetOrGenerateCompetitionInstance( competitionData, year);
                if (competitionInstanceData.Status != CompetitionStatus.Completed)
                {
                    return null;
                }
                // GetRange throws if a ranking has fewer than fromNum - 1 + numFromLeague entries.
                result.AddRange(dataManager.GetTeamsByIds(competitionInstanceData.Ranking.GetRange(fromNum - 1, numFromLeague), TeamNotFoundReaction.LoadTeamsAsset));
            }


            return result;
        }

        /// <summary>
        /// Same split and completion rule as GetLeagueDivisionBestClubs, but returns the ranking
        /// ids directly instead of turning them into Team objects.
        /// </summary>
        public static List<TeamId> GetLeagueDivisionBestClubsIds(int countryId, CompetitionType leagueType, int divisionNumber, int year, int fromNum, int totalNum)
        {

            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            List<CompetitionData> leagueDivisions = dataManager.GetLeaguesByCountryDivisionNumber(countryId, divisionNumber, leagueType, year);
            List<TeamId> result = new List<TeamId>();

            for (int i = 0; i < leagueDivisions.Count; i++)
            {
                int numFromLeague = totalNum / leagueDivisions.Count;
                if (totalNum % leagueDivisions.Count > i)
                {
                    numFromLeague++;
                }
                CompetitionData competitionData = leagueDivisions[i];
                DataScopeTracker.Instance.LoadTeamsInLeague(competitionData);
                CompetitionInstanceData competitionInstanceData = MatchesGeneration.GetOrGenerateCompetitionInstance(competitionData, year);
                if (competitionInstanceData.Status != CompetitionStatus.Completed)
                {
                    return null;
                }
                result.AddRange(competitionInstanceData.Ranking.GetRange(fromNum - 1, numFromLeague));
            }


            return result;
        }


        /// <summary>
        /// Returns the club at 1-based rank in the country's first division-1 league, or null if
        /// that league's season is not Completed. The league lookup uses the version that
        /// CompetitionsVersionInYear gives for year, while the instance is still fetched with year
        /// itself.
        /// </summary>
        public static Team GetTopLeagueDivisionClubRanked(int countryId, CompetitionType leagueType, int year, int rank)
        {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            int vers = dataManager.selectedGame.CompetitionsVersionInYear(year);
            List<CompetitionData> leagueDivisions = dataManager.GetLeaguesByCountryDivisionNumber(countryId, 1, leagueType, vers);
            // Only the first league returned is used; an empty list makes this index throw.
            CompetitionData competitionData = leagueDivisions[0];
            CompetitionInstanceData competitionInstanceData = MatchesGeneration.GetOrGenerateCompetitionInstance( competitionData, year);
            if (competitionInstanceData.Status != CompetitionStatus.Completed)
            {
                return null;
            }
            return dataManager.GetTeamById(competitionInstanceData.Ranking[rank - 1], TeamNotFoundReaction.LoadTeamsAsset );
        }

        /// <summary>
        /// Walks the top league ranking from first place, counting only clubs not in clubsToAvoid,
        /// and returns the first counted club after numRanksToSkip of them. Example: ranking [A, B,
        /// C, D], avoid {B}, skip 1: A is counted and skipped, B is ignored, C is returned. Returns
        /// null when the league is not Completed or too few eligible clubs remain.
        /// </summary>
        public static Team GetTopLeagueBestClubSkipping(int countryId, CompetitionType leagueType, int year, int numRanksToSkip, List<TeamId> clubsToAvoid )
        {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            List<CompetitionData> leagueDivisions = dataManager.GetLeaguesByCountryDivisionNumber(countryId, 1, leagueType, year);
            CompetitionData competitionData = leagueDivisions[0];
            CompetitionInstanceData competitionInstanceData = MatchesGeneration.GetOrGenerateCompetitionInstance( competitionData, year);
            if (competitionInstanceData.Status != CompetitionStatus.Completed)
            {
                return null;
            }

            int rankingCount = competitionInstanceData.Ranking.Count;
            int numIncl = 0;
            for (int i = 0; i < rankingCount; i++)
            {
                if (!clubsToAvoid.Contains(competitionInstanceData.Ranking[i]))
                {
                    numIncl++;
                    // numIncl > numRanksToSkip means numRanksToSkip eligible clubs have already
                    // been passed; with 0, the first eligible club is returned.
                    if (numIncl > numRanksToSkip)
                    {
                        // Teams not found are generated as temporary teams here, while every other
                        // team lookup in this class uses LoadTeamsAsset.
                        return dataManager.GetTeamById(competitionInstanceData.Ranking[i], TeamNotFoundReaction.GenerateTemporary ); 
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Id form of the ranked lookup; here the league lookup passes year directly rather than a
        /// version. Null when the season is not Completed.
        /// </summary>
        public static TeamId? GetTopLeagueClubIdRanked(int countryId, CompetitionType leagueType, int year, int rank )
        {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            List<CompetitionData> leagueDivisions = dataManager.GetLeaguesByCountryDivisionNumber(countryId, 1, leagueType, year);
            CompetitionData competitionData = leagueDivisions[0];
            CompetitionInstanceData competitionInstanceData = MatchesGeneration.GetOrGenerateCompetitionInstance( competitionData, year);
            if (competitionInstanceData.Status != CompetitionStatus.Completed)
            {
                return null;
            }
            return competitionInstanceData.Ranking[rank - 1];
        }

        /// <summary>
        /// Same skip-and-avoid walk as GetTopLeagueBestClubSkipping, returning the ranking id
        /// without looking up a Team.
        /// </summary>
        public static TeamId? GetTopLeagueBestClubIdSkipping(int countryId, CompetitionType leagueType, int year, int numRanksToSkip, List<TeamId> clubsToAvoid )
        {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            List<CompetitionData> leagueDivisions = dataManager.GetLeaguesByCountryDivisionNumber(countryId, 1, leagueType, year);
            CompetitionData competitionData = leagueDivisions[0];
            CompetitionInstanceData competitionInstanceData = MatchesGeneration.GetOrGenerateCompetitionInstance( competitionData, year);
            if (competitionInstanceData.Status != CompetitionStatus.Completed)
            {
                return null;
            }

            int rankingCount = competitionInstanceData.Ranking.Count;
            int numIncl = 0;
            for (int i = 0; i < rankingCount; i++)
            {
                if (!clubsToAvoid.Contains(competitionInstanceData.Ranking[i]))
                {
                    numIncl++;
                    if (numIncl > numRanksToSkip)
                    {
                        return competitionInstanceData.Ranking[i]; 
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns numClubs ids starting at 1-based fromRank, or null if not Completed; GetRange
        /// throws when the ranking is shorter than fromRank - 1 + numClubs.
        /// </summary>
        public static List<TeamId> GetTopLeagueBestClubsIds(int countryId, CompetitionType leagueType, int year, int fromRank, int numClubs )
        {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            List<CompetitionData> leagueDivisions = dataManager.GetLeaguesByCountryDivisionNumber(countryId, 1, leagueType, year);
            CompetitionData competitionData = leagueDivisions[0];
            CompetitionInstanceData competitionInstanceData = MatchesGeneration.GetOrGenerateCompetitionInstance( competitionData, year);
            if (competitionInstanceData.Status != CompetitionStatus.Completed)
            {
                return null;
            }
            return competitionInstanceData.Ranking.GetRange(fromRank - 1, numClubs);
        }


        /// <summary>
        /// Collects up to numClubs ids after skipping numRanksToSkip eligible clubs. Unlike the
        /// single-club version, it does not return null when the ranking runs out; it returns the
        /// shorter list. Example: ranking [A, B, C, D], avoid {A}, skip 1, numClubs 3: B is skipped
        /// and the result is [C, D].
        /// </summary>
        public static List<TeamId> GetTopLeagueBestClubsIdsSkipping(int countryId, CompetitionType leagueType, int year, int numRanksToSkip, int numClubs, List<TeamId> clubsToAvoid )
        {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            List<CompetitionData> leagueDivisions = dataManager.GetLeaguesByCountryDivisionNumber(countryId, 1, leagueType, year);
            CompetitionData competitionData = leagueDivisions[0];
            CompetitionInstanceData competitionInstanceData = MatchesGeneration.GetOrGenerateCompetitionInstance( competitionData, year);
            if (competitionInstanceData.Status != CompetitionStatus.Completed)
            {
                return null;
            }
            int rankingCount = competitionInstanceData.Ranking.Count;
            int numIncl = 0;
            List<TeamId> result = new List<TeamId>();
            // result.Count < numClubs stops the walk once enough ids are gathered.
            for (int i = 0; i < rankingCount && result.Count < numClubs; i++)
            {
                if (!clubsToAvoid.Contains(competitionInstanceData.Ranking[i]))
                {
                    numIncl++;
                    if (numIncl > numRanksToSkip)
                    {
                        result.Add(competitionInstanceData.Ranking[i]);
                    }
                }
            }
            return result;
        }




        /// <summary>
        /// Takes the leagues at division toDivisionNumber - 1 as defined for toYear, and reads
        /// RelegatedTeams from their instances for the previous season, toYear - 1. Example:
        /// toDivisionNumber 2 reads the division-1 leagues of the season before toYear. Null if any
        /// of those seasons is not Completed.
        /// </summary>
        public static List<Team> GetRelegatedClubs(int countryId, CompetitionType leagueType, int toDivisionNumber, int toYear)
        {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            List<CompetitionData> leagueDivisions = dataManager.GetLeaguesByCountryDivisionNumber(countryId, toDivisionNumber - 1, leagueType, toYear);
            List<Team> result = new List<Team>();

            for (int i = 0; i < leagueDivisions.Count; i ++) {
                CompetitionData competitionData = leagueDivisions[i];
                CompetitionInstanceData competitionInstanceData = MatchesGeneration.GetOrGenerateCompetitionInstance( competitionData, toYear - 1);
                if (competitionInstanceData.Status != CompetitionStatus.Completed)
                {
                    return null;
                }
                result.AddRange(dataManager.GetTeamsByIds(competitionInstanceData.RelegatedTeams, TeamNotFoundReaction.LoadTeamsAsset));
            }


            return result;
        }

        /// <summary>
        /// Concatenates GetClubsInLeague for every league at that division, in the order the
        /// leagues are returned; no completion status is checked.
        /// </summary>
        public static List<Team> GetClubsInLeagueDivision(int countryId, CompetitionType leagueType, int divisionNumber, int year)
        {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            List<CompetitionData> leagueDivisions = dataManager.GetLeaguesByCountryDivisionNumber(countryId, divisionNumber, leagueType, year);
            List<Team> result = new List<Team>();

            for (int i = 0; i < leagueDivisions.Count; i++)
            {
                List<Team> competitionClubs = dataManager.GetClubsInLeague(leagueDivisions[i].HashCode, year);
                result.AddRange(competitionClubs);
            }
            return result;
        }

        /// <summary>
        /// Takes the first numPerLeague entries of NotPromotedTeams from each league at the
        /// division. Returns null if any league is not Completed, and GetRange throws if a league
        /// has fewer than numPerLeague such teams.
        /// </summary>
        public static List<Team> GetBestNotPromotedClubs(int countryId, CompetitionType leagueType, int divisionNumber, int year, int numPerLeague)
        {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            List<CompetitionData> leagueDivisions = dataManager.GetLeaguesByCountryDivisionNumber(countryId, divisionNumber, leagueType, year);
            List<Team> result = new List<Team>();

            for (int i = 0; i < leagueDivisions.Count; i++)
            {
                CompetitionData competitionData = leagueDivisions[i];
                CompetitionInstanceData competitionInstanceData = MatchesGeneration.GetOrGenerateCompetitionInstance( competitionData, year);
                if (competitionInstanceData.Status != CompetitionStatus.Completed)
                {
                    return null;
                }
                result.AddRange(dataManager.GetTeamsByIds(competitionInstanceData.NotPromotedTeams.GetRange(0, numPerLeague), TeamNotFoundReaction.LoadTeamsAsset));
            }
            return result;
        }

        /// <summary>
        /// Shuffles both lists in place and then evens their sizes through BalanceLists, so both
        /// arguments are changed.
        /// </summary>
        public static void ShuffleAndBalanceLists(List<Team> list1, List<Team> list2)
        {
            list1.Shuffle();
            list2.Shuffle();
            // now equalize sizes if needed by moving the last club from the biggest list to the smallest one.
            BalanceLists(list1, list2);
        }

        /// <summary>
        /// Runs the same steps in the same order as ShuffleAndBalanceLists: shuffle first, then
        /// balance.
        /// </summary>
        public static void BalanceAndShuffleLists(List<Team> list1, List<Team> list2)
        {
            list1.Shuffle();
            list2.Shuffle();
            // now equalize sizes if needed by moving the last club from the biggest list to the smallest one.
            BalanceLists(list1, list2);
        }

        /// <summary>
        /// Moves half the size difference, rounded down, from the end of the larger list to the end
        /// of the smaller one. Example: 7 and 3 differ by 4, so 2 move and both end at 5; 6 and 3
        /// differ by 3, so 1 moves, giving 5 and 4; a difference of 1 moves nothing.
        /// </summary>
        public static void BalanceLists(List<Team> list1, List<Team> list2)
        {
            if (list1.Count > list2.Count)
            {
                int diff = (list1.Count - list2.Count) / 2;
                // The range is copied before RemoveRange deletes it from the source, so no team is
                // lost.
                list2.AddRange(list1.GetRange(list1.Count - diff, diff));
                list1.RemoveRange(list1.Count - diff, diff);
            }
            else if (list2.Count > list1.Count)
            {
                int diff = (list2.Count - list1.Count) / 2;
                list1.AddRange(list2.GetRange(list2.Count - diff, diff));
                list2.RemoveRange(list2.Count - diff, diff);
            }
        }

        /// <summary>
        /// Joins team ids with ", " in list order; an empty list gives an empty string. The sort
        /// helpers below use it for their log output.
        /// </summary>
        public static string TeamsIds( List<Team> teams )
        {
            string result = string.Empty;
            for (int i = 0; i < teams.Count; i++)
            {
                var team = teams[i];
                if (i > 0)
                {
                    result += ", ";
                }
                result += team.Data.ID;
            }
            return result;
        }

        /// <summary>
        /// Joins team names with ", " in list order; an empty list gives an empty string.
        /// </summary>
        public static string TeamsNames( List<Team> teams )
        {
            string result = string.Empty;
            for (int i = 0; i < teams.Count; i++)
            {
                var team = teams[i];
                if (i > 0)
                {
                    result += ", ";
                }
                result += team.Data.Name;
            }
            return result;
        }

        /// <summary>
        /// Selects clubs country by country from a ranked countries list. The bands in thresholds
        /// give, for each range of country ranks, the starting league rank (minsRank) and how many
        /// clubs (numsTeams) each country sends. The country of titleHolder sends one club fewer
        /// when its band already sends maxNumTeams, and reducedTeamsForTitleHolder reports that.
        /// Any league not Completed makes the whole result null.
        /// </summary>
        public static List<Team> GetBestClubsInCountriesLeague(List<Country> countries, CompetitionType inputLeagueType, int divisionNumber, int year, int[] thresholds, int[] minsRank, int[] numsTeams, Team titleHolder, int maxNumTeams, out bool reducedTeamsForTitleHolder)
        {
            reducedTeamsForTitleHolder = false;
            int rankingIndex = 0;
            List<Team> masterTeams = new List<Team>();
            // Visits 1-based country ranks from thresholds[0] through the last threshold, both
            // inclusive, with i as the zero-based index into countries. Example: thresholds {1, 4,
            // 7} visits ranks 1 to 7.
            for (int i = thresholds[0] - 1; i < thresholds[thresholds.Length - 1]; i++)
            {
                // Moves to the next band when the rank reaches the next threshold, but never past
                // band thresholds.Length - 2, so the last threshold only closes the range. Example
                // with {1, 4, 7}: ranks 1-3 use band 0 and ranks 4-7 use band 1. minsRank and
                // numsTeams therefore need thresholds.Length - 1 entries.
                if (i + 1 == thresholds[rankingIndex + 1] && rankingIndex < thresholds.Length - 2)
                {
                    rankingIndex++;
                }
                int minRank = minsRank[rankingIndex];
                int numTeams = numsTeams[rankingIndex];
                // countries must hold at least as many entries as the last threshold, since it is
                // indexed by rank - 1.
                Country country = countries[i];
                int effectiveNumTeams = numTeams;
                // Countries are matched by Data.HashCode. Example: numsTeams 4 with maxNumTeams 4
                // makes the title holder's country send 3 clubs; a band sending 3 is left
                // unchanged.
                if (titleHolder.Country.Data.HashCode == country.Data.HashCode && numTeams == maxNumTeams)
                {
                    effectiveNumTeams = numTeams - 1;
                    reducedTeamsForTitleHolder = true;
                }
                // The country's HashCode is passed as the countryId that
                // GetLeagueDivisionBestClubs takes.
                List<Team> teams = CompetitionSchedulingUtils.GetLeagueDivisionBestClubs(country.Data.HashCode, inputLeagueType, divisionNumber, year, minRank, effectiveNumTeams);
                if (teams == null)
                {
                    return null;
                }
                Debug.Log("adding " + teams.Count + " clubs, reaching size " + (masterTeams.Count + teams.Count));
                masterTeams.AddRange(teams);
            }
            return masterTeams;
        }

        /// <summary>
        /// Id version of the title-holder overload above: same bands, same one-club reduction and
        /// same null rule, built on GetLeagueDivisionBestClubsIds.
        /// </summary>
        public static List<TeamId> GetBestClubsIdsInCountriesLeague(List<Country> countries, CompetitionType inputLeagueType, int divisionNumber, int year, int[] thresholds, int[] minsRank, int[] numsTeams, Team titleHolder, int maxNumTeams, out bool reducedTeamsForTitleHolder)
        {
            reducedTeamsForTitleHolder = false;
            int rankingIndex = 0;
            List<TeamId> masterTeams = new List<TeamId>();
            for (int i = thresholds[0] - 1; i < thresholds[thresholds.Length - 1]; i++)
            {
                if (i + 1 == thresholds[rankingIndex + 1] && rankingIndex < thresholds.Length - 2)
                {
                    rankingIndex++;
                }
                int minRank = minsRank[rankingIndex];
                int numTeams = numsTeams[rankingIndex];
                Country country = countries[i];
                int effectiveNumTeams = numTeams;
                if (titleHolder.Country.Data.HashCode == country.Data.HashCode && numTeams == maxNumTeams)
                {
                    effectiveNumTeams = numTeams - 1;
                    reducedTeamsForTitleHolder = true;
                }
                List<TeamId> teams = CompetitionSchedulingUtils.GetLeagueDivisionBestClubsIds(country.Data.HashCode, inputLeagueType, divisionNumber, year, minRank, effectiveNumTeams);
                if (teams == null)
                {
                    return null;
                }
                masterTeams.AddRange(teams);
            }
            return masterTeams;
        }

        /// <summary>
        /// Band-based selection without a title holder. Each visited country sends the numsTeams of
        /// its band, starting from rank minsRank of its league, and any league not Completed makes
        /// the result null.
        /// </summary>
        public static List<Team> GetBestClubsInCountriesLeague(List<Country> countries, CompetitionType inputLeagueType, int divisionNumber, int year, int[] thresholds, int[] minsRank, int[] numsTeams)
        {
            int rankingIndex = 0;
            List<Team> masterTeams = new List<Team>();
            for (int i = thresholds[0] - 1; i < thresholds[thresholds.Length - 1]; i++)
            {
                if (i + 1 == thresholds[rankingIndex + 1] && rankingIndex < thresholds.Length - 2)
                {
                    rankingIndex++;
                }
                int minRank = minsRank[rankingIndex];
                int numTeams = numsTeams[rankingIndex];
                Country country = countries[i];
                List<Team> teams = CompetitionSchedulingUtils.GetLeagueDivisionBestClubs(country.Data.HashCode, inputLeagueType, divisionNumber, year, minRank, numTeams);
                if (teams == null)
                {
                    return null;
                }
                masterTeams.AddRange(teams);
            }
            return masterTeams;
        }

        /// <summary>
        /// Id version of the overload above, returning ranking ids instead of Team objects.
        /// </summary>
        public static List<TeamId> GetBestClubsIdsInCountriesLeague(List<Country> countries, CompetitionType inputLeagueType, int divisionNumber, int year, int[] thresholds, int[] minsRank, int[] numsTeams)
        {
            int rankingIndex = 0;
            List<TeamId> masterTeams = new List<TeamId>();
            for (int i = thresholds[0] - 1; i < thresholds[thresholds.Length - 1]; i++)
            {
                if (i + 1 == thresholds[rankingIndex + 1] && rankingIndex < thresholds.Length - 2)
                {
                    rankingIndex++;
                }
                int minRank = minsRank[rankingIndex];
                int numTeams = numsTeams[rankingIndex];
                Country country = countries[i];
                List<TeamId> teams = CompetitionSchedulingUtils.GetLeagueDivisionBestClubsIds(country.Data.HashCode, inputLeagueType, divisionNumber, year, minRank, numTeams);
                if (teams == null)
                {
                    return null;
                }
                masterTeams.AddRange(teams);
            }
            return masterTeams;
        }




        /// <summary>
        /// Band-based selection that leaves out one club: for the country at rank
        /// skipCountryRanking, the fetched club at position a is dropped when a + 1 + minRank
        /// equals skipLeagueRanking. Every other fetched club is kept, so that country contributes
        /// one fewer when the match occurs.
        /// </summary>
        public static List<Team> GetBestClubsInCountriesLeague(List<Country> countries, CompetitionType inputLeagueType, int divisionNumber, int year, int[] thresholds, int[] minsRank, int[] numsTeams, int skipCountryRanking, int skipLeagueRanking)
        {
            int rankingIndex = 0;
            List<Team> masterTeams = new List<Team>();
            for (int i = thresholds[0] - 1; i < thresholds[thresholds.Length - 1]; i++)
            {
                if (i + 1 == thresholds[rankingIndex + 1] && rankingIndex < thresholds.Length - 2)
                {
                    rankingIndex++;
                }
                int minRank = minsRank[rankingIndex];
                int numTeams = numsTeams[rankingIndex];
                Country country = countries[i];
                List<Team> teams = CompetitionSchedulingUtils.GetLeagueDivisionBestClubs(country.Data.HashCode, inputLeagueType, divisionNumber, year, minRank, numTeams);
                if (teams == null)
                {
                    return null;
                }
                for (int a = 0; a < teams.Count; a++)
                {
                    // Example: skipCountryRanking 2, minRank 1, skipLeagueRanking 3: for the
                    // second country the fetched club at a = 1 is dropped. For other countries the
                    // first test is true and every club is added. A skipCountryRanking that no
                    // rank reaches, such as 0, drops nothing.
                    if (i + 1 != skipCountryRanking || (a + 1 + minRank != skipLeagueRanking))
                    {
                        Debug.Log("adding club id '" + teams[a].Data.ID + "', reaching size " + (masterTeams.Count + teams.Count));
                        masterTeams.Add(teams[a]);
                    }
                }
            }
            return masterTeams;
        }

        /// <summary>
        /// Id version of the skipping overload above, with the same exclusion test.
        /// </summary>
        public static List<TeamId> GetBestClubsIdsInCountriesLeague(List<Country> countries, CompetitionType inputLeagueType, int divisionNumber, int year, int[] thresholds, int[] minsRank, int[] numsTeams, int skipCountryRanking, int skipLeagueRanking)
        {
            int rankingIndex = 0;
            List<TeamId> masterTeams = new List<TeamId>();
            for (int i = thresholds[0] - 1; i < thresholds[thresholds.Length - 1]; i++)
            {
                if (i + 1 == thresholds[rankingIndex + 1] && rankingIndex < thresholds.Length - 2)
                {
                    rankingIndex++;
                }
                int minRank = minsRank[rankingIndex];
                int numTeams = numsTeams[rankingIndex];
                Country country = countries[i];
                List<TeamId> teams = CompetitionSchedulingUtils.GetLeagueDivisionBestClubsIds(country.Data.HashCode, inputLeagueType, divisionNumber, year, minRank, numTeams);
                if (teams == null)
                {
                    return null;
                }
                for (int a = 0; a < teams.Count; a++)
                {
                    if (i + 1 != skipCountryRanking || (a + 1 + minRank != skipLeagueRanking))
                    {
                        masterTeams.Add(teams[a]);
                    }
                }
            }
            return masterTeams;
        }




        /// <summary>
        /// Sorts the list in place, largest ConfederationRanking first, and returns the same list.
        /// Teams without loaded data are still compared; the comparer only logs their ids, plus the
        /// ids of the whole list when the first argument is unloaded.
        /// </summary>
        public static List<Team> SortTeamsByConfederationRankingBestToWorst(List<Team> teams)
        {
            teams.Sort((Team t1, Team t2) => {
                if (!t1.DataHaveBeenLoaded)
                {
                    Debug.Log("not loaded team id " + t1.Data.ID );
                    Debug.Log( TeamsIds( teams ) );
                }
                if (!t2.DataHaveBeenLoaded)
                {
                    Debug.Log("not loaded team id " + t2.Data.ID );
                }
                return t2.Data.ConfederationRanking.CompareTo(t1.Data.ConfederationRanking); 
            });
            return teams;
        }

        /// <summary>
        /// Same comparer and order as SortTeamsByConfederationRankingBestToWorst, including the
        /// logging of unloaded teams.
        /// </summary>
        public static List<Team> SortTeamsByHybridConfederationRankingBestToWorst(List<Team> teams)
        {
            teams.Sort((Team t1, Team t2) => {
                if (!t1.DataHaveBeenLoaded)
                {
                    Debug.Log("not loaded team id " + t1.Data.ID);
                    Debug.Log(TeamsIds(teams));
                }
                if (!t2.DataHaveBeenLoaded)
                {
                    Debug.Log("not loaded team id " + t2.Data.ID);
                }
                return t2.Data.ConfederationRanking.CompareTo(t1.Data.ConfederationRanking);
            });
            return teams;
        }

        /// <summary>
        /// Returns the instance for year of the country's first NationalClubsCup at Level 1, or
        /// null when the country has none; the status is not checked here.
        /// </summary>
        public static CompetitionInstanceData GetNationalCupInstance(Country country, int year)
        {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            List<CompetitionData> nationalCups = dataManager.GetCompetitionsOfType(country.Data.HashCode, CompetitionType.NationalClubsCup, year);
            for (int a = 0; a < nationalCups.Count; a++)
            {
                if (nationalCups[a].Level == 1)
                {
                    return MatchesGeneration.GetOrGenerateCompetitionInstance( nationalCups[a], year);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the instance for year of the confederation's first ContinentalClubsCup at the
        /// given level, or null when none has that level.
        /// </summary>
        public static CompetitionInstanceData GetContinentalClubsCupInstance(FootballConfederation confederation, int year, int level)
        {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            List<CompetitionData> continentalCups = dataManager.GetCompetitionsOfType(confederation, CompetitionType.ContinentalClubsCup, year);
            for (int a = 0; a < continentalCups.Count; a++)
            {
                if (continentalCups[a].Level == level)
                {
                    return MatchesGeneration.GetOrGenerateCompetitionInstance( continentalCups[a], year);
                }
            }
            return null;
        }





        /// <summary>
        /// Returns numClubsToGet clubs from the level-1 national cup's final ranking, starting at
        /// 1-based fromNum. Null when there is no such cup or it is not Completed.
        /// </summary>
        public static List<Team> GetNationalCupBestClubs(Country country, int year, int fromNum, int numClubsToGet)
        {
            CompetitionInstanceData cupInstanceData = GetNationalCupInstance(country, year);
            if (cupInstanceData == null || cupInstanceData.Status != CompetitionStatus.Completed)
            {
                return null;
            }
            else
            {
                ManagementDataManager dataManager = ManagementDataManager.GetInstance();
                return dataManager.GetTeamsByIds(cupInstanceData.Ranking.GetRange(fromNum - 1, numClubsToGet), TeamNotFoundReaction.LoadTeamsAsset);
            }
        }



        /// <summary>
        /// Band-based selection over national cups instead of leagues, with the same threshold walk
        /// as GetBestClubsInCountriesLeague. Any country without a completed level-1 cup makes the
        /// whole result null.
        /// </summary>
        public static List<Team> GetBestClubsInCountriesNationalCups(List<Country> countries, int year, int[] thresholds, int[] minsRank, int[] numsTeams)
        {
            int rankingIndex = 0;
            List<Team> masterTeams = new List<Team>();
            for (int i = thresholds[0] - 1; i < thresholds[thresholds.Length - 1]; i++)
            {
                if (i + 1 == thresholds[rankingIndex + 1] && rankingIndex < thresholds.Length - 2)
                {
                    rankingIndex++;
                }
                int minRank = minsRank[rankingIndex];
                int numTeams = numsTeams[rankingIndex];
                Country country = countries[i];
                int effectiveNumTeams = numTeams;
                List<Team> teams = CompetitionSchedulingUtils.GetNationalCupBestClubs(country, year, minRank, effectiveNumTeams);
                if (teams == null)
                {
                    return null;
                }
                Debug.Log("adding " + teams.Count + " clubs, reaching size " + (masterTeams.Count + teams.Count));
                masterTeams.AddRange(teams);
            }
            return masterTeams;
        }

        /// <summary>
        /// Takes one club per country for 1-based country ranks minCountryRanking to
        /// maxCountryRanking inclusive, using GetTopLeagueBestClubSkipping. Null as soon as any
        /// country yields none. clubsToAvoid is only read, so picks made here are not added to it.
        /// </summary>
        public static List<Team> GetBestClubsRankedInTopLeague(List<Country> countries, int year, int minCountryRanking, int maxCountryRanking, List<TeamId> clubsToAvoid, int numRanksToSkip )
        {
            List<Team> result = new List<Team>();
            // Ranks are 1-based, so rank r reads countries[r - 1]; min 2 and max 4 visit indexes
            // 1, 2 and 3.
            for (int i = minCountryRanking - 1; i < maxCountryRanking; i++)
            {
                Country country = countries[i];
                Team bestTeam = CompetitionSchedulingUtils.GetTopLeagueBestClubSkipping(country.Data.HashCode, CompetitionType.League, year, numRanksToSkip, clubsToAvoid);
                if (bestTeam == null)
                {
                    return null;
                }
                else {
                    result.Add(bestTeam);
                }
            }
            return result;
        }


        /// <summary>
        /// Same one-club-per-country walk, passing over countries whose HashCode is in
        /// skipCountriesIds. It stores the CompleteId of each Team picked.
        /// </summary>
        public static List<TeamId> GetBestClubsIdsRankedInTopLeague(List<Country> countries, int year, int minCountryRanking, int maxCountryRanking, List<TeamId> clubsToAvoid, int numRanksToSkip, List<int> skipCountriesIds )
        {
            List<TeamId> result = new List<TeamId>();
            for (int i = minCountryRanking - 1; i < maxCountryRanking; i++)
            {
                Country country = countries[i];
                if (!skipCountriesIds.Contains(country.Data.HashCode))
                {
                    Team bestTeam = CompetitionSchedulingUtils.GetTopLeagueBestClubSkipping(country.Data.HashCode, CompetitionType.League, year, numRanksToSkip, clubsToAvoid);
                    if (bestTeam == null)
                    {
                        return null;
                    }
                    else {
                        result.Add(bestTeam.Data.CompleteId);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Team version of the overload above: countries in skipCountriesIds are passed over and
        /// contribute nothing.
        /// </summary>
        public static List<Team> GetBestClubsRankedInTopLeague(List<Country> countries, int year, int minCountryRanking, int maxCountryRanking, List<TeamId> clubsToAvoid, int numRanksToSkip, List<int> skipCountriesIds)
        {
            List<Team> result = new List<Team>();
            for (int i = minCountryRanking - 1; i < maxCountryRanking; i++)
            {
                Country country = countries[i];
                if (!skipCountriesIds.Contains(country.Data.HashCode))
                {
                    Team bestTeam = CompetitionSchedulingUtils.GetTopLeagueBestClubSkipping(country.Data.HashCode, CompetitionType.League, year, numRanksToSkip, clubsToAvoid);
                    if (bestTeam == null)
                    {
                        return null;
                    }
                    else {
                        result.Add(bestTeam);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Single-country variant: only the country whose HashCode equals skipCountryId is passed
        /// over.
        /// </summary>
        public static List<Team> GetBestClubsRankedInTopLeague(List<Country> countries, int year, int minCountryRanking, int maxCountryRanking, List<TeamId> clubsToAvoid, int numRanksToSkip, int skipCountryId )
        {
            List<Team> result = new List<Team>();
            for (int i = minCountryRanking - 1; i < maxCountryRanking; i++)
            {
                Country country = countries[i];
                if (country.Data.HashCode != skipCountryId )
                {
                    Team bestTeam = CompetitionSchedulingUtils.GetTopLeagueBestClubSkipping(country.Data.HashCode, CompetitionType.League, year, numRanksToSkip, clubsToAvoid);
                    if (bestTeam == null)
                    {
                        return null;
                    }
                    else {
                        result.Add(bestTeam);
                    }
                }
            }
            return result;
        }




        /// <summary>
        /// Tries the cup's first ranking entry, then its second, and falls back to the top league
        /// when both are in clubsToAvoid or the country has no level 1 cup. Null if the cup is not
        /// completed.
        /// </summary>
        public static Team GetWinnerOrLooserClubInNationalCupOrRankedInTopLeague(Country country, int year, List<TeamId> clubsToAvoid, int numRanksToSkipInTopLeague)
        {

            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            CompetitionInstanceData dataNationalCup = CompetitionSchedulingUtils.GetNationalCupInstance(country, year);
            if (dataNationalCup == null)
            {
                return CompetitionSchedulingUtils.GetTopLeagueBestClubSkipping(country.Data.HashCode, CompetitionType.League, year, numRanksToSkipInTopLeague, clubsToAvoid);
            }
            if (dataNationalCup.Status != CompetitionStatus.Completed)
            {
                return null;
            }
            // Example: cup ranking [A, B] with clubsToAvoid {A} returns B; with {A, B} the top
            // league pick is used instead, and that pick may itself be null.
            TeamId id = dataNationalCup.Ranking[0];
            if (clubsToAvoid.Contains(id))
            {
                // When the cup winner is avoided, the ranking must hold a second entry, or this
                // index throws.
                id = dataNationalCup.Ranking[1];
                if (clubsToAvoid.Contains(id))
                {
                    return CompetitionSchedulingUtils.GetTopLeagueBestClubSkipping(country.Data.HashCode, CompetitionType.League, year, numRanksToSkipInTopLeague, clubsToAvoid);
                }
                else
                {
                    return dataManager.GetTeamById(id, TeamNotFoundReaction.LoadTeamsAsset);
                }
            }
            else
            {
                return dataManager.GetTeamById(id, TeamNotFoundReaction.LoadTeamsAsset);
            }
        }

        /// <summary>
        /// Id version of GetWinnerOrLooserClubInNationalCupOrRankedInTopLeague. It tries the same
        /// options in the same order but returns ranking ids, using GetTopLeagueBestClubIdSkipping
        /// for the league fallback, so no Team is looked up.
        /// </summary>
        public static TeamId? GetWinnerOrLooserClubIdInNationalCupOrRankedInTopLeague(Country country, int year, List<TeamId> clubsToAvoid, int numRanksToSkipInTopLeague)
        {

            CompetitionInstanceData dataNationalCup = CompetitionSchedulingUtils.GetNationalCupInstance(country, year);
            if (dataNationalCup == null)
            {
                return CompetitionSchedulingUtils.GetTopLeagueBestClubIdSkipping(country.Data.HashCode, CompetitionType.League, year, numRanksToSkipInTopLeague, clubsToAvoid);
            }
            if (dataNationalCup.Status != CompetitionStatus.Completed)
            {
                return null;
            }
            TeamId id = dataNationalCup.Ranking[0];
            if (clubsToAvoid.Contains(id))
            {
                id = dataNationalCup.Ranking[1];
                if (clubsToAvoid.Contains(id))
                {
                    return CompetitionSchedulingUtils.GetTopLeagueBestClubIdSkipping(country.Data.HashCode, CompetitionType.League, year, numRanksToSkipInTopLeague, clubsToAvoid);
                }
                else
                {
                    return id;
                }
            }
            else
            {
                return id;
            }
        }




        /// <summary>
        /// Applies the cup-or-league pick to each country at 1-based ranks minCountryRanking to
        /// maxCountryRanking, returning null as soon as one country yields none. clubsToAvoid is
        /// not extended with the picks.
        /// </summary>
        public static List<Team> GetWinnerOrLooserClubInNationalCupsOrRankedInTopLeague(List<Country> countries, int year, int minCountryRanking, int maxCountryRanking, List<TeamId> clubsToAvoid, int numRanksToSkipInTopLeague)
        {
            List<Team> result = new List<Team>();
            for (int i = minCountryRanking - 1; i < maxCountryRanking; i++)
            {
                Country country = countries[i];
                Team team = CompetitionSchedulingUtils.GetWinnerOrLooserClubInNationalCupOrRankedInTopLeague(country, year, clubsToAvoid, numRanksToSkipInTopLeague);
                if (team == null)
                {
                    return null;
                }
                else {
                    result.Add(team);
                }
            }
            return result;
        }

        /// <summary>
        /// Id version of the loop above, built on the id pick, so no Team objects are looked up.
        /// </summary>
        public static List<TeamId> GetWinnerOrLooserClubIdsInNationalCupsOrRankedInTopLeague(List<Country> countries, int year, int minCountryRanking, int maxCountryRanking, List<TeamId> clubsToAvoid, int numRanksToSkipInTopLeague)
        {
            List<TeamId> result = new List<TeamId>();
            for (int i = minCountryRanking - 1; i < maxCountryRanking; i++)
            {
                Country country = countries[i];
                var optionalTeamId = CompetitionSchedulingUtils.GetWinnerOrLooserClubIdInNationalCupOrRankedInTopLeague(country, year, clubsToAvoid, numRanksToSkipInTopLeague);
                if (!optionalTeamId.HasValue)
                {
                    return null;
                }
                else {
                    result.Add(optionalTeamId.Value);
                }
            }
            return result;
        }


        /// <summary>
        /// Same loop, passing over countries whose HashCode is in skipCountriesIds.
        /// </summary>
        public static List<Team> GetWinnerOrLooserClubInNationalCupsOrRankedInTopLeague(List<Country> countries, int year, int minCountryRanking, int maxCountryRanking, List<TeamId> clubsToAvoid, int numRanksToSkipInTopLeague, List<int> skipCountriesIds)
        {
            List<Team> result = new List<Team>();
            for (int i = minCountryRanking - 1; i < maxCountryRanking; i++)
            {
                Country country = countries[i];
                if (!skipCountriesIds.Contains(country.Data.HashCode))
                {
                    Team team = CompetitionSchedulingUtils.GetWinnerOrLooserClubInNationalCupOrRankedInTopLeague(country, year, clubsToAvoid, numRanksToSkipInTopLeague);
                    if (team == null)
                    {
                        return null;
                    }
                    else {
                        result.Add(team);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same loop, passing over only the country whose HashCode equals skipCountryId.
        /// </summary>
        public static List<Team> GetWinnerOrLooserClubInNationalCupsOrRankedInTopLeague(List<Country> countries, int year, int minCountryRanking, int maxCountryRanking, List<TeamId> clubsToAvoid, int numRanksToSkipInTopLeague, int skipCountryId)
        {
            List<Team> result = new List<Team>();
            for (int i = minCountryRanking - 1; i < maxCountryRanking; i++)
            {
                Country country = countries[i];
                if (country.Data.HashCode != skipCountryId)
                {
                    Team team = CompetitionSchedulingUtils.GetWinnerOrLooserClubInNationalCupOrRankedInTopLeague(country, year, clubsToAvoid, numRanksToSkipInTopLeague);
                    if (team == null)
                    {
                        return null;
                    }
                    else {
                        result.Add(team);
                    }
                }
            }
            return result;
        }



        /// <summary>
        /// Collects ids through the Team-returning pick: each chosen club is looked up as a Team
        /// and its CompleteId is stored. GetWinnerOrLooserClubIdsInNationalCupsOrRankedInTopLeague
        /// instead returns ranking ids without a Team lookup.
        /// </summary>
        public static List<TeamId> GetWinnerOrLooserClubIdInNationalCupsOrRankedInTopLeague(List<Country> countries, int year, int minCountryRanking, int maxCountryRanking, List<TeamId> clubsToAvoid, int numRanksToSkipInTopLeague)
        {

            List<TeamId> result = new List<TeamId>();
            for (int i = minCountryRanking - 1; i < maxCountryRanking; i++)
            {
                Country country = countries[i];
                Team team = CompetitionSchedulingUtils.GetWinnerOrLooserClubInNationalCupOrRankedInTopLeague(country, year, clubsToAvoid, numRanksToSkipInTopLeague);
                if (team == null)
                {
                    return null;
                }
                else {
                    result.Add(team.Data.CompleteId);
                }
            }
            return result;
        }




        /// <summary>
        /// Trims every pot to teamsPerPot, collecting the overflow in pot order, then tops up the short
        /// pots from that overflow in the same order. For example, pots of 6, 4 and 5 with teamsPerPot 5
        /// move the sixth team of pot 0 into pot 1. The total must be enough to fill every pot.
        /// </summary>
        public static void BalancePots(List<List<Team>> pots, int teamsPerPot)
        {
            List<Team> extra = new List<Team>();
            for (int i = 0; i < pots.Count; i++)
            {
                var pot = pots[i];
                if (pot.Count > teamsPerPot)
                {
                    // Overflow is gathered from all pots before any filling, so a short early pot
                    // can be topped up from a later pot's overflow.
                    extra.AddRange(pot.GetRange(teamsPerPot, pot.Count - teamsPerPot));
                    pot.RemoveRange(teamsPerPot, pot.Count - teamsPerPot);
                }
            }

            // extraIndex keeps each overflow team from being used twice, and overflow left once
            // every pot is full goes into no pot. Example: pots of 8, 4 and 5 with teamsPerPot 5
            // give 3 extra; pot 1 takes one and two stay unplaced.
            int extraIndex = 0;
            for (int i = 0; i < pots.Count; i++)
            {
                var pot = pots[i];
                if (pot.Count < teamsPerPot)
                {
                    int extraSteal = teamsPerPot - pot.Count;
                    // GetRange throws ArgumentException when the remaining overflow is smaller
                    // than this pot's shortage.
                    pot.AddRange(extra.GetRange(extraIndex, extraSteal));
                    extraIndex += extraSteal;
                }
            }
        }
        
        public static List<TeamId> GetCompetitionRanking(CompetitionData competition, int year)
        {
            return new List<TeamId>();
        }
        
        public static List<TeamId> GetCompetitionRanking(int competitionId, int year)
        {
            return new List<TeamId>();
        }
    }
}
