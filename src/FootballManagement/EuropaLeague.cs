/*
 * Schedules a UEFA club competition in ten phases: three qualifying rounds, a playoff, a group
 * stage and five knockout rounds, each handled by a scheduler method that Init registers in order.
 * Entrants come from the previous season's national cups and top leagues: countries are ranked
 * best to worst, Init gives each rank a club quota, and TeamsIdsByCountryRank picks that many
 * clubs per country while skipping teams already in the same year's Champions League. Lazy getters
 * build each phase's entry list from that table, from winners of this competition's earlier
 * phases, and from losers or group results of Champions League phases. The first six scheduler
 * methods return false while a phase they depend on is not completed or a list cannot be built
 * yet, and otherwise fill the pairing lists or groups in the SchedulingData; the last four pass
 * their phase to SchedulingTemplates.StandardKnockoutStage. TeamQualifies reads the same lists to
 * report the phase in which a team enters.
 */
using System;
using System.Collections.Generic;

namespace FootballManagement {
	public class EuropaLeague : Competition {
		/// <summary>
		/// Countries of the confederation sorted best to worst, so rank r sits at index r - 1;
		/// every rank-based loop below relies on this.
		/// </summary>
		private List<Country> countries;
		/// <summary>
		/// Club quota per country, parallel to countries; Init fills indexes 0 to 52 and leaves any
		/// further entries at zero.
		/// </summary>
		private int[] numClubsPerCountry;
		/// <summary>
		/// Per country, the previous-season picks: index 0 is the national-cup based pick, the
		/// following indexes are league clubs in the order the league lookup returns them. Null
		/// until the whole table can be built.
		/// </summary>
		private List<List<TeamId>> teamsIdsByCountryRank;
		private List<TeamId> allNationalCupsWinnersClubsIds;
		/// <summary>
		/// Copy of the same-year Champions League entrant list; stays null, and is asked for again,
		/// while that list is unavailable.
		/// </summary>
		private List<TeamId> championsCupQualifiedTeams;
		
		/// <summary>
		/// The R1 to R3 lists stay null until their generator gets the country table; once set they
		/// are never rebuilt.
		/// </summary>
		private List<TeamId> qualifiedTeamsR1;
		private List<TeamId> qualifiedTeamsR2;
		private List<TeamId> qualifiedTeamsR3;
		/// <summary>
		/// These three lists are reassigned on every generation attempt and may be partial, so they
		/// are only trusted when the matching flag below is true.
		/// </summary>
		private List<TeamId> qualifiedTeamsPlayoff;
		private List<TeamId> qualifiedTeamsGroupStage;
		private List<TeamId> qualifiedTeams16;
		
		/// <summary>
		/// Set true at the start of each generation and cleared when any source phase or instance
		/// is not ready; the getters regenerate while the flag is false.
		/// </summary>
		private bool qualifiedTeamsPlayoffComplete;
		private bool qualifiedTeamsGroupStageComplete;
		private bool qualifiedTeams16Complete;
		
		private FootballConfederation confederation = FootballConfederation.UEFA;
		
		/// <summary>
		/// This constructor does not set competitionInstance, which the phase methods and
		/// generators read.
		/// </summary>
		public EuropaLeague() {
			Init();
		}
		
		public EuropaLeague(CompetitionInstanceData instanceData) {
			this.competitionInstance = instanceData;
			Init();
		}
		
		private List<TeamId> QualifiedTeamsR1 {
			// obtains teams when all national championships previous season are completed
			get {
				// A failed generation leaves the field null, so the next read tries again.
				if (this.qualifiedTeamsR1 == null) {
					this.GenerateQualifiedTeamsR1();
				}
				return this.qualifiedTeamsR1;
			}
		}
		
		private List<TeamId> QualifiedTeamsR2 {
			// obtains teams when all national championships previous season are completed
			get {
				if (this.qualifiedTeamsR2 == null) {
					this.GenerateQualifiedTeamsR2();
				}
				return this.qualifiedTeamsR2;
			}
		}
		
		private List<TeamId> QualifiedTeamsR3 {
			// obtains teams when all national championships previous season are completed
			get {
				if (this.qualifiedTeamsR3 == null) {
					this.GenerateQualifiedTeamsR3();
				}
				return this.qualifiedTeamsR3;
			}
		}
		
		private List<TeamId> QualifiedTeamsPlayoff {
			// obtains teams when all national championships previous season are completed
			get {
				// While incomplete, every read rebuilds the list from scratch, picking up phases
				// finished since the last read.
				if (!qualifiedTeamsPlayoffComplete) {
					this.GenerateQualifiedTeamsPlayoff();
				}
				return this.qualifiedTeamsPlayoff;
			}
		}
		
		private List<TeamId> QualifiedTeamsGroupStage {
			// obtains teams when all national championships previous season are completed
			get {
				if (!qualifiedTeamsGroupStageComplete) {
					this.GenerateQualifiedTeamsGroupStage();
				}
				return this.qualifiedTeamsGroupStage;
			}
		}
		
		private List<TeamId> QualifiedTeams16 {
			// obtains teams when all national championships previous season are completed
			get {
				if (!qualifiedTeams16Complete) {
					this.GenerateQualifiedTeams16();
				}
				return this.qualifiedTeams16;
			}
		}
		
