/*
 * Builds the AFC Cup schedule: six phase schedulers run in order, each reading the finished
 * earlier phase and filling the slot lists in SchedulingData. Entrants come from the AFC Champions
 * League of the same year, which supplies excluded clubs and the losers of its third phase, and
 * from previous-season national cups and top leagues of two fixed country lists, west and east.
 * The R1 list is cached once it is built, while the group-stage list is rebuilt on each read until
 * every source is ready. TeamQualifies reads both lists to report the round a club enters at, or
 * -1 when the data is not yet available.
 */
#region USINGS
using System;
using System.Collections.Generic;
using System.Linq;
#endregion

namespace FootballManagement
{
	/// <summary>
	/// Asian Football Cup implementation.
	/// 
	/// Clubs are taken from the AFC Champions League of the same year, together with
	/// national cups and top league rankings of the previous season.
	/// 
	/// The tournament is set to generate phases as follows:
	/// - R1
	/// - R2 (round robin)
	/// - R3 (round of 16)
	/// - R4 (quarter finals)
	/// - R5 (semi-finals)
	/// - R6 (final)
	/// </summary>
    public class AFCCup : Competition
    {
        private FootballConfederation confederation = FootballConfederation.AFC;

        /// <summary>
        /// Source pool for R1, for the west group-stage pool, and for sorting Champions League
        /// losers; only its first seven entries are used in the group-stage league loops.
        /// </summary>
        private List<Country> westAsiaCountries;
        private List<Country> eastAsiaCountries;
        private int[] numClubsPerCountry;
        /// <summary>
        /// Set true at the start of each rebuild and cleared by any missing or unfinished source,
        /// so ClubsQualifiedGroupStage keeps rebuilding until one full pass succeeds.
        /// </summary>
        private bool qualifiedTeamsGroupStageComplete = false;
        /// <summary>
        /// Stays null while the reference season or Champions League data is unavailable, which
        /// makes the lazy getter try again on every read.
        /// </summary>
        private List<TeamId> clubsQualifiedR1 = null;
        private List<TeamId> qualifiedTeamsGroupStage = null;


        /// <summary>
        /// Leaves competitionInstance unset, so the schedulers and qualification lists need an
        /// instance built through GenerateInstance.
        /// </summary>
        public AFCCup ()
        {
            Init ();
        }

        public AFCCup (CompetitionInstanceData instanceData)
        {
            this.competitionInstance = instanceData;
            Init ();
        }

		/// <summary>
		/// The order of Add calls fixes the phase order: the scheduler at position k fills phase k,
		/// and each one (except R1) checks that phase k-1 is Completed.
		/// </summary>
		public void Init() {

			// Set phase schedulers {R1, R2, ..., Rk} -> {R1, R2, ... , Rk}
			phasesSchedulers.Add(AFCCupR1);
            phasesSchedulers.Add(AFCCupRoundRobin);
            phasesSchedulers.Add(AFCCup16);
            phasesSchedulers.Add(AFCCupQuarterFinals);
            phasesSchedulers.Add(AFCCupSemiFinals);
            phasesSchedulers.Add(AFCCupFinal);

            ManagementDataManager mdm = ManagementDataManager.GetInstance ();

            // Countries are resolved through ManagementDataManager, so Contains checks later
            // compare against these Country objects.
            westAsiaCountries = new List<Country>();
            westAsiaCountries.Add(mdm.GetCountryById(StaticConf.Management.CountryId.Jordan));      // JOR
            westAsiaCountries.Add(mdm.GetCountryById(StaticConf.Management.CountryId.Kuwait));      // KUW
            westAsiaCountries.Add(mdm.GetCountryById(StaticConf.Management.CountryId.Iraq));        // IRQ
            westAsiaCountries.Add(mdm.GetCountryById(StaticConf.Management.CountryId.Syria));       // SYR
            westAsiaCountries.Add(mdm.GetCountryById(StaticConf.Management.CountryId.Oman));        // OMA
            westAsiaCountries.Add(mdm.GetCountryById(StaticConf.Management.CountryId.Bahrain));     // BRN
            westAsiaCountries.Add(mdm.GetCountryById(StaticConf.Management.CountryId.Lebanon));     // LBN 
            westAsiaCountries.Add(mdm.GetCountryById(StaticConf.Management.CountryId.Tajikistan));  // TJK
            westAsiaCountries.Add(mdm.GetCountryById(StaticConf.Management.CountryId.Palestine));   // PSE
            westAsiaCountries.Add(mdm.GetCountryById(StaticConf.Management.CountryId.Kyrgyzstan));  // KGZ
            westAsiaCountries.Add(mdm.GetCountryById(StaticConf.Management.CountryId.Yemen));       // YEM

            eastAsiaCountries = new List<Country>();
            eastAsiaCountries.Add(mdm.GetCountryById(StaticConf.Management.CountryId.Vietnam));      // VIE
            eastAsiaCountries.Add(mdm.GetCountryById(StaticConf.Management.CountryId.HongKong));     // HKG
            eastAsiaCountries.Add(mdm.GetCountryById(StaticConf.Management.CountryId.Indonesia));    // IDN
            eastAsiaCountries.Add(mdm.GetCountryById(StaticConf.Management.CountryId.Singapore));    // SGP
            eastAsiaCountries.Add(mdm.GetCountryById(StaticConf.Management.CountryId.Malaysia));     // MAS
            eastAsiaCountries.Add(mdm.GetCountryById(StaticConf.Management.CountryId.India));        // IND
            eastAsiaCountries.Add(mdm.GetCountryById(StaticConf.Management.CountryId.Maldives));     // MDV
            eastAsiaCountries.Add(mdm.GetCountryById(StaticConf.Management.CountryId.Myanmar));      // MYA
        }
      
