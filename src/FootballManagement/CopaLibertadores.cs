/*
 * Schedules the six phases of a confederation club cup and answers which clubs enter it. Init
 * registers the phase schedulers in play order. It also builds the country list, confederation
 * countries best to worst with Mexico appended, and every selection method indexes that list by
 * rank. Entrants come from the previous season's league results and are computed lazily, then
 * cached. The title holder, read from the prior edition's ranking, is kept out of the per-country
 * picks and appended to the group-stage entrants. The first round splits its entrants into two
 * shuffled halves, the group stage merges direct entrants with first-round winners into pots, and
 * later rounds delegate to shared templates.
 */
namespace FootballManagement {
    using System;
    using System.Collections.Generic;
    
    public class CopaLibertadores: Competition {
        /// <summary>
        /// Confederation whose countries Init loads; its ranked order is what every countries[i]
        /// lookup means by country rank.
        /// </summary>
        private FootballConfederation confederation = FootballConfederation.CONMEBOL;

        // -------------------------------------------------------
        // ---------- STATIC ATTRIBUTES -------------------------
        // -------------------

        private List <Country> countries;

        /// <summary>
        /// Starts as Phase.Undefined, the enum's zero value, which is what makes
        /// PhaseTitleHolderQualifiesFor compute it on first read.
        /// </summary>
        private CopaLibertadores.Phase phaseTitleHolderQualifiesFor;

        private Team titleHolder;
        private List <TeamId> qualifiedTeams;
        /// <summary>
        /// Stays null until a generation finishes; a generation that stops early leaves it null, so
        /// the next read of the property tries again.
        /// </summary>
        private List <TeamId> qualifiedTeamsR1;
        /// <summary>
        /// Once generated it ends with the title holder's id, making the holder part of the
        /// combined QualifiedTeams list.
        /// </summary>
        private List <TeamId> qualifiedTeamsRoundRobin;

        /// <summary>
        /// League type and division that GetTitleHolderQualification uses when checking the
        /// holder's league placement.
        /// </summary>
        CompetitionType leagueType = CompetitionType.League;
        int divisionNumber = 1;
        private const int TitleHolderR2QualificationR1ToR2NumPromotions = 2;
        private const int TitleHolderRoundRobinQualificationR1ToR2NumPromotions = 2;
        private const int TitleHolderRoundRobinQualificationR2ToR3ChampionsNumPromotions = 1;
        private const int TitleHolderRoundRobinQualificationR3ChampionsToRoundRobinNumPromotions = 1;
        private const int TitleHolderPlayoffNonChampionsQualificationR3NonChampionsToPlayoffNonChampionsPromotions = 2;
        private const int TitleHolderR3NonChampionsQualificationR3NonChampionsToPlayoffNonChampionsPromotions = 1;

        /// <summary>
        /// R1 entrants first, then round-robin entrants. Built once and cached. If either list is
        /// still null, null is returned and nothing is cached.
        /// </summary>
        public List <TeamId> QualifiedTeams {
            get {
                if (qualifiedTeams == null) {
                    // Reading these properties may trigger both generations, which in turn resolve
                    // the title holder.
                    List<TeamId> r1 = QualifiedTeamsR1;
                    List<TeamId> roundRobin = QualifiedTeamsRoundRobin;
                    if (r1 == null || roundRobin == null) {
                        return null;
                    }
                    qualifiedTeams = new List<TeamId>();
                    qualifiedTeams.AddRange(r1);
                    qualifiedTeams.AddRange(roundRobin);
                }
                return qualifiedTeams;
            }
        }

        public List <TeamId> QualifiedTeamsR1 {
            get {
                if (qualifiedTeamsR1 == null) {
                    GenerateQualifiedTeamsR1();
                }
                return qualifiedTeamsR1;
            }
        }

        public List <TeamId> QualifiedTeamsRoundRobin {
            get {
                if (qualifiedTeamsRoundRobin == null) {
                    GenerateQualifiedTeamsRoundRobin();
                }
                return qualifiedTeamsRoundRobin;
            }
        }

        public Team TitleHolder {
            get {
                if (titleHolder == null) {
                    // If GetTitleHolder returns null, nothing is cached and the lookup repeats on
                    // the next read.
                    titleHolder = GetTitleHolder();
                }
                return titleHolder;
            }
        }

        private CopaLibertadores.Phase PhaseTitleHolderQualifiesFor {
            get {
                // Only computed while Undefined; None, R1 and RoundRobin are kept as final answers
                // for this instance.
                if (phaseTitleHolderQualifiesFor == Phase.Undefined) {
                    GetTitleHolderQualification();
                }
                return phaseTitleHolderQualifiesFor;
            }
        }