		public List<List<TeamId>> TeamsIdsByCountryRank {
			get {
				if (this.teamsIdsByCountryRank == null) {
					this.GenerateTeamsIdsByCountryRank();
				}
				return this.teamsIdsByCountryRank;
			}
		}
		
		/// <summary>
		/// Builds the per-country table for the previous season in rank order. For each country it
		/// takes one club through the national-cup lookup, then numClubs - 1 league clubs, skipping
		/// every team in the skip list. The skip list starts as the Champions League entrants and
		/// grows by each country's cup pick before that country's league lookup, so the cup pick is
		/// never picked again as a league club. Any failed lookup discards the whole table so a
		/// later read starts over.
		/// </summary>
		private void GenerateTeamsIdsByCountryRank() {
			List<TeamId> championsCupQualifiedTeams = ChampionsCupQualifiedTeams;
			if (championsCupQualifiedTeams != null) { // Champions cards need to be on stack for calculations
				this.teamsIdsByCountryRank = new List<List<TeamId>>();
				List<TeamId> previousCompetitionsQualifiedTeams = new List<TeamId>(championsCupQualifiedTeams);
				
				// Minus one: picks come from the season before competitionInstance.Year.
				int yearOffset = -1;
				for (int i = 0; i < countries.Count; i++) {
					Country country = countries[i];
					List<TeamId> countryTeamIds = new List<TeamId>();
					int numClubs = numClubsPerCountry[i];
					// Example: a rank-7 country with quota 4 gets one cup pick and three league
					// clubs; a rank-45 country with quota 1 gets only the cup pick.
					int numLeagueBestClubs = numClubs - 1;
					
					if (numClubs > 0) { // skipping re-qualfied teams
						Team cupWinnerClub = CompetitionSchedulingUtils.GetWinnerOrLooserClubInNationalCupOrRankedInTopLeague(country, competitionInstance.Year + yearOffset, previousCompetitionsQualifiedTeams, 0);
						if (cupWinnerClub == null) {
							// Reset rather than keep a partial table, since the getter tests only
							// for null.
							this.teamsIdsByCountryRank = null;
							return;
						}
						countryTeamIds.Add(cupWinnerClub.Data.CompleteId);
					}
					previousCompetitionsQualifiedTeams.AddRange(countryTeamIds);
					
					if (numLeagueBestClubs > 0) { // skipping re-qualified teams
						List<TeamId> leagueTeamIds = CompetitionSchedulingUtils.GetTopLeagueBestClubsIdsSkipping(country.Data.HashCode, CompetitionType.League, competitionInstance.Year + yearOffset, 0, numLeagueBestClubs, previousCompetitionsQualifiedTeams);
						if (leagueTeamIds == null) {
							this.teamsIdsByCountryRank = null;
							return;
						}
						countryTeamIds.AddRange(leagueTeamIds);
					}
					
					// One entry per country, empty ones included, so pickedTeams[rank - 1] lines
					// up with countries[rank - 1].
					teamsIdsByCountryRank.Add(countryTeamIds);
				}
			}
		}
		
		#region implemented ICompetitionScheduling methods

		/// <summary>
		/// Registers the ten phase schedulers in phase order, then loads the ranked countries and
		/// expands the quota table into numClubsPerCountry. At least 53 countries are needed, since
		/// the loop writes indexes 0 to 52.
		/// </summary>
		public void Init() {
			this.phasesSchedulers.Add(EuropaLeagueR1);
			this.phasesSchedulers.Add(EuropaLeagueR2);
			this.phasesSchedulers.Add(EuropaLeagueR3);
			this.phasesSchedulers.Add(EuropaLeaguePlayoff);
			this.phasesSchedulers.Add(EuropaLeagueRoundRobin);
			this.phasesSchedulers.Add(EuropaLeague16);
			this.phasesSchedulers.Add(EuropaLeague8);
			this.phasesSchedulers.Add(EuropaLeagueQuarterFinals);
			this.phasesSchedulers.Add(EuropaLeagueSemiFinals);
			this.phasesSchedulers.Add(EuropaLeagueFinal);
			
			this.countries = CompetitionSchedulingUtils.GetCountriesInConfederationSortedByConfederationRankingBestToWorst(confederation);
			
			// Interval j starts at rank rankIntervals[j] and gets quota numClubsPerInterval[j];
			// the last value, 53, also bounds the loop.
			int[] rankIntervals = {1,7,10,45,46,52,53,53};
			int[] numClubsPerInterval = {3,4,3,1,3,3,2};

			numClubsPerCountry = new int[countries.Count];
			int j = 0;
			// Trace: ranks 1-6 get 3, 7-9 get 4, 10-44 get 3, 45 gets 1, 46-52 get 3 and 53 gets
			// 2. At i = 6, i + 1 equals 7, so j moves to 1 before the rank-7 value is written; the
			// j < 6 test holds j at the last quota.
			for (int i = 0; i < rankIntervals[rankIntervals.Length-1]; i++) {
				if (i+1 == rankIntervals[j+1] && (j < rankIntervals.Length-2)) {
					j++;
				}
				numClubsPerCountry[i] = numClubsPerInterval[j];
			}
		}
		
		
		public bool EuropaLeagueQuickScheduling() {
			return false;
		}
		