        /// <summary>
        /// Always false; nothing in this class reads it.
        /// </summary>
        public bool AFCCupQuickScheduling ()
        {
            return false;
        }

        #region qualified teams

        /// <summary>
        /// Lazy view of the R1 entrants; it can still return null when the generator finds no
        /// usable data.
        /// </summary>
        private List<TeamId> ClubsQualifiedR1 {
            get {
                if(clubsQualifiedR1 == null) {
                    GenerateClubsQualifiedR1();
                }
                return clubsQualifiedR1;
            }
        }

        /// <summary>
        /// Rebuilds on every read while the last build was incomplete, so callers must check
        /// qualifiedTeamsGroupStageComplete before trusting the list.
        /// </summary>
        private List<TeamId> ClubsQualifiedGroupStage {
            get {
                if(qualifiedTeamsGroupStageComplete == false) {
                    GenerateClubsGroupStage();
                }
                return qualifiedTeamsGroupStage;
            }
        }

        /// <summary>
        /// Fills clubsQualifiedR1 from west-Asian national cups or top leagues of the previous
        /// season, passing the Champions League entrants so those clubs are handled separately; on
        /// any missing input it returns early and leaves the field null.
        /// </summary>
        private void GenerateClubsQualifiedR1()
        {
            int leaguePosition1Lvl = 11;

            // Check reference competition
            if (competitionInstance.Year - 1 < 1) {
                // With Year 1 there is no previous season (1 - 1 = 0 < 1), so no R1 list can be
                // derived.
                return;
            }

            // Get reference competition
            CompetitionInstanceData instanceData = CompetitionSchedulingUtils.GetContinentalClubsCupInstance (confederation, competitionInstance.Year, 1);
            if (instanceData == null) {
                return;
            }

            // The cast assumes the same-year continental cup instance is scheduled by
            // AFCChampionsLeague; any other scheduler type throws here.
            AFCChampionsLeague AFCCL = (AFCChampionsLeague)(instanceData.CompetitionScheduler);
            List<TeamId> AFCCLQualifiedClubs = AFCCL.QualifiedTeams;
            if (AFCCLQualifiedClubs == null) {
                return;
            }

            // Only west-Asian countries feed R1; east-Asian clubs enter at the group stage.
            clubsQualifiedR1 = CompetitionSchedulingUtils.GetWinnerOrLooserClubIdsInNationalCupsOrRankedInTopLeague(westAsiaCountries
                ,competitionInstance.Year - 1
                ,8, leaguePosition1Lvl
                ,AFCCLQualifiedClubs, 0
            );

            return;
        }