        // -------------------------------------------------------
        // ---------- GENERAL METHODS ----------------------------
        // -------------------

        public CopaLibertadores() {
            Init();
        }

        public CopaLibertadores(CompetitionInstanceData instanceData) {
            competitionInstance = instanceData;
            Init();
        }

        public void Init() {
            // Registration order is the play order, and the inputPhaseNum values in the schedulers
            // below count along it: the group stage reads phase 1, the round of 16 phase 2, up to
            // the final reading phase 5.
            phasesSchedulers.Add(CopaLibertadoresR1);
            phasesSchedulers.Add(CopaLibertadoresRoundRobin);
            phasesSchedulers.Add(CopaLibertadores8);
            phasesSchedulers.Add(CopaLibertadoresQuarterFinals);
            phasesSchedulers.Add(CopaLibertadoresSemiFinals);
            phasesSchedulers.Add(CopaLibertadoresFinal);

            countries = CompetitionSchedulingUtils.GetCountriesInConfederationSortedByConfederationRankingBestToWorst(confederation);
            // Mexico is added after the ranked confederation countries, so it holds the last rank
            // index.
            countries.Add(ManagementDataManager.GetInstance().GetCountryById(StaticConf.Management.CountryId.Mexico));
        }

        /// <summary>
        /// Walks the first 11 ranked countries and asks each for clubs from the previous season's
        /// top league: four for ranks 1 and 2, two for the rest. The title holder's country gets
        /// one slot fewer and a bonus argument of 2 instead of 1. Example: with the holder's
        /// country at rank 2 the requests are 4, 3, then 2 for each of the other nine, 25 in all. A
        /// null lookup stops the method before assigning.
        /// </summary>
        private void GenerateQualifiedTeamsR1() {
            int incrementalQualified = 11;
            int incrementalFirstCountryRank = 1;
            int backTimeOffset = -1;
            Team titleHolder = TitleHolder;
            Country titleHolderCountry = titleHolder.Country;
            // Seeded with the title holder's id and handed to the lookup as the ids to skip.
            List<TeamId> usedTeams = new List<TeamId>() {
                    titleHolder.Data.CompleteId
            };
            List<TeamId> list = new List<TeamId>();

            // p is the 0-based country rank; start rank 1 and 11 countries give p = 0 to 10, so
            // countries needs at least 11 entries.
            for (int p = incrementalFirstCountryRank - 1; p < incrementalFirstCountryRank - 1 + incrementalQualified; p++) {
                Country country = countries[p];
                int numClubs;
                int sameCountryBonus;
                if (country.Data.HashCode == titleHolderCountry.Data.HashCode) {
                    sameCountryBonus = 2;
                }
                else {
                    sameCountryBonus = 1;
                }
                if (p < 2) {
                    numClubs = 4;
                }
                else {
                    numClubs = 2;
                }
                if (country.Data.HashCode == titleHolderCountry.Data.HashCode) {
                    numClubs--;
                }
                List<TeamId> topLeagueClubsForCountryIncremental = CompetitionSchedulingUtils.GetTopLeagueBestClubsIdsSkipping(country.Data.HashCode, CompetitionType.League, competitionInstance.Year + backTimeOffset, numClubs, sameCountryBonus, usedTeams);
                
                if (topLeagueClubsForCountryIncremental == null) {
                    return;
                }
                list.AddRange(topLeagueClubsForCountryIncremental);
            }
            qualifiedTeamsR1 = list;
        }

        /// <summary>
        /// Same walk over ranks 1 to 11 with the same slot counts, but the lookup receives 0 and
        /// numClubs where the first round passes numClubs and the bonus.
        /// </summary>
        private void GenerateQualifiedTeamsRoundRobin() {
            int incrementalQualified = 11;
            int incrementalFirstCountryRank = 1;
            int backTimeOffset = -1;
            Team titleHolder = TitleHolder;
            Country titleHolderCountry = titleHolder.Country;
            List<TeamId> usedTeams = new List<TeamId>() {
                    titleHolder.Data.CompleteId
            };
            List<TeamId> list = new List<TeamId>();
            for (int p = incrementalFirstCountryRank - 1; p < incrementalFirstCountryRank - 1 + incrementalQualified; p++) {
                Country country = countries[p];
                int numClubs;
                if (p < 2) {
                    numClubs = 4;
                }
                else {
                    numClubs = 2;
                }
                if (country.Data.HashCode == titleHolderCountry.Data.HashCode) {
                    numClubs--;
                }
                List<TeamId> topLeagueClubsForCountryIncrementalByLeagueRanking = CompetitionSchedulingUtils.GetTopLeagueBestClubsIdsSkipping(country.Data.HashCode, CompetitionType.League, competitionInstance.Year + backTimeOffset, 0, numClubs, usedTeams);
                
                // A null result stops here and leaves qualifiedTeamsRoundRobin null, so the next
                // read of the property retries.
                if (topLeagueClubsForCountryIncrementalByLeagueRanking == null) {
                    return;
                }
                list.AddRange(topLeagueClubsForCountryIncrementalByLeagueRanking);
            }
            // The holder enters the group stage directly, after the league picks.
            list.Add(titleHolder.Data.CompleteId);
            qualifiedTeamsRoundRobin = list;
        }