		#region individual phases scheduling
		
		private List<TeamId> ChampionsCupQualifiedTeams {
			get {
				// If the Champions League instance or its entrant list is missing, nothing is
				// cached and null is returned, so the next read asks again.
				if (championsCupQualifiedTeams == null) {
					CompetitionInstanceData championsCupCompetitionInstance = CompetitionSchedulingUtils.GetContinentalClubsCupInstance(confederation, competitionInstance.Year, 1);
					if (championsCupCompetitionInstance != null) {
						ChampionsLeague championsLeague = (ChampionsLeague)championsCupCompetitionInstance.CompetitionScheduler;
						List<TeamId> qualifiedTeams = championsLeague.QualifiedTeams;
						if (qualifiedTeams != null) {
							championsCupQualifiedTeams = new List<TeamId>(qualifiedTeams);
						}
					}
				}
				return championsCupQualifiedTeams;
			}
		}
		
		private List<TeamId> AllNationalCupsWinnersClubsIds {
			get {
				if (allNationalCupsWinnersClubsIds == null) {  // Champions cards need to be on stack for calculations
					int currentSeasonOffset = -1;
					CompetitionInstanceData championsCupCompetitionInstance = CompetitionSchedulingUtils.GetContinentalClubsCupInstance(confederation, competitionInstance.Year, 1);
					if (championsCupCompetitionInstance != null) {
						ChampionsLeague championsLeague = (ChampionsLeague)championsCupCompetitionInstance.CompetitionScheduler;
						List<TeamId> qualifiedTeams = championsLeague.QualifiedTeams;
						// Caches clubs picked for ranks 1 to 53 of the previous season, passing
						// the Champions League entrants for exclusion; stays null while that
						// instance is missing.
						allNationalCupsWinnersClubsIds = CompetitionSchedulingUtils.GetWinnerOrLooserClubIdsInNationalCupsOrRankedInTopLeague(countries, competitionInstance.Year + currentSeasonOffset, 1, 53, qualifiedTeams, 0);
					}
				}
				return allNationalCupsWinnersClubsIds;
			}
		}
		
		/// <summary>
		/// First-round entrants taken from the country table: index 0 for ranks 35-53, index 1 for
		/// ranks 30-53, index 2 for ranks 22-52, with indexes 1 and 2 not taken for Liechtenstein.
		/// Each index read must exist under the quotas Init sets for that rank. Returns with the
		/// list still null while the table is missing.
		/// </summary>
		public void GenerateQualifiedTeamsR1() {

			int rank1 = 35;
			int rank2 = 53;
			int liechtensteinId = StaticConf.Management.CountryId.Liechtenstein;
			List<List<TeamId>> pickedTeams = TeamsIdsByCountryRank;
			if (pickedTeams == null) {
				return;
			}
			List<TeamId> qualifiedTeamsR1 = new List<TeamId>();
			for (int rank = rank1; rank <= rank2; rank++) { // National Cup winners & 4º Rank
				TeamId teamId = pickedTeams[rank-1][0];
				qualifiedTeamsR1.Add(teamId);
			}
			
			for (int rank = 30; rank <= 53; rank++) { // 3º Rank
				Country country = countries[rank-1];
				if (country.Data.HashCode != liechtensteinId) {
					TeamId teamId = pickedTeams[rank-1][1];
					qualifiedTeamsR1.Add(teamId);
				}
			}
			for (int rank = 22; rank <= 29; rank++) { // 2º Rank
				TeamId teamId = pickedTeams[rank-1][2];
				qualifiedTeamsR1.Add(teamId);
			}
			
			for (int rank = 30; rank <= 52; rank++) { // 2º Rank
				Country country = countries[rank-1];
				if (country.Data.HashCode != liechtensteinId) {
					TeamId teamId = pickedTeams[rank-1][2];
					qualifiedTeamsR1.Add(teamId);
				}
			}
			
			this.qualifiedTeamsR1 = qualifiedTeamsR1;
		}
		
		/// <summary>
		/// Second-round entrants: index 0 for ranks 20-34, index 1 for 16-29, index 2 for 10-21,
		/// index 3 for 7-9, the only ranks with a quota of 4. Returns with the list still null
		/// while the Champions League instance or the table is missing. First-round winners are
		/// added later by EuropaLeagueR2, not cached here.
		/// </summary>
		private void GenerateQualifiedTeamsR2() {
			int rank1 = 20;
			int rank2 = 34;
			CompetitionInstanceData championsCupCompetitionInstance = CompetitionSchedulingUtils.GetContinentalClubsCupInstance(confederation, competitionInstance.Year, 1);
			if (championsCupCompetitionInstance == null) {
				return;
			}
			List<List<TeamId>> pickedTeams = this.TeamsIdsByCountryRank;
			if (pickedTeams == null) {
				return;
			}
			List<TeamId> qualifiedTeamsR2 = new List<TeamId>();
			for (int rank = rank1; rank <= rank2; rank++) { //  winner & 5º Rank
				TeamId teamId = pickedTeams[rank-1][0];
				qualifiedTeamsR2.Add(teamId);
			}
			
			for (int rank = 16; rank <= 29; rank++) { // 4º Rank
				TeamId teamId = pickedTeams[rank-1][1];
				qualifiedTeamsR2.Add(teamId);
			}
			for (int rank = 16; rank <= 21; rank++) { // 3º Rank + t16
				TeamId teamId = pickedTeams[rank-1][2];
				qualifiedTeamsR2.Add(teamId);
			}
			
			for (int rank = 10; rank <= 15; rank++) { // 3º Rank + t16
				TeamId teamId = pickedTeams[rank-1][2];
				qualifiedTeamsR2.Add(teamId);
			}
			
			for (int rank = 7; rank <= 9; rank++) { // 3º Rank + t16
				TeamId teamId = pickedTeams[rank-1][3];
				qualifiedTeamsR2.Add(teamId);
			}
			this.qualifiedTeamsR2 = qualifiedTeamsR2;
		}
		