        /// <summary>
        /// Builds the group-stage list from the same sources as AFCCupRoundRobin but never stops
        /// early: each missing source clears the completeness flag and the method keeps collecting
        /// whatever else is available.
        /// </summary>
        public void GenerateClubsGroupStage()
        {
            // Reset first so a rebuild never appends to the entries of an earlier incomplete pass.
            qualifiedTeamsGroupStage = new List<TeamId>();
            // Assumed complete until a check below proves otherwise.
            qualifiedTeamsGroupStageComplete = true; //initially true

            int nationalCup_fromWA = 1;
            int nationalCup_toWA = 7;
            int nationalCup_fromEA = 1;
            int nationalCup_toEA = 8;
            int groupStagePhase = 1;

            // Get reference competitionPhase
            CompetitionInstancePhaseData phaseData = competitionInstance.GetPhase(groupStagePhase);
            // Phase 1 is this cup's R1; its winners are only taken further down when it is
            // Completed.
            if (phaseData.status != CompetitionStatus.Completed) {
                qualifiedTeamsGroupStageComplete = false;
            }

            // Get reference competition
            CompetitionInstanceData championsLeagueInstanceData = CompetitionSchedulingUtils.GetContinentalClubsCupInstance (confederation, competitionInstance.Year, 1);
            // A missing Champions League instance only marks the data incomplete; the else branch
            // below sets AFCCLQualifiedClubs to null.
            if (championsLeagueInstanceData == null) {
                qualifiedTeamsGroupStageComplete = false;
            }

            ManagementDataManager mdm = ManagementDataManager.GetInstance();
            List<TeamId> AFCCLQualifiedClubs;

            // Losers of Champions League phase 3 are split by region; the country-id list keeps at
            // most one loser per country and marks those countries so they get no extra league
            // club below.
            List<TeamId> CL_AC_group3_losers = new List<TeamId>();
            List<TeamId> CL_AC_group4_losers = new List<TeamId>();
            List<int> AC_Group3_Group4_countryIds = new List<int>();

            // Qualified From CL
            List<TeamId> qualifiedFromInitialGroupStageWA = null;   // 7 slots 
            List<TeamId> qualifiedFromInitialGroupStageEA = null;   // 8 slots
            if(championsLeagueInstanceData != null) {

                AFCChampionsLeague AFCCL = (AFCChampionsLeague)(championsLeagueInstanceData.CompetitionScheduler);
                AFCCLQualifiedClubs = AFCCL.QualifiedTeams;
                if(AFCCLQualifiedClubs == null) {
                    qualifiedTeamsGroupStageComplete = false;
                }

                // Phase 3 of the Champions League supplies the losers; until it is Completed
                // neither the losers nor the cup and league picks are gathered.
                CompetitionInstancePhaseData CL_AC_phaseData = championsLeagueInstanceData.GetPhase(3);
                if(CL_AC_phaseData.status != CompetitionStatus.Completed) {
                    qualifiedTeamsGroupStageComplete = false;
                } else {
                    // Get losers in groups
                    List<TeamId> losersIds = CL_AC_phaseData.LoosersIds;
                    for(int i = 0; i < losersIds.Count; i++) {

                        TeamId loser = losersIds[i];
                        // Skips repeat entries and second losers from a country that already has
                        // one, for example two Iraqi losers: only the first one listed is kept.
                        if(!CL_AC_group3_losers.Contains(loser) && !CL_AC_group4_losers.Contains(loser) && !AC_Group3_Group4_countryIds.Contains(loser.countryId)) {

                            Country country = mdm.GetCountryById(loser.countryId);
                            // Losers from countries in neither region list are dropped entirely.
                            if(westAsiaCountries.Contains(country)) {
                                CL_AC_group3_losers.Add(loser);
                                AC_Group3_Group4_countryIds.Add(loser.countryId);
                            } else if(eastAsiaCountries.Contains(country)) {
                                CL_AC_group4_losers.Add(loser);
                                AC_Group3_Group4_countryIds.Add(loser.countryId);
                            }
                        }
                    }

                    if(AFCCLQualifiedClubs != null) {
                        // Get qualified clubs top 1 from 7 countries
                        qualifiedFromInitialGroupStageWA = CompetitionSchedulingUtils.GetWinnerOrLooserClubIdInNationalCupsOrRankedInTopLeague(westAsiaCountries
                            ,competitionInstance.Year - 1
                            ,nationalCup_fromWA, nationalCup_toWA
                            ,AFCCLQualifiedClubs, 0
                        );

                        // Get qualified clubs top 1 from 8 countries
                        qualifiedFromInitialGroupStageEA = CompetitionSchedulingUtils.GetWinnerOrLooserClubIdInNationalCupsOrRankedInTopLeague(eastAsiaCountries
                            ,competitionInstance.Year - 1
                            ,nationalCup_fromEA, nationalCup_toEA
                            ,AFCCLQualifiedClubs, 0
                        );

                        // Exclusion list for the league lookups: Champions League entrants,
                        // national-cup picks and phase-3 losers, so none of them is chosen again
                        // as a league club.
                        List<TeamId> AFCCQclubIds = new List<TeamId>(AFCCLQualifiedClubs);
                        AFCCQclubIds.AddRange(qualifiedFromInitialGroupStageWA);
                        AFCCQclubIds.AddRange(qualifiedFromInitialGroupStageEA);
                        AFCCQclubIds.AddRange(CL_AC_group3_losers);
                        AFCCQclubIds.AddRange(CL_AC_group4_losers);

                        // Get qualified clubs best 2
                        for(int i = 0; i < 7; i++) {

                            // Only indices 0 to 6 are visited, i.e. JOR, KUW, IRQ, SYR, OMA, BRN
                            // and LBN; the remaining west-Asian countries get no league club here.
                            Country country = westAsiaCountries[i];
                            // The country's Data.HashCode is compared with the stored loser
                            // countryId values, so both are treated as the same country
                            // identifier.
                            if(!AC_Group3_Group4_countryIds.Contains(country.Data.HashCode)) {
                                List<TeamId> qualifiedFromInitialGroupStageWAsingle = CompetitionSchedulingUtils.GetTopLeagueBestClubsIdsSkipping(
                                    country.Data.HashCode,
                                    CompetitionType.League,
                                    competitionInstance.Year - 1,
                                    0,
                                    1,
                                    AFCCQclubIds
                                );

                                // A null lookup marks the list incomplete but the loop continues
                                // with the other countries.
                                if(qualifiedFromInitialGroupStageWAsingle == null) {
                                    qualifiedTeamsGroupStageComplete = false;
                                } else {
                                    qualifiedFromInitialGroupStageWA.AddRange(qualifiedFromInitialGroupStageWAsingle);
                                }
                            }
                        }
                        for(int i = 0; i < 8; i++) {

                            Country country = eastAsiaCountries[i];
                            if(!AC_Group3_Group4_countryIds.Contains(country.Data.HashCode)) {
                                List<TeamId> qualifiedFromInitialGroupStageEAsingle = CompetitionSchedulingUtils.GetTopLeagueBestClubsIdsSkipping(
                                    country.Data.HashCode,
                                    CompetitionType.League,
                                    competitionInstance.Year - 1,
                                    0,
                                    1,
                                    AFCCQclubIds
                                );

                                if(qualifiedFromInitialGroupStageEAsingle == null) {
                                    qualifiedTeamsGroupStageComplete = false;
                                } else {
                                    qualifiedFromInitialGroupStageEA.AddRange(qualifiedFromInitialGroupStageEAsingle);
                                }
                            }
                        }
                    }
                }
            } else {
                // Keeps the local assigned on every path although only the branch above reads it.
                AFCCLQualifiedClubs = null;
            }

            // Two pools are built: the west pool takes R1 winners, west cup and league picks and
            // west losers; the east pool takes east picks and east losers.
            List<TeamId> qualifiedFromAOCingle = new List<TeamId>();
            List<TeamId> qualifiedFromAOCdouble = new List<TeamId>();

            // Get qualified clubs from winner of the previous phase competition
            if(phaseData.status == CompetitionStatus.Completed) {

                // 1. Get clubids from winner of the phase
                List<TeamId> phaseWinnerIds = phaseData.WinnersIds;

                // R1 winners join the west pool only once this cup's phase 1 is Completed.
                qualifiedFromAOCingle.AddRange(phaseWinnerIds);
            }

            // Either region list stays null when Champions League data was missing, so they are
            // appended only when present.
            if(qualifiedFromInitialGroupStageWA != null) {
                qualifiedFromAOCingle.AddRange(qualifiedFromInitialGroupStageWA);
            }
            if(qualifiedFromInitialGroupStageEA != null) {
                qualifiedFromAOCdouble.AddRange(qualifiedFromInitialGroupStageEA);
            }

            qualifiedFromAOCingle.AddRange(CL_AC_group3_losers);
            qualifiedFromAOCdouble.AddRange(CL_AC_group4_losers);

            // West pool first, then east pool; TeamQualifies only tests membership, so the order
            // matters only for readers of the raw list.
            qualifiedTeamsGroupStage.AddRange(qualifiedFromAOCingle);
            qualifiedTeamsGroupStage.AddRange(qualifiedFromAOCdouble);
        }

