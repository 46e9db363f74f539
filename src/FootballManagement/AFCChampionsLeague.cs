/*
 * Schedules an Asian club competition in eight phases and works out which clubs enter it, and in
 * which round, from the previous season's league tables. Init registers the phase schedulers in
 * order, and that order gives the phase numbers each later scheduler reads back: R1 is 1, R2 is 2,
 * R3 is 3, the group stage is 4, then 5 to 7. Entry lists for each round are built lazily by the
 * Generate methods from the ranked West and East country lists and cached in fields. Each
 * scheduler checks that the previous phase is complete, merges that phase's winners with the
 * round's direct entrants, and hands them to the shared pairing or grouping templates.
 * TeamQualifies and AFCChampionsLeagueTeamWillPlay answer qualification queries from the same
 * cached lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FootballManagement
{
	public class AFCChampionsLeague : Competition
	{
		/// <summary>
		/// Top 12 West Asia countries by confederation ranking, best first, filled by Init; index i
		/// is country ranking i + 1.
		/// </summary>
		List<Country> westCountries;
		/// <summary>
		/// Top 8 East Asia countries by confederation ranking, best first; index i is country
		/// ranking i + 1.
		/// </summary>
		List<Country> eastCountries;
		/// <summary>
		/// Union of all four entry lists, cached only once every one of them could be built.
		/// </summary>
		List<TeamId> qualifiedTeams;
		List<TeamId> qualifiedTeamsR1WestAsia;
		List<TeamId> qualifiedTeamsR1EastAsia;
		List<TeamId> qualifiedTeamsR1;
		List<TeamId> qualifiedTeamsR2WestAsia;
		List<TeamId> qualifiedTeamsR2EastAsia;
		List<TeamId> qualifiedTeamsR2;
		List<TeamId> qualifiedTeamsR3;
		List<TeamId> qualifiedTeamsRoundRobinWestAsia;
		List<TeamId> qualifiedTeamsRoundRobinEastAsia;
		List<TeamId> qualifiedTeamsRoundRobin;
		/// <summary>
		/// Fixed to AFC; Init uses it to pick the countries whose rankings drive qualification.
		/// </summary>
		FootballConfederation confederation = FootballConfederation.AFC;

		private enum Phase {Undefined, None, R1, R2, R3, RoundRobin}

		public AFCChampionsLeague (): base ()
		{
			Init ();
		}

		public AFCChampionsLeague (CompetitionInstanceData instanceData): base ()
		{
			// The instance data supplies the Year that every qualification lookup offsets by one
			// season.
			competitionInstance = instanceData;
			Init ();
		}

		public List<TeamId> QualifiedTeams
		{
			get
			{
				// Built once: if any round list is still null, nothing is cached and null is
				// returned, so a later call tries again.
				if (qualifiedTeams == null)
				{
					if (QualifiedTeamsR1 == null || QualifiedTeamsR2 == null || QualifiedTeamsR3 == null || QualifiedTeamsRoundRobin == null)
					{
						return null;
					}

					qualifiedTeams = new List<TeamId> ();
					qualifiedTeams.AddRange (QualifiedTeamsR1);
					qualifiedTeams.AddRange (QualifiedTeamsR2);
					qualifiedTeams.AddRange (QualifiedTeamsR3);
					qualifiedTeams.AddRange (QualifiedTeamsRoundRobin);
				}
				
				return qualifiedTeams;
			}
		}

		public List<TeamId> QualifiedTeamsR1WestAsia
		{
			get
			{
				// Null means either not generated yet or the last generation stopped early because
				// a club was missing, so each read retries generation.
				if (qualifiedTeamsR1WestAsia == null)
				{
					GenerateQualifiedTeamsR1 ();
				}
				
				return qualifiedTeamsR1WestAsia;
			}
		}

		public List<TeamId> QualifiedTeamsR1EastAsia
		{
			get
			{
				if (qualifiedTeamsR1EastAsia == null)
				{
					GenerateQualifiedTeamsR1 ();
				}
				
				return qualifiedTeamsR1EastAsia;
			}
		}

		public List<TeamId> QualifiedTeamsR1
		{
			get
			{
				if (qualifiedTeamsR1 == null)
				{
					GenerateQualifiedTeamsR1 ();
				}
				
				return qualifiedTeamsR1;
			}
		}

		public List<TeamId> QualifiedTeamsR2WestAsia
		{
			get
			{
				if (qualifiedTeamsR2WestAsia == null)
				{
					GenerateQualifiedTeamsR2 ();
				}
				
				return qualifiedTeamsR2WestAsia;
			}
		}

		public List<TeamId> QualifiedTeamsR2EastAsia
		{
			get
			{
				if (qualifiedTeamsR2WestAsia == null)
				{
					GenerateQualifiedTeamsR2 ();
				}
				
				return qualifiedTeamsR2EastAsia;
			}
		}

		public List<TeamId> QualifiedTeamsR2
		{
			get
			{
				if (qualifiedTeamsR2 == null)
				{
					GenerateQualifiedTeamsR2 ();
				}
				
				return qualifiedTeamsR2;
			}
		}

		public List<TeamId> QualifiedTeamsR3
		{
			get
			{
				if (qualifiedTeamsR3 == null)
				{
					GenerateQualifiedTeamsR3 ();
				}
				
				return qualifiedTeamsR3;
			}
		}

		public List<TeamId> QualifiedTeamsRoundRobinWestAsia
		{
			get
			{
				if (qualifiedTeamsRoundRobinWestAsia == null)
				{
					GenerateQualifiedTeamsRoundRobin ();
				}
				
				return qualifiedTeamsRoundRobinWestAsia;
			}
		}

		public List<TeamId> QualifiedTeamsRoundRobinEastAsia
		{
			get
			{
				if (qualifiedTeamsRoundRobinEastAsia == null)
				{
					GenerateQualifiedTeamsRoundRobin ();
				}
				
				return qualifiedTeamsRoundRobinEastAsia;
			}
		}

		public List<TeamId> QualifiedTeamsRoundRobin
		{
			get
			{
				if (qualifiedTeamsRoundRobin == null)
				{
					GenerateQualifiedTeamsRoundRobin ();
				}
				
				return qualifiedTeamsRoundRobin;
			}
		}

		/// <summary>
		/// The position of each scheduler in phasesSchedulers is its phase number, and R2, R3, the
		/// group stage and the knockout schedulers read earlier phases by those numbers, so
		/// reordering these lines breaks the chain.
		/// </summary>
		public void Init ()
		{
			phasesSchedulers.Add (AFCChampionsLeagueR1);
			phasesSchedulers.Add (AFCChampionsLeagueR2);
			phasesSchedulers.Add (AFCChampionsLeagueR3);
			phasesSchedulers.Add (AFCChampionsLeagueRoundRobin);
			phasesSchedulers.Add (AFCChampionsLeague8);
			phasesSchedulers.Add (AFCChampionsLeagueQuarterFinals);
			phasesSchedulers.Add (AFCChampionsLeagueSemiFinals);
			phasesSchedulers.Add (AFCChampionsLeagueFinal);

			// GetRange throws if fewer than 12 West or 8 East countries are ranked, so
			// construction needs at least that many.
			this.westCountries = CompetitionSchedulingUtils.GetCountriesInConfederationSortedByConfederationRankingBestToWorst (confederation, CountryZone.WestAsia).GetRange (0, 12);
			this.eastCountries = CompetitionSchedulingUtils.GetCountriesInConfederationSortedByConfederationRankingBestToWorst (confederation, CountryZone.EastAsia).GetRange (0, 8);
		}

		/// <summary>
		/// Collects the first-round entrants: the league winner (ranked 1) of West countries ranked
		/// 6 to 12 and East countries ranked 6 to 8, from the previous season. The lists are built
		/// in locals and stored only after both loops finish, so a missing club leaves all three
		/// fields null.
		/// </summary>
		void GenerateQualifiedTeamsR1 ()
		{
			int qualificationMinWCountryRanking = 6;
			int qualificationMaxWCountryRanking = 12;
			int qualificationMinECountryRanking = 6;
			int qualificationMaxECountryRanking = 8;
			int qualificationYearWOffset = -1;

			List<TeamId> qualifiedOverallTeams = new List<TeamId> ();
			List<TeamId> qualifiedTeamsR1WestAsia = new List<TeamId> ();
			List<TeamId> qualifiedTeamsR1EastAsia = new List<TeamId> ();
						
			// Runs for i = 5 to 11, which is seven West countries.
			for (int i = qualificationMinWCountryRanking - 1; i < qualificationMaxWCountryRanking; i++)
			{
				Country country = westCountries [i];
				// Asks for the club ranked 1 in the country's league in the previous season.
				TeamId? clubId = CompetitionSchedulingUtils.GetTopLeagueClubIdRanked (country.Data.HashCode, CompetitionType.League, competitionInstance.Year + qualificationYearWOffset, 1);

				if (!clubId.HasValue)
				{
					// Returning here skips the assignments below, so the R1 properties stay null
					// and callers report that they cannot schedule or cannot know yet.
					return;
				}

				if (i == qualificationMinWCountryRanking - 1)
				{
					qualifiedTeamsR1EastAsia.Add (clubId.Value);
				}
				else
				{
					qualifiedTeamsR1WestAsia.Add (clubId.Value);
				}

				qualifiedOverallTeams.Add (clubId.Value);
			}

			// Runs for i = 5 to 7, three East countries. With the West loop, the East list ends
			// with 4 clubs and the West list with 6, which gives even counts for the paired
			// matches in AFCChampionsLeagueR1.
			for (int i = qualificationMinECountryRanking - 1; i < qualificationMaxECountryRanking; i++)
			{
				Country country = eastCountries [i];
				TeamId? clubId = CompetitionSchedulingUtils.GetTopLeagueClubIdRanked (country.Data.HashCode, CompetitionType.League, competitionInstance.Year + qualificationYearWOffset, 1);
				
				if (!clubId.HasValue)
				{
					return;
				}
				
				qualifiedTeamsR1EastAsia.Add (clubId.Value);
				qualifiedOverallTeams.Add (clubId.Value);
			}

			this.qualifiedTeamsR1WestAsia = qualifiedTeamsR1WestAsia;
			this.qualifiedTeamsR1EastAsia = qualifiedTeamsR1EastAsia;
			this.qualifiedTeamsR1 = qualifiedOverallTeams;
		}

		/// <summary>
		/// Collects the direct second-round entrants from the previous season. For West, country
		/// ranked 3 gives 4 clubs from league rank 1, ranked 4 gives 3 clubs from rank 2, and
		/// ranked 5 gives 2 clubs from rank 2. For East, the country ranked 5 gives 2 clubs from
		/// rank 2.
		/// </summary>
		void GenerateQualifiedTeamsR2 ()
		{
			int qualificationMinWCountryRanking = 3;
			int qualificationMaxWCountryRanking = 5;
			int qualificationMinECountryRanking = 5;
			int qualificationMaxECountryRanking = 5;
			int qualificationYearWOffset = -1;
			
			List<TeamId> qualifiedOverallTeams = new List<TeamId> ();
			List<TeamId> qualifiedTeamsR2WestAsia = new List<TeamId> ();
			List<TeamId> qualifiedTeamsR2EastAsia = new List<TeamId> ();
			
			for (int i = qualificationMinWCountryRanking - 1; i < qualificationMaxWCountryRanking; i++)
			{
				int fromLeagueRanking;

				// Only i = 2 (country ranking 3) starts at its league champion; i = 3 and 4 start
				// at second place.
				if (i < 3)
				{
					fromLeagueRanking = 1;
				}
				else
				{
					fromLeagueRanking = 2;
				}
 
				// Fewer clubs for lower-ranked countries: i = 2 gives 4, i = 3 gives 3, i = 4
				// gives 2, so West supplies 9 in all.
				int numTeamsPerCountry = 6 - i;
				Country country = westCountries [i];
				List<TeamId> clubsIds = CompetitionSchedulingUtils.GetTopLeagueBestClubsIds (country.Data.HashCode, CompetitionType.League, competitionInstance.Year + qualificationYearWOffset, numTeamsPerCountry, fromLeagueRanking);
				
				if (clubsIds == null)
				{
					return;
				}

				qualifiedTeamsR2WestAsia.AddRange (clubsIds);
				qualifiedOverallTeams.AddRange (clubsIds);
			}

			// Min and max are both 5, so this loop runs once, for i = 4.
			for (int i = qualificationMinECountryRanking - 1; i < qualificationMaxECountryRanking; i++)
			{
				int fromLeagueRanking = 2;
				int numTeamsPerCountry = 2;
				Country country = eastCountries [i];
				List<TeamId> clubsIds = CompetitionSchedulingUtils.GetTopLeagueBestClubsIds (country.Data.HashCode, CompetitionType.League, competitionInstance.Year + qualificationYearWOffset, numTeamsPerCountry, fromLeagueRanking);

				if (clubsIds == null)
				{
					return;
				}
				
				qualifiedTeamsR2EastAsia.AddRange (clubsIds);
				qualifiedOverallTeams.AddRange (clubsIds);
			}

			this.qualifiedTeamsR2WestAsia = qualifiedTeamsR2WestAsia;
			this.qualifiedTeamsR2EastAsia = qualifiedTeamsR2EastAsia;
			this.qualifiedTeamsR2 = qualifiedOverallTeams;
		}

		/// <summary>
		/// Direct third-round entrants come only from East: the country ranked 3 gives 4 clubs (6 -
		/// 2) and the one ranked 4 gives 3 (6 - 3), each starting at league rank 1, 7 clubs in all.
		/// </summary>
		void GenerateQualifiedTeamsR3 ()
		{
			int qualificationMinECountryRanking = 3;
			int qualificationMaxECountryRanking = 4;
			int qualificationYearWOffset = -1;
			
			List<TeamId> qualifiedTeamsR3 = new List<TeamId> ();

			for (int i = qualificationMinECountryRanking - 1; i < qualificationMaxECountryRanking; i++)
			{
				Country country = eastCountries [i];
				int numTeamsPerCountry = 6 - i;
				List<TeamId> clubsIds = CompetitionSchedulingUtils.GetTopLeagueBestClubsIds (country.Data.HashCode, CompetitionType.League, competitionInstance.Year + qualificationYearWOffset, numTeamsPerCountry, 1);

				if (clubsIds == null)
				{
					return;
				}
				
				qualifiedTeamsR3.AddRange (clubsIds);
			}

			this.qualifiedTeamsR3 = qualifiedTeamsR3;
		}

		/// <summary>
		/// Direct group-stage entrants for West and East countries ranked 1 to 5, visited in one
		/// loop so each country rank takes the same count from both zones. The combined list is a
		/// new list, so adding the East clubs to it leaves the West list unchanged.
		/// </summary>
		void GenerateQualifiedTeamsRoundRobin ()
		{
			int qualificationMinWCountryRanking = 1;
			int qualificationMaxWCountryRanking = 5;
			int qualificationYearWOffset = -1;
			
			List<TeamId> qualifiedTeamsWRoundRobin = new List<TeamId> ();
			List<TeamId> qualifiedTeamsERoundRobin = new List<TeamId> ();

			for (int i = qualificationMinWCountryRanking - 1; i < qualificationMaxWCountryRanking; i++)
			{
				// Traced: i = 0 and 1 give 4, i = 2 gives 3, i = 3 gives 2, i = 4 gives 1.
				int numTeamsPerCountry = Mathf.Min (5 - i, 4);
				Country country = westCountries [i];
				List<TeamId> clubsIds = CompetitionSchedulingUtils.GetTopLeagueBestClubsIds (country.Data.HashCode, CompetitionType.League, competitionInstance.Year + qualificationYearWOffset, 1, numTeamsPerCountry);

				if (clubsIds == null)
				{
					return;
				}
				
				qualifiedTeamsWRoundRobin.AddRange (clubsIds);

				// The same index reads the East country of the same ranking, so the two zones move
				// in step and a failure in either one stops both.
				country = eastCountries [i];
				clubsIds = CompetitionSchedulingUtils.GetTopLeagueBestClubsIds (country.Data.HashCode, CompetitionType.League, competitionInstance.Year + qualificationYearWOffset, 1, numTeamsPerCountry);
				
				if (clubsIds == null)
				{
					return;
				}
				
				qualifiedTeamsERoundRobin.AddRange (clubsIds);
			}

			this.qualifiedTeamsRoundRobinWestAsia = qualifiedTeamsWRoundRobin;
			this.qualifiedTeamsRoundRobinEastAsia = qualifiedTeamsERoundRobin;
			// Copying the West list first keeps qualifiedTeamsRoundRobinWestAsia free of the East
			// clubs added on the next line.
			this.qualifiedTeamsRoundRobin = new List<TeamId> (qualifiedTeamsWRoundRobin);
			this.qualifiedTeamsRoundRobin.AddRange (qualifiedTeamsERoundRobin);
		}

		/// <summary>
		/// Yes or No depends on whether the club is in any entry list; DontKnow is returned while
		/// any of the four lists cannot yet be built.
		/// </summary>
		public TeamWilPlayInCompetitionInstance AFCChampionsLeagueTeamWillPlay (Team team)
		{
			List<TeamId> teamsId = QualifiedTeams;
			
			if (teamsId == null)
			{
				return TeamWilPlayInCompetitionInstance.DontKnow;
			}
			else
			{
				if (teamsId.Contains (team.Data.CompleteId))
				{
					return TeamWilPlayInCompetitionInstance.Yes;
				}
				else
				{
					return TeamWilPlayInCompetitionInstance.No;
				}
			}
		}

		/// <summary>
		/// Walks the countries ranked minCountryRanking to maxCountryRanking (1-based). For each
		/// one it fetches the league's best clubs from fromLeagueRanking on and reports the first
		/// country whose list contains the team. On a match, countryRanking is that country's
		/// 1-based rank and leagueRanking is the team's 1-based position within the fetched slice,
		/// not in the whole table. Both out values are 0 when it returns false.
		/// </summary>
		bool TeamWouldQualifyForPhaseFromLeagueRanking (Team team, List<Country> countries, 
		                                                CompetitionType inputLeagueType, int divisionNumber, int year, 
		                                                int minCountryRanking, int maxCountryRanking, int fromLeagueRanking, int numTeamsPerCountry, 
		                                                out int countryRanking, out int leagueRanking)
		{
			countryRanking = 0;
			leagueRanking = 0;

			for (int i = minCountryRanking - 1; i < maxCountryRanking; i++)
			{
				Country country = countries [i];
				List<Team> countryClubs = CompetitionSchedulingUtils.GetLeagueDivisionBestClubs (country.Data.HashCode, inputLeagueType, divisionNumber, year, fromLeagueRanking, numTeamsPerCountry);
								
				if (countryClubs == null)
				{
					// A country without league data stops the search at once with false, even if
					// later countries would match.
					return false;
				}

				// IndexOf gives -1 when the team is absent, so leagueRanking 0 means "not in this
				// country's slice".
				leagueRanking = countryClubs.IndexOf (team) + 1;

				if (leagueRanking != 0)
				{
					countryRanking = i + 1;
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Variant where bands of country rankings use different slices. thresholds gives band
		/// start rankings and ends with the last ranking covered, and minsRank and numsTeams give
		/// each band's first league rank and club count. Example: thresholds {1,3,6}, minsRank
		/// {1,2}, numsTeams {4,2}: rankings 1 and 2 fetch 4 clubs from rank 1, and rankings 3 to 6
		/// fetch 2 clubs from rank 2.
		/// </summary>
		bool TeamWouldQualifyForPhaseFromLeagueRanking (Team team, List<Country> countries, 
		                                                CompetitionType inputLeagueType, int divisionNumber, int year, 
		                                                int[] thresholds, int[] minsRank, int[] numsTeams,
														out int countryRanking, out int leagueRanking)
		{
			countryRanking = 0;
			leagueRanking = 0;	
			int index = 0;

			for (int i = thresholds[0] - 1; i < thresholds[thresholds.Length - 1]; i++)
			{
				// Moves to the next band when the current country ranking equals the next
				// threshold. The index < Length - 2 guard keeps the final threshold, which only
				// ends the loop, from opening a band that has no minsRank or numsTeams entry.
				if (i + 1 == thresholds[index + 1] && index < thresholds.Length - 2)
				{
					index++;
				}

				int firstRank = minsRank[index];
				int numTeamsPerCountry = numsTeams[index];

				Country country = countries [i];
				List<Team> countryClubs = CompetitionSchedulingUtils.GetLeagueDivisionBestClubs (country.Data.HashCode, inputLeagueType, divisionNumber, year, firstRank, numTeamsPerCountry);
								
								
				if (countryClubs == null)
				{
					return false;
				}
				
				leagueRanking = countryClubs.IndexOf (team) + 1;
								
				if (leagueRanking != 0)
				{
					countryRanking = i + 1;
					return true;
				}
			}
						
			return false;
		}

		/// <summary>
		/// Needs a previous season (Year - 1 at least 1) because the R1 entrants come from last
		/// season's tables. West and East entrants are paired separately, so clubs from different
		/// zones never meet here.
		/// </summary>
		public bool AFCChampionsLeagueR1 (SchedulingData data)
		{
			int leaguesYearOffset = -1;

			if (competitionInstance.Year + leaguesYearOffset < 1)
			{
				return false;
			}

			List<TeamId> qualifiedTeamsId = QualifiedTeamsR1;

			if (qualifiedTeamsId == null)
			{
				return false;
			}

			List<Team> teamsW = ManagementDataManager.GetInstance ().GetTeamsByIds (QualifiedTeamsR1WestAsia, TeamNotFoundReaction.LoadTeamsAsset);
			List<Team> teamsE = ManagementDataManager.GetInstance ().GetTeamsByIds (QualifiedTeamsR1EastAsia, TeamNotFoundReaction.LoadTeamsAsset);
			
			// West pairs are scheduled before East pairs. AFCChampionsLeagueR2 relies on that
			// order when it splits the R1 winners.
			SchedulingTemplates.DirectMatchesAvodingSameCountryPairing (data, teamsW);
			SchedulingTemplates.DirectMatchesAvodingSameCountryPairing (data, teamsE);

			return true;
		}

		/// <summary>
		/// Needs phase 1 (R1) completed. Each zone's second-round field is its direct entrants plus
		/// its R1 winners.
		/// </summary>
		public bool AFCChampionsLeagueR2 (SchedulingData data)
		{
			int inputPhaseNumber = 1;
			CompetitionInstancePhaseData inputPhaseData = competitionInstance.GetPhase (inputPhaseNumber);
			
			if (inputPhaseData.status != CompetitionStatus.Completed)
			{
				return false;
			}
			
			List<TeamId> qualifiedTeamsId = QualifiedTeamsR2;

			if (qualifiedTeamsId == null)
			{
				return false;
			}

			List<TeamId> winnersIds = inputPhaseData.WinnersIds;
			List<TeamId> qualifiedTeamsWIds = new List<TeamId> (QualifiedTeamsR2WestAsia);
			// The first 3 winners are taken as West and the next 2 as East, which matches R1's 6
			// West and 4 East clubs paired in that order. West then has 9 + 3 = 12 clubs and East
			// 2 + 2 = 4. GetRange throws if fewer than 5 winners are recorded.
			qualifiedTeamsWIds.AddRange (winnersIds.GetRange (0, 3));
			List<TeamId> qualifiedTeamsEIds = new List<TeamId> (QualifiedTeamsR2EastAsia);
			qualifiedTeamsEIds.AddRange (winnersIds.GetRange (3, 2));
			
			List<Team> teamsW = ManagementDataManager.GetInstance ().GetTeamsByIds (qualifiedTeamsWIds, TeamNotFoundReaction.LoadTeamsAsset);
			List<Team> teamsE = ManagementDataManager.GetInstance ().GetTeamsByIds (qualifiedTeamsEIds, TeamNotFoundReaction.LoadTeamsAsset);
			
			SchedulingTemplates.DirectMatchesAvodingSameCountryPairing (data, teamsW);
			SchedulingTemplates.DirectMatchesAvodingSameCountryPairing (data, teamsE);
			return true;
		}

		/// <summary>
		/// Needs phase 2 (R2) completed. The first four R2 winners form the West field on their
		/// own, and the East field is the 7 direct entrants plus winners at positions 4 and 5.
		/// </summary>
		public bool AFCChampionsLeagueR3 (SchedulingData data)
		{
			int inputPhaseNumber = 2;
			CompetitionInstancePhaseData inputPhaseData = competitionInstance.GetPhase (inputPhaseNumber);
			
			if (inputPhaseData.status != CompetitionStatus.Completed)
			{
				return false;
			}

			List<TeamId> qualifiedTeamsId = QualifiedTeamsR3;
			
			if (qualifiedTeamsId == null)
			{
				return false;
			}
			
			List<TeamId> winnersIds = inputPhaseData.WinnersIds;
			List<TeamId> qualifiedTeamsWIds = winnersIds.GetRange (0, 4);
			List<TeamId> qualifiedTeamsEIds = new List<TeamId> (QualifiedTeamsR3);
			qualifiedTeamsEIds.AddRange (winnersIds.GetRange (4, 2));
			
			List<Team> teamsW = ManagementDataManager.GetInstance ().GetTeamsByIds (qualifiedTeamsWIds, TeamNotFoundReaction.LoadTeamsAsset);
			List<Team> teamsE = ManagementDataManager.GetInstance ().GetTeamsByIds (qualifiedTeamsEIds, TeamNotFoundReaction.LoadTeamsAsset);
			
			SchedulingTemplates.DirectMatchesAvodingSameCountryPairing (data, teamsW);
			SchedulingTemplates.DirectMatchesAvodingSameCountryPairing (data, teamsE);
			return true;
		}

		/// <summary>
		/// Needs phase 3 (R3) completed. Each zone's group field is its direct entrants plus two R3
		/// winners: winners 0 and 1 go to West, winners 2 and 3 to East.
		/// </summary>
		public bool AFCChampionsLeagueRoundRobin (SchedulingData data)
		{
			int inputPhaseNumber = 3;
			int fromLeagueRanking = 1;
			// Passed both as the pot size to SplitTeamsInPotsAndShufflePots and as an argument to
			// group composition.
			int numTeamsPerCountry = 4;
			CompetitionInstancePhaseData inputPhaseData = competitionInstance.GetPhase (inputPhaseNumber);
			
			if (inputPhaseData.status != CompetitionStatus.Completed)
			{
				return false;
			}
			
			List<TeamId> qualifiedTeamsWId = QualifiedTeamsRoundRobinWestAsia;
			List<TeamId> qualifiedTeamsEId = QualifiedTeamsRoundRobinEastAsia;

			if (qualifiedTeamsWId == null || qualifiedTeamsEId == null)
			{
				return false;
			}

			List<TeamId> winnersIds = inputPhaseData.WinnersIds;

			ManagementDataManager managerInstance = ManagementDataManager.GetInstance ();
			List<Team> teamsW = managerInstance.GetTeamsByIds (qualifiedTeamsWId, TeamNotFoundReaction.LoadTeamsAsset);
			teamsW.AddRange (managerInstance.GetTeamsByIds (winnersIds.GetRange (0, 2), TeamNotFoundReaction.LoadTeamsAsset));

			List<Team> teamsE = managerInstance.GetTeamsByIds (qualifiedTeamsEId, TeamNotFoundReaction.LoadTeamsAsset);
			teamsE.AddRange (managerInstance.GetTeamsByIds (winnersIds.GetRange (2, 2), TeamNotFoundReaction.LoadTeamsAsset));

			// Sorting best to worst before splitting puts the strongest clubs in the first pot.
			CompetitionSchedulingUtils.SortTeamsByConfederationRankingBestToWorst (teamsW);
			CompetitionSchedulingUtils.SortTeamsByConfederationRankingBestToWorst (teamsE);

			List<List<Team>> potsW = CompetitionSchedulingUtils.SplitTeamsInPotsAndShufflePots (teamsW, numTeamsPerCountry);
			List<List<Team>> potsE = CompetitionSchedulingUtils.SplitTeamsInPotsAndShufflePots (teamsE, numTeamsPerCountry);

			
			// West and East groups are composed by separate calls on the same SchedulingData, so
			// groups never mix zones. The two calls differ only in their last argument, 1 for West
			// and 5 for East.
			CompetitionSchedulingUtils.ComposeGroupsFromPotsAvoidingSameCountryClubsInAGroup (data, 
			                                                                                  potsW, 
			                                                                                  numTeamsPerCountry, fromLeagueRanking, 
			                                                                                  1);

			CompetitionSchedulingUtils.ComposeGroupsFromPotsAvoidingSameCountryClubsInAGroup (data, 
			                                                                                  potsE, 
			                                                                                  numTeamsPerCountry, fromLeagueRanking, 
			                                                                                  5);

			return true;			
		}
		/// <summary>
		/// Phase 5: reads the group stage (phase 4) and pairs group winners, higher-ranked against
		/// lower-ranked.
		/// </summary>
		public bool AFCChampionsLeague8 (SchedulingData data)
		{
			int inputPhaseNumber = 4;
			return SchedulingTemplates.RoundRobinWinnersInEachGroupToDirectMatchesHigherRankedVsLowerRanked (competitionInstance, data, inputPhaseNumber);
		}
		
		/// <summary>
		/// Phase 6 reads phase 5, the round of eight; semifinals and final read phases 6 and 7 the
		/// same way.
		/// </summary>
		public bool AFCChampionsLeagueQuarterFinals (SchedulingData data)
		{
			int inputPhaseNumber = 5;
			return SchedulingTemplates.StandardKnockoutStage (competitionInstance, data, inputPhaseNumber);
		}
		
		public bool AFCChampionsLeagueSemiFinals (SchedulingData data)
		{
			int inputPhaseNumber = 6;
			return SchedulingTemplates.StandardKnockoutStage (competitionInstance, data, inputPhaseNumber);
		}
		
		public bool AFCChampionsLeagueFinal (SchedulingData data)
		{
			int inputPhaseNumber = 7;
			return SchedulingTemplates.StandardKnockoutStage (competitionInstance, data, inputPhaseNumber);
		}

		/// <summary>
		/// Each instance gets its own object, so the cached entry lists belong to a single season's
		/// Year.
		/// </summary>
		public override Competition GenerateInstance (CompetitionInstanceData instanceData)
		{
			return new AFCChampionsLeague (instanceData);
		}



		/// <summary>
		/// Returns the round a club enters in: 1 for R1, 2 for R2, 3 for R3, 4 for the group stage.
		/// It returns 0 when all four lists are known and the club is in none, and -1 when the club
		/// was not found and at least one list could not be built. Lists are checked in round
		/// order, and a match returns at once even if a later list is null.
		/// </summary>
		public override int TeamQualifies (Team team)
		{
			bool canNotKnow = false;

			List<TeamId> qualifiedTeamsId = QualifiedTeamsR1;
			
			if (qualifiedTeamsId == null)
			{
				canNotKnow = true;
			}
			else
			{
				if (qualifiedTeamsId.Contains (team.Data.CompleteId))
				{
					return 1;
				}
			}

			qualifiedTeamsId = QualifiedTeamsR2;
			
			if (qualifiedTeamsId == null)
			{
				canNotKnow = true;
			}
			else
			{
				if (qualifiedTeamsId.Contains (team.Data.CompleteId))
				{
					return 2;
				}
			}
			
			qualifiedTeamsId = QualifiedTeamsR3;
			
			if (qualifiedTeamsId == null)
			{
				canNotKnow = true;
			}
			else
			{
				if (qualifiedTeamsId.Contains (team.Data.CompleteId))
				{
					return 3;
				}
			}

			qualifiedTeamsId = QualifiedTeamsRoundRobin;
			
			if (qualifiedTeamsId == null)
			{
				canNotKnow = true;
			}
			else
			{
				if (qualifiedTeamsId.Contains (team.Data.CompleteId))
				{
					return 4;
				}
			}

			if (canNotKnow)			
			{
				return -1;
			}

			return 0;
		}
	}
}