		/// <summary>
		/// Third-round entrants: index 0 for ranks 17-19, index 1 for ranks 10-15, index 2 for
		/// ranks 1-9. Second-round winners are added by EuropaLeagueR3.
		/// </summary>
		private void GenerateQualifiedTeamsR3() {
			int rank1 = 17;
			int rank2 = 19;
			List<List<TeamId>> pickedTeams = this.TeamsIdsByCountryRank;
			if (pickedTeams == null) {
				return;
			}
			List<TeamId> qualifiedTeamsR3 = new List<TeamId>();
			for (int rank = rank1; rank <= rank2; rank++) { //  winner & 5º Rank
				TeamId teamId = pickedTeams[rank-1][0];
				qualifiedTeamsR3.Add(teamId);
			}
			
			for (int rank = 10; rank <= 15; rank++) { // 4º Rank
				TeamId teamId = pickedTeams[rank-1][1];
				qualifiedTeamsR3.Add(teamId);
			}
			for (int rank = 7; rank <= 9; rank++) { // 3º Rank + t16
				TeamId teamId = pickedTeams[rank-1][2];
				qualifiedTeamsR3.Add(teamId);
			}
			for (int rank = 4; rank <= 6; rank++) { // 3º Rank + t16
				TeamId teamId = pickedTeams[rank-1][2];
				qualifiedTeamsR3.Add(teamId);
			}
			for (int rank = 1; rank <= 3; rank++) { // 3º Rank + t16
				TeamId teamId = pickedTeams[rank-1][2];
				qualifiedTeamsR3.Add(teamId);
			}
			this.qualifiedTeamsR3 = qualifiedTeamsR3;
		}
		
		/// <summary>
		/// Builds the playoff list from ranked clubs (index 0 for ranks 8-16, index 1 for ranks
		/// 1-9), then winners of this competition's phase 3, then losers of Champions League phases
		/// 3 and 4. The list is always assigned, but the flag stays true only when the table, the
		/// Champions League instance and all three phases are ready.
		/// </summary>
		private void GenerateQualifiedTeamsPlayoff() {
			int stagePhasesOffset = 2;
			int rank1 = 8;
			int rank2 = 3;
			int rank3 = 16;
			// Assume complete and clear the flag for each missing source, so any single gap leaves
			// it false while the rest of the list is still gathered.
			this.qualifiedTeamsPlayoffComplete = true;
			
			List<List<TeamId>> pickedTeams = this.TeamsIdsByCountryRank;
			if (pickedTeams == null) {
				qualifiedTeamsPlayoffComplete = false;
			}
			
			CompetitionInstanceData championsCupCompetitionInstance = CompetitionSchedulingUtils.GetContinentalClubsCupInstance(confederation, competitionInstance.Year, 1);

			if (championsCupCompetitionInstance == null) {
				qualifiedTeamsPlayoffComplete = false;
			}
			List<TeamId> qualifiedTeamsPlayoff = new List<TeamId>();
			if (pickedTeams != null) {
				for (int rank = rank1; rank <= rank3; rank++) { // 1º Rank
					TeamId teamId = pickedTeams[rank-1][0];
					qualifiedTeamsPlayoff.Add(teamId);
				}
				for (int rank = 7; rank <= 9; rank++) { // 2º Rank
					TeamId teamId = pickedTeams[rank-1][1];
					qualifiedTeamsPlayoff.Add(teamId);
				}
				for (int rank = 4; rank <= 6; rank++) { // 2º Rank
					TeamId teamId = pickedTeams[rank-1][1];
					qualifiedTeamsPlayoff.Add(teamId);
				}
				for (int rank = 1; rank <= 3; rank++) { // 2º Rank
					TeamId teamId = pickedTeams[rank-1][1];
					qualifiedTeamsPlayoff.Add(teamId);
				}
			}
			// rank2 is used here as a phase number of this competition, not as a country rank.
			CompetitionInstancePhaseData championsEuropaLeagueQualificationRound = competitionInstance.GetPhase(rank2);
			if (championsEuropaLeagueQualificationRound.status == CompetitionStatus.Completed) {
				List<TeamId> winners = championsEuropaLeagueQualificationRound.WinnersIds;
				qualifiedTeamsPlayoff.AddRange(winners);
			} else {
				qualifiedTeamsPlayoffComplete = false;
			}
			
			if (championsCupCompetitionInstance != null) {
				// stagePhasesOffset + 1 and + 2 read Champions League phases 3 and 4.
				CompetitionInstancePhaseData thirdQualifyingRound = championsCupCompetitionInstance.GetPhase(stagePhasesOffset + 1);
				if (thirdQualifyingRound.status == CompetitionStatus.Completed) {
					qualifiedTeamsPlayoff.AddRange(thirdQualifyingRound.LoosersIds);
				} else {
					qualifiedTeamsPlayoffComplete = false;
				}
				
				CompetitionInstancePhaseData playoffRound = championsCupCompetitionInstance.GetPhase(stagePhasesOffset + 2);
				if (playoffRound.status == CompetitionStatus.Completed) {
					qualifiedTeamsPlayoff.AddRange(playoffRound.LoosersIds);
				} else {
					qualifiedTeamsPlayoffComplete = false;
				}
			}
			
			
			this.qualifiedTeamsPlayoff = qualifiedTeamsPlayoff;
		}
		