        #endregion

        #region schedulers

        /// <summary>
        /// Fills the two R1 slot lists from the cached R1 entrants and returns false while they
        /// cannot be produced.
        /// </summary>
        public bool AFCCupR1(SchedulingData data)
        {
            // Check reference competition
            if (competitionInstance.Year - 1 < 1) {
                return false;
            }

            List<TeamId> clubIdsR1 = ClubsQualifiedR1;
            if(clubIdsR1 == null) {
                return false;
            }

            ManagementDataManager managementDataManager = ManagementDataManager.GetInstance();
            // Ids are resolved to Team objects, loading team assets for any not yet in memory.
            List<Team> R1Teams = managementDataManager.GetTeamsByIds(clubIdsR1, TeamNotFoundReaction.LoadTeamsAsset);

            List<Team> R1group1 = data.GetList(ListIdentifier.List1Group1);
            List<Team> R1group2 = data.GetList(ListIdentifier.List2Group1);
            // The list is cut at Count / 2: with 16 clubs, indices 0 to 7 go to the first list and
            // 8 to 15 to the second.
            R1group1.AddRange(R1Teams.GetRange(0, R1Teams.Count / 2));
            R1group2.AddRange(R1Teams.GetRange(R1Teams.Count / 2, R1Teams.Count / 2));

            // Shuffling each half separately randomises order inside each list without moving
            // clubs between them.
            R1group1.Shuffle();
            R1group2.Shuffle();

            return true;
        }