        /// <summary>
        /// Takes the previous edition's winner as its ranking entry 0. Up to year 3 a configured
        /// initial holder is used. For past years it reads the stored instance whose final phase
        /// fell in Year - 1, falling back to the initial holder when none is stored. For the
        /// current or a later year, the previous instance is fetched or generated first.
        /// </summary>
        Team GetTitleHolder() {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            Team holder;
            if (competitionInstance.Year <= 3) {
                holder = dataManager.GetTeamById(StaticConf.Management.CompetitionInitialTitleHolders.CopaLibertadores, TeamNotFoundReaction.LoadTeamsAsset);
            }
            else if (competitionInstance.Year < dataManager.selectedGame.CurrentCalendarTime.year) {
                CompetitionInstanceData previousInstance = dataManager.GetCompetitionInstanceByFinalPhaseYear(competitionInstance.CompetitionId, competitionInstance.Year - 1);
                if (previousInstance == null) {
                    holder = dataManager.GetTeamById(StaticConf.Management.CompetitionInitialTitleHolders.CopaLibertadores, TeamNotFoundReaction.LoadTeamsAsset);
                }
                else {
                    holder = dataManager.GetTeamById(previousInstance.Ranking[0], TeamNotFoundReaction.LoadTeamsAsset);
                }
            }
            else {
                CompetitionInstanceData previousInstance = MatchesGeneration.GetOrGenerateCompetitionInstance(competitionInstance.Competition, competitionInstance.Year - 1);
                holder = dataManager.GetTeamById(previousInstance.Ranking[0], TeamNotFoundReaction.LoadTeamsAsset);
            }
            return holder;
        }

        /// <summary>
        /// DontKnow while either entrant list cannot be built yet, for example when a league lookup
        /// returns null; otherwise Yes or No by membership of the combined list.
        /// </summary>
        public TeamWilPlayInCompetitionInstance CopaLibertadoresTeamWillPlay(Team team) {
            List <TeamId> qualifiedTeams = QualifiedTeams;
            if (qualifiedTeams == null) {
                return TeamWilPlayInCompetitionInstance.DontKnow;
            }
            return qualifiedTeams.Contains(team.Data.CompleteId) ?
                TeamWilPlayInCompetitionInstance.Yes : TeamWilPlayInCompetitionInstance.No;
        }

        /// <summary>
        /// Uses the previous season. RoundRobin if the holder is among the counted places of a
        /// country ranked 1 to 12, else R1 if it is league rank 1 in a country ranked 48 to 53,
        /// else None. The inner Undefined test makes a repeat call do nothing, and a null holder
        /// leaves the value Undefined.
        /// </summary>
        private void GetTitleHolderQualification() {
            int year = competitionInstance.Year - 1;
            if (phaseTitleHolderQualifiesFor == Phase.Undefined) {
                Team titleHolder = TitleHolder;
                if (titleHolder != null) {
                    // Country-rank bands: ranks 1 to 3 take the top 3 clubs, 4 to 6 the top 2 and
                    // 7 to 12 the top 1, each starting from league rank 1.
                    int[] thresholds = new int[]{1, 4, 7, 12};
                    int[] minsRank = new int[]{1, 1, 1};
                    int[] numsTeams = new int[]{3, 2, 1};

                    int countryRanking, leagueRanking;
                    if (TeamWouldQualifyForPhaseFromLeagueRanking(titleHolder, countries, leagueType, divisionNumber, year, thresholds, minsRank, numsTeams, out countryRanking, out leagueRanking)) {
                        phaseTitleHolderQualifiesFor = CopaLibertadores.Phase.RoundRobin;
                    }
                    else if (TeamWouldQualifyForPhaseFromLeagueRanking(titleHolder, countries, leagueType, divisionNumber, year, 48, 53, 1, 1, out countryRanking, out leagueRanking)) {
                        phaseTitleHolderQualifiesFor = CopaLibertadores.Phase.R1;
                    }
                    else {
                        phaseTitleHolderQualifiesFor = CopaLibertadores.Phase.None;
                    }
                }
            }
        }