		/// <summary>
		/// Group-stage direct entrants: losers of Champions League phases 5 and 6, then index 0 of
		/// ranks 1-7. The list is replaced on each call and is never null afterwards, even when
		/// incomplete.
		/// </summary>
		private void GenerateQualifiedTeamsGroupStage() {
			int rank1 = 1;
			int rank2 = 7;
			
			//Get champions cup 3rd qualifying round and playoff loosers
			qualifiedTeamsGroupStageComplete = true;
			this.qualifiedTeamsGroupStage = new List<TeamId>();
			CompetitionInstanceData championsCupCompetitionInstance = CompetitionSchedulingUtils.GetContinentalClubsCupInstance(confederation, competitionInstance.Year, 1);
			if (championsCupCompetitionInstance != null) {
				int stagePhasesOffset = 4;
				// 4 + 1 and 4 + 2 give Champions League phases 5 and 6.
				CompetitionInstancePhaseData thirdQualifyingRound = championsCupCompetitionInstance.GetPhase(stagePhasesOffset + 1);
				if (thirdQualifyingRound.status == CompetitionStatus.Completed) {
					qualifiedTeamsGroupStage.AddRange(thirdQualifyingRound.LoosersIds);
				} else {
					qualifiedTeamsGroupStageComplete = false;
				}
				CompetitionInstancePhaseData playoffRound = championsCupCompetitionInstance.GetPhase(stagePhasesOffset + 2);
				if (playoffRound.status == CompetitionStatus.Completed) {
					qualifiedTeamsGroupStage.AddRange(playoffRound.LoosersIds);
				} else {
					qualifiedTeamsGroupStageComplete = false;
				}
			} else {
				qualifiedTeamsGroupStageComplete = false;
			}
			List<List<TeamId>> pickedTeams = this.TeamsIdsByCountryRank;
			if (pickedTeams != null) {
				for (int rank = rank1; rank <= rank2; rank++) { // National Cup winners & 4º Rank
					TeamId teamId = pickedTeams[rank-1][0];
					qualifiedTeamsGroupStage.Add(teamId);
				}
			} else {
				qualifiedTeamsGroupStageComplete = false;
			}
		}
		
		/// <summary>
		/// Collects teams from this competition's phase 5 groups and from Champions League phase 7,
		/// using the same two selections EuropaLeague16 makes when it schedules; changing one
		/// without the other makes TeamQualifies disagree with the draw.
		/// </summary>
		private void GenerateQualifiedTeams16() {
			int phaseOffset = 5;
			qualifiedTeams16Complete = true;
			this.qualifiedTeams16 = new List<TeamId>();
			CompetitionInstancePhaseData freeCardAndPlayOffWinners = competitionInstance.GetPhase(phaseOffset);
			if (freeCardAndPlayOffWinners.status == CompetitionStatus.Completed) {
				// Competition.Phases is indexed with phaseOffset - 1 while GetPhase takes
				// phaseOffset itself; EuropaLeague16 uses the same pairing.
				CompetitionPhaseData phaseData = competitionInstance.Competition.Phases[(phaseOffset) - 1];
				List<TeamId> winnerIds = freeCardAndPlayOffWinners.GetTeamsByRankInAllGroups(0, phaseData.numWinnersPerGroup);
				qualifiedTeams16.AddRange(winnerIds);
			} else {
				qualifiedTeams16Complete = false;
			}
			
			CompetitionInstanceData championsCupCompetitionInstance = CompetitionSchedulingUtils.GetContinentalClubsCupInstance(confederation, competitionInstance.Year, 1);
			if (championsCupCompetitionInstance == null) {
				qualifiedTeams16Complete = false;
			} else {
				CompetitionInstancePhaseData groupStage = championsCupCompetitionInstance.GetPhase(1 + 6); // 1 + 6 = 7
				if (groupStage.status == CompetitionStatus.Completed) {
					List<TeamId> winnerIds = groupStage.GetAllTeamsByRankInAllGroupsLeaving(2, 1);
					qualifiedTeams16.AddRange(winnerIds);
				} else {
					qualifiedTeams16Complete = false;
				}
			}
		}
		