        /// <summary>
        /// Draws the group stage: recomputes the same entrants as GenerateClubsGroupStage but
        /// returns false on the first missing source, then sorts, pots and places the west and east
        /// pools into separate groups.
        /// </summary>
        public bool AFCCupRoundRobin(SchedulingData data)
        {
            int nationalCup_fromWA = 1;
            int nationalCup_toWA = 7;
            int nationalCup_fromEA = 1;
            int nationalCup_toEA = 8;
            // R1 must be Completed because its winners are part of the west pool.
            int requiredPreviousPhaseIndex = 1;

            // Both pools use the same pot size and group count; only the last argument of the
            // group composition call differs.
            int potsSize = 4;
            int numGroups = 4;
            int fromGroupIndex = 1;

            // Get reference competitionPhase
            CompetitionInstancePhaseData requiredPhaseData = competitionInstance.GetPhase(requiredPreviousPhaseIndex);
            if (requiredPhaseData.status != CompetitionStatus.Completed) {
                return false;
            }

            List<TeamId> qualifiedFromInitialGroupStageWA;
            List<TeamId> qualifiedFromInitialGroupStageEA;
            List<TeamId> qualifiedFromInitialGroupStageWAsingle;
            List<TeamId> qualifiedFromInitialGroupStageEAsingle;
            List<TeamId> AFCCQclubIds;

            // Get reference competition
            List<TeamId> clubIdsR1 = ClubsQualifiedR1;
            // R1 data is required although this method only reads R1 winners from the phase data
            // below.
            if(clubIdsR1 == null) {
                return false;
            }

            CompetitionInstanceData championsLeagueInstanceData = CompetitionSchedulingUtils.GetContinentalClubsCupInstance (confederation, competitionInstance.Year, 1);
            if (championsLeagueInstanceData == null) {
                return false;
            }

            AFCChampionsLeague AFCCL = (AFCChampionsLeague)(championsLeagueInstanceData.CompetitionScheduler);
            List<TeamId> AFCCLQualifiedClubs = AFCCL.QualifiedTeams;
            if(AFCCLQualifiedClubs == null) {
                return false;
            }

            // Unlike GenerateClubsGroupStage, an unfinished Champions League phase 3 stops
            // scheduling so no half-filled draw is produced.
            CompetitionInstancePhaseData CL_AC_phaseData = championsLeagueInstanceData.GetPhase(3);
            if(CL_AC_phaseData.status != CompetitionStatus.Completed) {
                return false;
            }
            
            ManagementDataManager mdm = ManagementDataManager.GetInstance();

            List<TeamId> CL_AC_group3_losers = new List<TeamId>();
            List<TeamId> CL_AC_group4_losers = new List<TeamId>();
            List<int> AC_Group3_Group4_countryIds = new List<int>();

            // Get losers in groups
            List<TeamId> losersIds = CL_AC_phaseData.LoosersIds;
            // Same region split as in GenerateClubsGroupStage: at most one loser per country,
            // losers from unlisted countries ignored.
            for(int i = 0; i < losersIds.Count; i++) {

                TeamId loser = losersIds[i];
                if(!CL_AC_group3_losers.Contains(loser) && !CL_AC_group4_losers.Contains(loser) && !AC_Group3_Group4_countryIds.Contains(loser.countryId)) {

                    Country country = mdm.GetCountryById(loser.countryId);
                    if(westAsiaCountries.Contains(country)) {
                        CL_AC_group3_losers.Add(loser);
                        AC_Group3_Group4_countryIds.Add(loser.countryId);
                    } else if(eastAsiaCountries.Contains(country)) {
                        CL_AC_group4_losers.Add(loser);
                        AC_Group3_Group4_countryIds.Add(loser.countryId);
                    }
                }
            }

            // Get qualified clubs top 1 from 7 countries
            qualifiedFromInitialGroupStageWA = CompetitionSchedulingUtils.GetWinnerOrLooserClubIdInNationalCupsOrRankedInTopLeague(westAsiaCountries
                ,competitionInstance.Year - 1
                ,nationalCup_fromWA, nationalCup_toWA
                ,AFCCLQualifiedClubs, 0
            );

            // Get qualified clubs top 1 from 8 countries
            qualifiedFromInitialGroupStageEA = CompetitionSchedulingUtils.GetWinnerOrLooserClubIdInNationalCupsOrRankedInTopLeague(eastAsiaCountries
                ,competitionInstance.Year - 1
                ,nationalCup_fromEA, nationalCup_toEA
                ,AFCCLQualifiedClubs, 0
            );

            // Exclusion list handed to every league lookup below so already-qualified clubs are
            // skipped.
            AFCCQclubIds = new List<TeamId>(AFCCLQualifiedClubs);
            AFCCQclubIds.AddRange(qualifiedFromInitialGroupStageWA);
            AFCCQclubIds.AddRange(qualifiedFromInitialGroupStageEA);
            AFCCQclubIds.AddRange(CL_AC_group3_losers);
            AFCCQclubIds.AddRange(CL_AC_group4_losers);

            // Get qualified clubs best 2
            for(int i = 0; i < 7; i++) {

                // Visits only the first seven west-Asian countries, matching
                // GenerateClubsGroupStage, so both build the same entrants.
                Country country = westAsiaCountries[i];
                if(!AC_Group3_Group4_countryIds.Contains(country.Data.HashCode)) {
                    qualifiedFromInitialGroupStageWAsingle = CompetitionSchedulingUtils.GetTopLeagueBestClubsIdsSkipping(
                        country.Data.HashCode,
                        CompetitionType.League,
                        competitionInstance.Year - 1,
                        0,
                        1,
                        AFCCQclubIds
                    );

                    // Any country without a usable league table aborts the whole draw.
                    if(qualifiedFromInitialGroupStageWAsingle == null) {
                        return false;
                    }

                    qualifiedFromInitialGroupStageWA.AddRange(qualifiedFromInitialGroupStageWAsingle);
                }
            }
            // All eight east-Asian countries are visited.
            for(int i = 0; i < 8; i++) {

                Country country = eastAsiaCountries[i];
                if(!AC_Group3_Group4_countryIds.Contains(country.Data.HashCode)) {
                    qualifiedFromInitialGroupStageEAsingle = CompetitionSchedulingUtils.GetTopLeagueBestClubsIdsSkipping(
                        country.Data.HashCode,
                        CompetitionType.League,
                        competitionInstance.Year - 1,
                        0,
                        1,
                        AFCCQclubIds
                    );

                    if(qualifiedFromInitialGroupStageEAsingle == null) {
                        return false;
                    }

                    qualifiedFromInitialGroupStageEA.AddRange(qualifiedFromInitialGroupStageEAsingle);
                }
            }

            // Get qualified clubs from winner of the previous phase competition

            // 1. Get clubids from winner of the phase
            List<TeamId> phaseWinnerIds = requiredPhaseData.WinnersIds;
            // R1 winners open the west pool; they are resolved to Team objects along with every
            // other id list below.
            List<Team> phaseWinners = mdm.GetTeamsByIds(phaseWinnerIds, TeamNotFoundReaction.LoadTeamsAsset);

            List<Team> groupStageSingle = new List<Team>(phaseWinners);
            groupStageSingle.AddRange(mdm.GetTeamsByIds(qualifiedFromInitialGroupStageWA, TeamNotFoundReaction.LoadTeamsAsset));
            List<Team> groupStageDouble = mdm.GetTeamsByIds(qualifiedFromInitialGroupStageEA, TeamNotFoundReaction.LoadTeamsAsset);

            groupStageSingle.AddRange(mdm.GetTeamsByIds(CL_AC_group3_losers, TeamNotFoundReaction.LoadTeamsAsset));
            groupStageDouble.AddRange(mdm.GetTeamsByIds(CL_AC_group4_losers, TeamNotFoundReaction.LoadTeamsAsset));

            // Sorting best to worst before potting makes the first pots hold the strongest clubs
            // by confederation ranking.
            CompetitionSchedulingUtils.SortTeamsByConfederationRankingBestToWorst(groupStageSingle);
            CompetitionSchedulingUtils.SortTeamsByConfederationRankingBestToWorst(groupStageDouble);

            // Each region is potted separately, so west and east clubs never share a pot.
            List<List<Team>> potsSingle = CompetitionSchedulingUtils.SplitTeamsInPotsAndShufflePots(groupStageSingle, potsSize);
            List<List<Team>> potsDouble = CompetitionSchedulingUtils.SplitTeamsInPotsAndShufflePots(groupStageDouble, potsSize);

            // The last argument is 1 for the west pool and 1 + 4 = 5 for the east pool, so the two
            // pools get different values there while the first-group index stays 1 for both.
            CompetitionSchedulingUtils.ComposeGroupsFromPotsAvoidingSameCountryClubsInAGroup(data, potsSingle, numGroups, fromGroupIndex, 1);
            CompetitionSchedulingUtils.ComposeGroupsFromPotsAvoidingSameCountryClubsInAGroup(data, potsDouble, numGroups, fromGroupIndex, fromGroupIndex + numGroups);

            return true;
        }