        /// <summary>
        /// Scans country ranks minCountryRanking to maxCountryRanking inclusive and fetches
        /// numTeamsPerCountry clubs from fromLeagueRanking in the given division and year. It stops
        /// at the first country whose list holds the team and reports two 1-based values: the
        /// team's position in that list and the country rank. A null club list ends the scan with
        /// false even if countries remain. Both out values are 0 whenever false is returned.
        /// </summary>
        private bool TeamWouldQualifyForPhaseFromLeagueRanking(Team team, List <Country> countries, CompetitionType inputLeagueType, int divisionNumber, int year, int minCountryRanking, int maxCountryRanking, int fromLeagueRanking, int numTeamsPerCountry, out int countryRanking, out int leagueRanking) {
            countryRanking = 0;
            leagueRanking = 0;
            for (int i = minCountryRanking - 1; i < maxCountryRanking; i++) {
                Country country = countries[i];
                List<Team> clubs = CompetitionSchedulingUtils.GetLeagueDivisionBestClubs(country.Data.HashCode, inputLeagueType, divisionNumber, year, fromLeagueRanking, numTeamsPerCountry);
                    
                if (clubs == null) {
                    return false;
                }
                leagueRanking = clubs.IndexOf(team) + 1;
                if (leagueRanking != 0) {
                    countryRanking = i + 1;
                    return true;
                }
            }
            return false;
        }

        
        /// <summary>
        /// Banded version. thresholds holds each band's first country rank and, last, the final
        /// rank scanned; minsRank and numsTeams give each band's starting league rank and club
        /// count. Example with {1, 4, 7, 12}: i = 3 (rank 4) moves to band 1, i = 6 (rank 7) to
        /// band 2, and i = 11 stays in band 2.
        /// </summary>
        private bool TeamWouldQualifyForPhaseFromLeagueRanking(Team team, List <Country> countries, CompetitionType inputLeagueType, int divisionNumber, int year, int[] thresholds, int[] minsRank, int[] numsTeams, out int countryRanking, out int leagueRanking) {
            countryRanking = 0;
            leagueRanking = 0;
            int numTeamsIndex = 0;
            for (int i = thresholds[0] - 1; i < thresholds[thresholds.Length - 1]; i++) {
                // The cap at thresholds.Length - 2 keeps the last threshold as the loop end only;
                // it also keeps the index read first in bounds.
                if ((i + 1) == thresholds[numTeamsIndex + 1] && numTeamsIndex < thresholds.Length - 2) {
                    numTeamsIndex++;
                }
                int fromLeagueRanking = minsRank[numTeamsIndex];
                int numTeamsPerCountry = numsTeams[numTeamsIndex];
                Country country = countries[i];
                List<Team> clubs = CompetitionSchedulingUtils.GetLeagueDivisionBestClubs(country.Data.HashCode, inputLeagueType, divisionNumber, year, fromLeagueRanking, numTeamsPerCountry);
                    
                if (clubs == null) {
                    return false;
                }
                leagueRanking = clubs.IndexOf(team) + 1;
                if (leagueRanking != 0) {
                    countryRanking = i + 1;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false when there is no previous season (Year - 1 below 1) or the entrants are
        /// not known yet. Otherwise it loads and shuffles the entrants, then puts the first half in
        /// List1Group1 and the next half in List2Group1; 26 entrants give 13 per list.
        /// </summary>
        public bool CopaLibertadoresR1(SchedulingData data) {
            int backTimeOffset = -1;
            if (competitionInstance.Year + backTimeOffset < 1) {
                return false;
            }

            List <TeamId> qualifiedTeamsR1 = QualifiedTeamsR1;
            if (qualifiedTeamsR1 == null) {
                return false;
            }                

            List<Team> qualifiedTeams = ManagementDataManager.GetInstance().GetTeamsByIds(qualifiedTeamsR1, TeamNotFoundReaction.LoadTeamsAsset);
            List<Team> list1 = data.GetList(ListIdentifier.List1Group1);
            List<Team> list2 = data.GetList(ListIdentifier.List2Group1);

            qualifiedTeams.Shuffle();
            int middleSplitPoint = qualifiedTeams.Count / 2;
            list1.AddRange(qualifiedTeams.GetRange(0, middleSplitPoint));
            list2.AddRange(qualifiedTeams.GetRange(middleSplitPoint, middleSplitPoint));

            
            return true;
        }

        /// <summary>
        /// Needs phase 1 completed. Its winners join the direct entrants, and everyone is sorted
        /// best to worst by the hybrid ranking, cut into 4 shuffled pots and dealt into 8 groups
        /// with at most one club per country in a group. Example: 25 league picks plus the holder,
        /// with 6 phase-1 winners, make 32, so 8 per pot and 4 per group.
        /// </summary>
        public bool CopaLibertadoresRoundRobin(SchedulingData data) {
            int inputPhaseNum = 1;
            int numGroups = 8;
            int numPots = 4;
            int maxSameCountryClubsPerGroup = 1;

            CompetitionInstancePhaseData previousPhase = competitionInstance.GetPhase(inputPhaseNum);
            if (previousPhase.status != CompetitionStatus.Completed) {
                return false;
            }

            List<TeamId> qualifiedTeams = QualifiedTeamsRoundRobin;
            if (qualifiedTeams == null) {
                return false;
            }
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            List<Team> parentTeams = dataManager.GetTeamsByIds(qualifiedTeams, TeamNotFoundReaction.LoadTeamsAsset);
            parentTeams.AddRange(dataManager.GetTeamsByIds(previousPhase.WinnersIds, TeamNotFoundReaction.LoadTeamsAsset));

            CompetitionSchedulingUtils.SortTeamsByHybridConfederationRankingBestToWorst(parentTeams);

            List <List<Team>> teamGroups = CompetitionSchedulingUtils.SplitTeamsInPotsAndShufflePots(parentTeams, numPots);
            CompetitionSchedulingUtils.ComposeGroupsFromPotsAvoidingSameCountryClubsInAGroup(data, teamGroups, numGroups, maxSameCountryClubsPerGroup, 1);
            return true;
        }

        /// <summary>
        /// Round of 16 from the phase 2 group results, built by the template that sets
        /// higher-ranked against lower-ranked clubs.
        /// </summary>
        public bool CopaLibertadores8(SchedulingData data) {
            int inputPhaseNum = 2;
            return SchedulingTemplates.RoundRobinWinnersInEachGroupToDirectMatchesHigherRankedVsLowerRanked(
                competitionInstance, data, inputPhaseNum);
        }

        /// <summary>
        /// Quarter-finals, semi-finals and final each pass the preceding phase number to the
        /// standard knockout template.
        /// </summary>
        public bool CopaLibertadoresQuarterFinals(SchedulingData data) {
            int inputPhaseNum = 3;
            return SchedulingTemplates.StandardKnockoutStage(competitionInstance, data, inputPhaseNum);
        }

        public bool CopaLibertadoresSemiFinals(SchedulingData data) {
            int inputPhaseNum = 4;
            return SchedulingTemplates.StandardKnockoutStage(competitionInstance, data, inputPhaseNum);
        }

        public bool CopaLibertadoresFinal(SchedulingData data) {
            int inputPhaseNum = 5;
            return SchedulingTemplates.StandardKnockoutStage(competitionInstance, data, inputPhaseNum);
        }

        /// <summary>
        /// Returns a new object bound to the given instance data, so the cached entrants and title
        /// holder belong to that edition.
        /// </summary>
        public override Competition GenerateInstance(CompetitionInstanceData instanceData) {
            return new CopaLibertadores(instanceData);
        }

        /// <summary>
        /// Returns 1 for a first-round entrant, 2 for a direct group-stage entrant and 0 for
        /// neither. It returns -1 when a list cannot be built and the team was not found in the
        /// other one. A match in one list is reported even while the other list is unknown.
        /// </summary>
        public override int TeamQualifies(Team team) {
            bool undefined = false;
            List <TeamId> qualifiedTeamsR1 = QualifiedTeamsR1;
            if (qualifiedTeamsR1 == null) {
                undefined = true;
            }
            else if (qualifiedTeamsR1.Contains(team.Data.CompleteId)) {
                return 1;
            }
            List <TeamId> qualifiedTeamsRoundRobin = QualifiedTeamsRoundRobin;
            if (qualifiedTeamsRoundRobin == null) {
                undefined = true;
            }
            else if (qualifiedTeamsRoundRobin.Contains(team.Data.CompleteId)) {
                return 2;
            }
            if (undefined) {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Undefined is 0, the default of an unset enum field, and marks the holder's qualification
        /// as not yet computed.
        /// </summary>
        private enum Phase {
            None = 1,
            R1 = 2,
            RoundRobin = 3,
            Undefined = 0
        }

    }
}