		/// <summary>
		/// Needs a previous season, so Year must be at least 2, and a built R1 list. Teams are
		/// sorted best to worst, the stronger half goes to List1Group1 and the weaker half to
		/// List2Group1, and each list is shuffled.
		/// </summary>
		public bool EuropaLeagueR1(SchedulingData data) {
			int seasonOffset = -1;
			if (competitionInstance.Year + seasonOffset < 1) {
				return false;
			}
			
			List<TeamId> qualifiedteamsR1 = this.QualifiedTeamsR1;
			if (qualifiedteamsR1 == null) {
				return false;
			}
			
			ManagementDataManager dataManager = ManagementDataManager.GetInstance();
			
			List<Team> europaLeagueR1Teams = dataManager.GetTeamsByIds(qualifiedteamsR1, TeamNotFoundReaction.LoadTeamsAsset);
			CompetitionSchedulingUtils.SortTeamsByConfederationRankingBestToWorst(europaLeagueR1Teams);
			
			List<Team> team1List = data.GetList(ListIdentifier.List1Group1);
			List<Team> team2List = data.GetList(ListIdentifier.List2Group1);
			
			// Count / 2 is used for both halves, so the lists are equal in size; with 7 teams
			// indexes 0-2 and 3-5 are taken.
			team1List.AddRange(europaLeagueR1Teams.GetRange(0, europaLeagueR1Teams.Count/2));
			team2List.AddRange(europaLeagueR1Teams.GetRange(europaLeagueR1Teams.Count/2, europaLeagueR1Teams.Count/2));
			
			team1List.Shuffle();
			team2List.Shuffle();
			return true;
		}
		
		/// <summary>
		/// Runs once phase 1 is completed; its winners join the cached second-round entrants before
		/// the same sort and split as EuropaLeagueR1.
		/// </summary>
		public bool EuropaLeagueR2(SchedulingData data) {
			int qualificationRoundPhaseOffset = 1;
			
			CompetitionInstancePhaseData qualificationRound = competitionInstance.GetPhase(qualificationRoundPhaseOffset);
			if (qualificationRound.status != CompetitionStatus.Completed) {
				return false;
			}
			
			List<TeamId> qualifiedteamsR2 = this.QualifiedTeamsR2;
			if (qualifiedteamsR2 == null) {
				return false;
			}
			// Copy so adding the winners does not grow the cached list, which is never rebuilt and
			// is also read by TeamQualifies.
			qualifiedteamsR2 = new List<TeamId>(qualifiedteamsR2);
			
			List<TeamId> winners = qualificationRound.WinnersIds;
			qualifiedteamsR2.AddRange(winners);
			
			ManagementDataManager dataManager = ManagementDataManager.GetInstance();
			
			List<Team> europaLeagueR2Teams = dataManager.GetTeamsByIds(qualifiedteamsR2, TeamNotFoundReaction.LoadTeamsAsset);
			CompetitionSchedulingUtils.SortTeamsByConfederationRankingBestToWorst(europaLeagueR2Teams);
			
			List<Team> team1List = data.GetList(ListIdentifier.List1Group1);
			List<Team> team2List = data.GetList(ListIdentifier.List2Group1);
			
			team1List.AddRange(europaLeagueR2Teams.GetRange(0, europaLeagueR2Teams.Count/2));
			team2List.AddRange(europaLeagueR2Teams.GetRange(europaLeagueR2Teams.Count/2, europaLeagueR2Teams.Count/2));
			
			team1List.Shuffle();
			team2List.Shuffle();
			return true;
		}
		
		/// <summary>
		/// Same pattern one round later: phase 2 must be completed and its winners join the cached
		/// third-round list.
		/// </summary>
		public bool EuropaLeagueR3(SchedulingData data) {
			int qualificationRoundPhaseOffset = 2;
			
			CompetitionInstancePhaseData qualificationRound = competitionInstance.GetPhase(qualificationRoundPhaseOffset);
			if (qualificationRound.status != CompetitionStatus.Completed) {
				return false;
			}
			
			List<TeamId> qualifiedteamsR3 = this.QualifiedTeamsR3;
			if (qualifiedteamsR3 == null) {
				return false;
			}
			// Copy for the same reason as in EuropaLeagueR2.
			qualifiedteamsR3 = new List<TeamId>(qualifiedteamsR3);
			
			ManagementDataManager dataManager = ManagementDataManager.GetInstance();
			
			List<TeamId> winners = qualificationRound.WinnersIds;
			qualifiedteamsR3.AddRange(winners);
			List<Team> europaLeagueR3Teams = dataManager.GetTeamsByIds(qualifiedteamsR3, TeamNotFoundReaction.LoadTeamsAsset);
			CompetitionSchedulingUtils.SortTeamsByConfederationRankingBestToWorst(europaLeagueR3Teams);
			
			List<Team> team1List = data.GetList(ListIdentifier.List1Group1);
			List<Team> team2List = data.GetList(ListIdentifier.List2Group1);
			
			team1List.AddRange(europaLeagueR3Teams.GetRange(0, europaLeagueR3Teams.Count/2));
			team2List.AddRange(europaLeagueR3Teams.GetRange(europaLeagueR3Teams.Count/2, europaLeagueR3Teams.Count/2));
			
			team1List.Shuffle();
			team2List.Shuffle();
			return true;
		}
		