        /// <summary>
        /// Builds the round of 16 from the clubs ranked in the top numWinnersPerGroup places of
        /// every round-robin group.
        /// </summary>
        public bool AFCCup16(SchedulingData data)
        {
            int requiredPhaseIndex = 2;

            // Phase 2 is the round robin and must be Completed before its rankings are read.
            CompetitionInstancePhaseData requiredPhaseData = competitionInstance.GetPhase(requiredPhaseIndex);
            if (requiredPhaseData.status != CompetitionStatus.Completed) {
                return false;
            }

            ManagementDataManager managementDataManager = ManagementDataManager.GetInstance();
            List<Team> round16group1 = data.GetList(ListIdentifier.List1Group1);
            List<Team> round16group2 = data.GetList(ListIdentifier.List2Group1);

            // Phases is indexed from zero while GetPhase uses the phase number, hence the minus
            // one to reach the round-robin definition.
            CompetitionPhaseData competitionPhaseData = competitionInstance.Competition.Phases[requiredPhaseIndex - 1];
            // Ranks 0 up to numWinnersPerGroup are taken across all groups; with four groups per
            // pool and two qualifiers each, 16 clubs are returned.
            List<TeamId> qualifiedTeamIds = requiredPhaseData.GetTeamsByRankInAllGroups(0, competitionPhaseData.numWinnersPerGroup);
            List<Team> qualifiedTeams = managementDataManager.GetTeamsByIds(qualifiedTeamIds, TeamNotFoundReaction.LoadTeamsAsset);

            // The first and second halves of the ranked list are kept apart, each shuffled, then
            // each split evenly across the two slot lists.
            List<Team> half1 = qualifiedTeams.GetRange(0, qualifiedTeams.Count / 2);
            List<Team> half2 = qualifiedTeams.GetRange(qualifiedTeams.Count / 2, qualifiedTeams.Count / 2);
            
            half1.Shuffle();
            half2.Shuffle();

            // With 16 clubs each half holds 8; 4 of each half go to the first list and 4 to the
            // second, so each list mixes both halves equally.
            round16group1.AddRange(half1.GetRange(0, half1.Count/2));
            round16group2.AddRange(half1.GetRange(half1.Count/2, half1.Count/2));

            round16group1.AddRange(half2.GetRange(0, half2.Count/2));
            round16group2.AddRange(half2.GetRange(half2.Count/2, half2.Count/2));

            return true;
        }