		/// <summary>
		/// Needs phase 3 completed and a complete playoff list, which already holds the phase 3
		/// winners and Champions League losers. The teams are not sorted, so the halves follow
		/// build order: ranked clubs first, then phase 3 winners, then Champions League losers.
		/// </summary>
		public bool EuropaLeaguePlayoff(SchedulingData data) {
			int phasesOffset = 3;
			CompetitionInstancePhaseData playoff = competitionInstance.GetPhase(phasesOffset);
			if (playoff.status != CompetitionStatus.Completed) {
				return false;
			}
			List<TeamId> qualifiedTeams = this.QualifiedTeamsPlayoff;
			// The flag is read after the getter runs, since the getter is what updates it.
			if (!qualifiedTeamsPlayoffComplete) {
				return false;
			}
			if (qualifiedTeams == null) {
				return false;
			}
			qualifiedTeams = new List<TeamId>(qualifiedTeams);
			
			ManagementDataManager dataManager = ManagementDataManager.GetInstance();
			
			List<Team> europaLeaguePlayoffTeams = dataManager.GetTeamsByIds(qualifiedTeams, TeamNotFoundReaction.LoadTeamsAsset);
			
			List<Team> team1List = data.GetList(ListIdentifier.List1Group1);
			List<Team> team2List = data.GetList(ListIdentifier.List2Group1);
			
			team1List.AddRange(europaLeaguePlayoffTeams.GetRange(0, europaLeaguePlayoffTeams.Count/2));
			team2List.AddRange(europaLeaguePlayoffTeams.GetRange(europaLeaguePlayoffTeams.Count/2, europaLeaguePlayoffTeams.Count/2));
			
			team1List.Shuffle();
			team2List.Shuffle();
			
			return true;
		}
		
		/// <summary>
		/// Needs phase 4 completed and a complete group-stage list. Phase 4 winners are added, all
		/// teams are sorted best to worst and split into 4 shuffled pots, and groups are composed
		/// from the pots while keeping clubs of one country apart.
		/// </summary>
		public bool EuropaLeagueRoundRobin(SchedulingData data) {
			int phasesOffset = 4;
			int numberTeams = 12;
			int numberPots = 4;
			int hostGroupsOffset = 1;
			CompetitionInstancePhaseData groupStage = competitionInstance.GetPhase(phasesOffset);
			if (groupStage.status != CompetitionStatus.Completed) {
				return false;
			}
			
			List<TeamId> qualifiedTeams = this.QualifiedTeamsGroupStage;
			if (!qualifiedTeamsGroupStageComplete) {
				return false;
			}
			
			ManagementDataManager dataManager = ManagementDataManager.GetInstance();
			
			List<TeamId> winners = groupStage.WinnersIds;
			qualifiedTeams.AddRange(winners);
			List<Team> qualifiedTeamsTeams = dataManager.GetTeamsByIds(qualifiedTeams, TeamNotFoundReaction.LoadTeamsAsset);
			CompetitionSchedulingUtils.SortTeamsByConfederationRankingBestToWorst(qualifiedTeamsTeams);
			List<List<Team>> pots = CompetitionSchedulingUtils.SplitTeamsInPotsAndShufflePots(qualifiedTeamsTeams, numberPots);
			
			CompetitionSchedulingUtils.ComposeGroupsFromPotsAvoidingSameCountryClubsInAGroup(data, pots, numberTeams, hostGroupsOffset, 1);
			
			return true;
		}
		
		/// <summary>
		/// Pairs this competition's phase 5 picks with the Champions League phase 7 picks. The
		/// first half of each goes to List1Group1 and the second half to List2Group1, so each list
		/// mixes both sources; with 16 picks here and 8 there, each list gets 8 + 4 = 12 teams
		/// before shuffling.
		/// </summary>
		public bool EuropaLeague16(SchedulingData data) {
			int phasesOffset = 5;
			CompetitionInstancePhaseData freeCardAndPlayOffWinners = competitionInstance.GetPhase(phasesOffset);
			if (freeCardAndPlayOffWinners.status != CompetitionStatus.Completed) {
				return false;
			}
			CompetitionInstanceData championsCupCompetitionInstance = CompetitionSchedulingUtils.GetContinentalClubsCupInstance(confederation, competitionInstance.Year, 1);
			if (championsCupCompetitionInstance == null) {
				return false;
			}
			ChampionsLeague championsLeague = (ChampionsLeague)championsCupCompetitionInstance.CompetitionScheduler;
			// Only tested for null, as a sign that the Champions League can report its entrants.
			List<TeamId> qualifiedTeamsChampionsCup = championsLeague.QualifiedTeams;
			if (qualifiedTeamsChampionsCup == null) {
				return false;
			}
			
			CompetitionInstancePhaseData groupStage = championsCupCompetitionInstance.GetPhase(1 + 6); // 1 + 6 = 7
			if (groupStage.status != CompetitionStatus.Completed) {
				return false;
			}
			List<TeamId> winnerIdsChampionsCup = groupStage.GetAllTeamsByRankInAllGroupsLeaving(2, 1);
			
			ManagementDataManager dataManager = ManagementDataManager.GetInstance();
			
			List<Team> team1List = data.GetList(ListIdentifier.List1Group1);
			List<Team> team2List = data.GetList(ListIdentifier.List2Group1);
			
			CompetitionPhaseData freeCardAndPlayOffWinnersPhaseData = competitionInstance.Competition.Phases[(phasesOffset) - 1];
			List<TeamId> freeCardAndPlayOffWinnersIds = freeCardAndPlayOffWinners.GetTeamsByRankInAllGroups(0, freeCardAndPlayOffWinnersPhaseData.numWinnersPerGroup);
			
			List<TeamId> sortedQualifiedTeamsIds = freeCardAndPlayOffWinnersIds.GetRange(0, freeCardAndPlayOffWinnersIds.Count/2);
			sortedQualifiedTeamsIds.AddRange(winnerIdsChampionsCup.GetRange(0, winnerIdsChampionsCup.Count/2));
			List<TeamId> sortedQualifiedTeamsIds2 = freeCardAndPlayOffWinnersIds.GetRange(freeCardAndPlayOffWinnersIds.Count/2, freeCardAndPlayOffWinnersIds.Count/2);
			sortedQualifiedTeamsIds2.AddRange(winnerIdsChampionsCup.GetRange(winnerIdsChampionsCup.Count/2, winnerIdsChampionsCup.Count/2));
			
			team1List.AddRange(dataManager.GetTeamsByIds(sortedQualifiedTeamsIds, TeamNotFoundReaction.LoadTeamsAsset));
			team2List.AddRange(dataManager.GetTeamsByIds(sortedQualifiedTeamsIds2, TeamNotFoundReaction.LoadTeamsAsset));
			
			team1List.Shuffle();
			team2List.Shuffle();
			
			return true;
		}
		
		/// <summary>
		/// Phases 6 to 9 share the standard knockout template and differ only in the phase offset
		/// passed.
		/// </summary>
		public bool EuropaLeague8(SchedulingData data) {
			int phasesOffset = 6;
			
			return SchedulingTemplates.StandardKnockoutStage(competitionInstance, data, phasesOffset);
		}
		
		public bool EuropaLeagueQuarterFinals(SchedulingData data) {
			int phasesOffset = 7;
			
			return SchedulingTemplates.StandardKnockoutStage(competitionInstance, data, phasesOffset);
		}
		
		public bool EuropaLeagueSemiFinals(SchedulingData data) {
			int phasesOffset = 8;
			
			return SchedulingTemplates.StandardKnockoutStage(competitionInstance, data, phasesOffset);
		}
		
		public bool EuropaLeagueFinal(SchedulingData data) {
			int phasesOffset = 9;
			
			return SchedulingTemplates.StandardKnockoutStage(competitionInstance, data, phasesOffset);
		}
		
		/// <summary>
		/// Each call builds a new EuropaLeague bound to instanceData, so the cached lists belong to
		/// one season's instance.
		/// </summary>
		public override Competition GenerateInstance(CompetitionInstanceData instanceData) {
			return new EuropaLeague(instanceData);
		}

		/// <summary>
		/// Returns the phase number, 1 to 6, of the first entry list holding the team, checking R1
		/// first. A list that is not built or not complete is not searched but marks the answer
		/// unknown; if no searched list holds the team, the result is -1 when any list was unknown
		/// and 0 when all were complete. Example: with the playoff incomplete, a team in R3 gets 3,
		/// and a team in none of R1 to R3 gets -1 unless a later complete list holds it.
		/// </summary>
		public override int TeamQualifies(Team team) {
			bool isUnknown = false;
			List<TeamId> teamsR1 = this.QualifiedTeamsR1;
			if (teamsR1 == null) {
				isUnknown = true;
			} else if (teamsR1.Contains(team.Data.CompleteId)) {
				return 1;
			}
			
			List<TeamId> teamsR2 = this.QualifiedTeamsR2;
			if (teamsR2 == null) {
				isUnknown = true;
			} else if (teamsR2.Contains(team.Data.CompleteId)) {
				return 2;
			}
			
			List<TeamId> teamsR2_8 = this.QualifiedTeamsR3;
			if (teamsR2_8 == null) {
				isUnknown = true;
			} else if (teamsR2_8.Contains(team.Data.CompleteId)) {
				return 3;
			}
			
			List<TeamId> teamsByTeams = this.QualifiedTeamsPlayoff;
			// The playoff list may be partial while the flag is false, so it is not searched then.
			if (!qualifiedTeamsPlayoffComplete ) {
				isUnknown = true;
			} else if (teamsByTeams.Contains(team.Data.CompleteId)) {
				return 4;
			}
			
			List<TeamId> teamsByLeagueCountries = this.QualifiedTeamsGroupStage;
			// This list is never null once its getter has run, so the complete flag tells whether
			// it is whole.
			if (!qualifiedTeamsGroupStageComplete) {
				isUnknown = true;
			} else if (teamsByLeagueCountries.Contains(team.Data.CompleteId)) {
				return 5;
			}
			
			
			List<TeamId> teamsByLeagueCountries32 = this.QualifiedTeams16;
			if (!qualifiedTeams16Complete) {
				isUnknown = true;
			} else if (teamsByLeagueCountries32.Contains(team.Data.CompleteId)) {
				return 6;
			}
			
			if (isUnknown) {
				return -1;				
			}
			
			return 0;
		} 
		
		#endregion
		
		#endregion
	}
}