        /// <summary>
        /// Reads the results of phase 3, the round of 16, through the shared knockout template.
        /// </summary>
        public bool AFCCupQuarterFinals(SchedulingData data)
        {
            int requiredPhaseIndex = 3;
            // The template receives this instance and the previous phase index; the semi-finals
            // and final use the same call with 4 and 5.
            return SchedulingTemplates.StandardKnockoutStage(competitionInstance, data, requiredPhaseIndex);
        }

        public bool AFCCupSemiFinals(SchedulingData data)
        {
            int requiredPhaseIndex = 4;
            return SchedulingTemplates.StandardKnockoutStage(competitionInstance, data, requiredPhaseIndex);
        }

        /// <summary>
        /// Phase 5, the semi-finals, supplies the two finalists.
        /// </summary>
        public bool AFCCupFinal(SchedulingData data)
        {
            int requiredPhaseIndex = 5;
            return SchedulingTemplates.StandardKnockoutStage(competitionInstance, data, requiredPhaseIndex);
        }

        #endregion

        #region overrides

        /// <summary>
        /// Each new instance runs Init again, so it gets its own scheduler list, region lists and
        /// empty qualification caches.
        /// </summary>
        public override Competition GenerateInstance (CompetitionInstanceData instanceData)
        {
            return new AFCCup(instanceData);
        }

        
        /// <summary>
        /// Returns 1 for an R1 entrant and 2 for a group-stage entrant; otherwise -1 when either
        /// list is unavailable or incomplete, and 0 when both are complete and the club is in
        /// neither.
        /// </summary>
        public override int TeamQualifies (Team team)
        {
            // Despite its name, this flag is set when qualification data is missing, and it makes
            // the method return -1 instead of 0.
            bool qualifiedDataComplete = false;
            List<TeamId> clubsR1 = ClubsQualifiedR1;
            // Missing R1 data does not stop the group-stage check, so a club found there still
            // returns 2.
            if(clubsR1 == null) {
                qualifiedDataComplete = true;
            } else if(clubsR1.Contains(team.Data.CompleteId)) {
                return 1;
            }

            List<TeamId> clubsGroup = ClubsQualifiedGroupStage;
            // An incomplete group-stage list is never searched, because its partial contents could
            // miss clubs that belong in it.
            if(clubsGroup == null || !qualifiedTeamsGroupStageComplete) {
                qualifiedDataComplete = true;
            } else if(clubsGroup.Contains(team.Data.CompleteId)) {
                return 2;
            }

            // Example: R1 list ready without the club, group-stage list incomplete, so the flag is
            // set and -1 is returned.
            if(qualifiedDataComplete) { return -1; }
            return 0;
        }

        #endregion
    }
}
