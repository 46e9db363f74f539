/*
 * Builds the entry list and the draw for each round of a UEFA club cup contested by the 53
 * best-ranked countries of the confederation. Init registers eleven round schedulers in play order
 * and builds a table giving, per country rank, how many clubs enter and the round each of them
 * enters at. Lazily cached properties turn that table into (league place, country rank) slots per
 * round, shift slots when the title holder also earned a group-stage place through its league, and
 * resolve the slots into team ids from the previous season's top leagues. Each scheduler checks
 * that the round feeding it is Completed, merges direct entrants with that round's winners and
 * fills the draw lists in SchedulingData. A cached value left null (or Undefined) means not yet
 * known, so the next access tries again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace FootballManagement
{
    // UEFA Champions League
    public class ChampionsLeague : Competition
    {
        /// <summary>
        /// Init runs after the field initializers, so confederation already holds UEFA when Init
        /// sorts the countries.
        /// </summary>
        public ChampionsLeague() { Init(); }

        /// <summary>
        /// The instance data is stored before Init so that every lazy property later reads its Year
        /// and phases from this instance.
        /// </summary>
        public ChampionsLeague(CompetitionInstanceData instanceData)
        {
            this.competitionInstance = instanceData;
            Init();
        }

        /// <summary>
        /// Registers the round schedulers and fills numClubsPerCountry and clubsPhasesPerCountry,
        /// indexed by country rank minus one.
        /// </summary>
        public void Init()
        {
            // Registration order matters: counting from 1, a scheduler's position is the number
            // the later schedulers pass to GetPhase for the round feeding them, and the number
            // TeamQualifies returns.
            phasesSchedulers.Add(ChampionsLeagueR1);

            phasesSchedulers.Add(ChampionsLeagueR2);
            phasesSchedulers.Add(ChampionsLeagueR3Champions);
            phasesSchedulers.Add(ChampionsLeagueR3NonChampions);
            phasesSchedulers.Add(ChampionsLeagueChampionsPlayoff);
            phasesSchedulers.Add(ChampionsLeagueNonChampionsPlayoff);

            phasesSchedulers.Add(ChampionsLeagueRoundRobin);

            phasesSchedulers.Add(ChampionsLeague8);
            phasesSchedulers.Add(ChampionsLeagueQuarterFinals);
            phasesSchedulers.Add(ChampionsLeagueSemiFinals);
            phasesSchedulers.Add(ChampionsLeagueFinal);

            // Only the order of this list is used from here on, so index i always means the
            // country ranked i + 1.
            countries = CompetitionSchedulingUtils.GetCountriesInConfederationSortedByConfederationRankingBestToWorst(confederation);
            // GetRange throws if the confederation has fewer than 53 countries; the loop below
            // fills exactly indices 0 to 52.
            countries = countries.GetRange(0, 53);

            // A country at 1-based rank r takes countryNumClubs[k] clubs, where k counts how many
            // of the thresholds after the first are at most r, capped at 5. Traced: ranks 1-3 get
            // 4 clubs, 4-6 get 3, 7-15 get 2, 16-44 get 1, 45 gets 0, and 46-53 get 1 again.
            int[] thresholds = {1, 4, 7, 16, 45, 46, 53};
            int[] countryNumClubs = {4, 3, 2, 1, 0, 1};

            numClubsPerCountry = new int[countries.Count];
            clubsPhasesPerCountry = new Phase[countries.Count][];

            int numThr = 0;
            // The loop runs to the last threshold (53), matching the 53 countries kept above.
            for (int i = 0; i < thresholds[thresholds.Length-1]; i++) {
                // thresholds[numThr + 1] is read before the cap test, which still works because
                // numThr stops at 5 and index 6 exists. At i = 52, rank 53 equals the last
                // threshold, but the cap keeps numThr at 5, so that country still gets 1 club.
                if (i+1 == thresholds[numThr+1] && numThr < thresholds.Length - 2) {
                    numThr++;
                }
                numClubsPerCountry[i] = countryNumClubs[numThr];
                clubsPhasesPerCountry[i] = new Phase[numClubsPerCountry[i]];

                // Assigns each club slot, best league place first, to its entry round. Traced per
                // index: 47-52 enter R1; 15-43 and 45-46 enter R2; 44 gets an empty array; 12-14
                // enter R3Champions and R3NonChampions; 6-11 enter RoundRobin and R3NonChampions;
                // 5 enters RoundRobin twice and R3NonChampions; 3-4 enter RoundRobin twice and
                // PlayoffNonChampions; 0-2 enter RoundRobin three times and PlayoffNonChampions.
                // Each array length matches its club count from above.
                if (i >= 47) {
                    clubsPhasesPerCountry[i][0] = Phase.R1;
                } else if (i == 44) {
                    // no clubs qualified from the 45th country 
                } else if (i >= 15) {
                    clubsPhasesPerCountry[i][0] = Phase.R2;
                } else if (i >= 12) {
                    clubsPhasesPerCountry[i][0] = Phase.R3Champions;
                    clubsPhasesPerCountry[i][1] = Phase.R3NonChampions;
                } else if (i >= 6) {
                    clubsPhasesPerCountry[i][0] = Phase.RoundRobin;
                    clubsPhasesPerCountry[i][1] = Phase.R3NonChampions;
                } else if (i == 5) {
                    clubsPhasesPerCountry[i][0] = Phase.RoundRobin;
                    clubsPhasesPerCountry[i][1] = Phase.RoundRobin;
                    clubsPhasesPerCountry[i][2] = Phase.R3NonChampions;
                } else if (i >= 3) {
                    clubsPhasesPerCountry[i][0] = Phase.RoundRobin;
                    clubsPhasesPerCountry[i][1] = Phase.RoundRobin;
                    clubsPhasesPerCountry[i][2] = Phase.PlayoffNonChampions;
                } else if (i >= 0) {
                    clubsPhasesPerCountry[i][0] = Phase.RoundRobin;
                    clubsPhasesPerCountry[i][1] = Phase.RoundRobin;
                    clubsPhasesPerCountry[i][2] = Phase.RoundRobin;
                    clubsPhasesPerCountry[i][3] = Phase.PlayoffNonChampions;
                }
            }
        }

        /// <summary>
        /// Returns the 1-based position of the country in the 53-country ranking, matched by
        /// Data.HashCode, or 0 when the country is not among them. Callers subtract 1 to index the
        /// per-country arrays.
        /// </summary>
        int GetCountryRank(Country country)
        {
            for (int i = 0; i < countries.Count; i++) {
                if (countries[i].Data.HashCode == country.Data.HashCode) {
                    return i + 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// The largest entry in countryNumClubs; it marks the countries that already fill all their
        /// slots.
        /// </summary>
        const int maxNumberOfClubsPerCountry = 4;

        /// <summary>
        /// Base allocation from Init, indexed by country rank minus one. It is never changed after
        /// Init.
        /// </summary>
        int[] numClubsPerCountry;
        int[] numClubsPerCountryModified;

        /// <summary>
        /// Returns null and retries on the next read while there is no title holder, because the
        /// generator then leaves the field unset.
        /// </summary>
        public int[] NumClubsPerCountryModified {
            get { 
                if (numClubsPerCountryModified == null) {
                    GenerateNumClubsPerCountryModified();
                }
                return numClubsPerCountryModified; 
            }
        }

        void GenerateNumClubsPerCountryModified()
        {
            Team titleHolder = TitleHolder;
            if (titleHolder == null) {
                return;
            }
            // Clones the array so the base allocation in numClubsPerCountry stays unchanged.
            numClubsPerCountryModified = (int[])numClubsPerCountry.Clone();
            int titleHolderCountryRank = GetCountryRank(titleHolder.Country);
            // Only a country with four slots loses one. For example, a holder from the rank-2
            // country turns that entry from 4 into 3, while a holder from rank 10 (2 slots)
            // changes nothing.
            if (numClubsPerCountry[titleHolderCountryRank-1] == maxNumberOfClubsPerCountry)
            {
                numClubsPerCountryModified[titleHolderCountryRank-1]--;
            }
        }

        /// <summary>
        /// Round a club enters at. Undefined is the not-yet-computed sentinel for
        /// phaseTitleHolderQualifiesFor, and None means the holder's league place earns no slot.
        /// </summary>
        enum Phase : int 
        {
            Undefined = 0,
            None = 1,
            R1 = 2,
            R2 = 3,
            R3Champions = 4,
            R3NonChampions = 5,
            PlayoffChampions = 6,
            PlayoffNonChampions = 7,
            RoundRobin = 8
        }

        /// <summary>
        /// Per country index, one entry per qualifying league place: element [c][p] is the round
        /// for the club placed p + 1 in the league of the country ranked c + 1.
        /// </summary>
        Phase[][] clubsPhasesPerCountry;

        Dictionary<Phase, List<TeamInPhase>> teamsPerPhase;

        /// <summary>
        /// Built once from clubsPhasesPerCountry. Every one of the six entry rounds ends up as a
        /// key, because Init gives each of them at least one slot.
        /// </summary>
        Dictionary<Phase, List<TeamInPhase>> TeamsPerPhase {
            get { 
                if (teamsPerPhase == null) {
                    GenerateTeamsPerPhases();
                }
                return teamsPerPhase; 
            }
        }

        /// <summary>
        /// A slot rather than a club: rank is the 1-based league place and countryRank the 1-based
        /// country rank, both taken from clubsPhasesPerCountry positions.
        /// </summary>
        struct TeamInPhase
        {
            public int rank;
            public int countryRank;

            public TeamInPhase(int rank, int countryRank) {
                this.rank = rank;
                this.countryRank = countryRank;
            }

            public override bool Equals(object obj)
            {
                if (obj is TeamInPhase) {
                    var pair = (TeamInPhase)obj; 
                    return Equals(pair); 
                }
                return false;
            }

            /// <summary>
            /// Two slots are equal when both their league place and country rank match, so the same
            /// slot appearing in two rounds counts as a duplicate.
            /// </summary>
            public bool Equals(TeamInPhase team)
            {
                return countryRank.Equals (team.countryRank) && 
                    rank.Equals (team.rank);
            }

            /// <summary>
            /// The sum of the two fields, so slots with swapped values, such as (2, 5) and (5, 2),
            /// get the same hash and are told apart by Equals.
            /// </summary>
            public override int GetHashCode() 
            {
                return rank.GetHashCode() + countryRank.GetHashCode();
            }
        }

        /// <summary>
        /// Walks countries best-ranked first and league places best first, so each round's list
        /// comes out ordered by country rank. MoveBestTeamsBetweenPhases relies on that order when
        /// it takes from the front.
        /// </summary>
        void GenerateTeamsPerPhases()
        {
            teamsPerPhase = new Dictionary<Phase, List<TeamInPhase>>();

            for (int countryRank = 0; countryRank < clubsPhasesPerCountry.Length; countryRank++) {
                Phase[] countryClubsPhases = clubsPhasesPerCountry[countryRank];
                for (int rank = 0; rank < countryClubsPhases.Length; rank++)
                {
                    Phase phase = countryClubsPhases[rank];
                    if (!teamsPerPhase.ContainsKey(phase)) {
                        teamsPerPhase.Add(phase, new List<TeamInPhase>());
                    }
                    // Converts both indices to 1-based. For example, clubsPhasesPerCountry[13][1]
                    // becomes slot (2, 14) in the R3NonChampions list.
                    teamsPerPhase[phase].Add(new TeamInPhase(rank + 1, countryRank + 1));
                }
            }
        }

        /// <summary>
        /// Returns every slot that occurs at more than one position across all round lists.
        /// </summary>
        List<TeamInPhase> GetDuplicatesInPhases()
        {
            List<TeamInPhase> allTeamsInPhases = new List<TeamInPhase>();
            // Reads the field directly, so TeamsPerPhase must have been accessed first; otherwise
            // the field is still null.
            foreach (var kvp in teamsPerPhase) {
                allTeamsInPhases.AddRange(kvp.Value);
            }

            List<TeamInPhase> duplicates = new List<TeamInPhase>();
            for (int i = 0; i < allTeamsInPhases.Count; i++) {
                TeamInPhase team = allTeamsInPhases[i];
                // A quadratic scan that stops at the first other position holding an equal slot.
                for (int j = 0; j < allTeamsInPhases.Count; j++) {
                    if (j != i && team.Equals(allTeamsInPhases[j]))
                    {
                        duplicates.AddIfNew(team);
                        break;
                    }
                }
            }
            return duplicates;
        }
            
        Dictionary<Phase, List<TeamInPhase>> teamsPerPhaseModified;

        /// <summary>
        /// Stays null, and is rebuilt on the next read, while the holder's entry round or the base
        /// table is unknown.
        /// </summary>
        Dictionary<Phase, List<TeamInPhase>> TeamsPerPhaseModified {
            get { 
                if (teamsPerPhaseModified == null) {
                    GenerateTeamsPerPhasesModified();
                }
                return teamsPerPhaseModified; 
            }
        }

        /// <summary>
        /// One list per country index holding the chosen club ids: first a cup winner or ranked
        /// club, then the best remaining league clubs. A country with no slots gets an empty list,
        /// so list positions still match country ranks.
        /// </summary>
        List<List<TeamId>> teamsIdsByCountryRank;

        /// <summary>
        /// Moves the first numTeams slots of fromPhase to the end of toPhase. Because the lists are
        /// ordered by country rank, those are the slots of the best-ranked countries in that round.
        /// </summary>
        void MoveBestTeamsBetweenPhases(
            int numTeams, Phase fromPhase, Phase toPhase)
        {
            List<TeamInPhase> teamsToPromote = teamsPerPhaseModified[fromPhase].GetRange(0, numTeams);
            teamsPerPhaseModified[fromPhase].RemoveRange(0, numTeams);
            teamsPerPhaseModified[toPhase].AddRange(teamsToPromote);
        }

        /// <summary>
        /// Removes, from the given round, the slot of that country with the highest league-place
        /// number. The round must hold at least one slot of that country, otherwise RemoveAt
        /// receives -1 and throws.
        /// </summary>
        void RemoveTeamFromPhase(Phase phase, int countryRank)
        {
            List<TeamInPhase> teams = teamsPerPhaseModified[phase];
            int worseRankTeam = 0;
            int teamToRemove = -1;
            for (int i = 0; i < teams.Count; i++) {
                TeamInPhase team = teams[i];
                if (team.countryRank == countryRank && team.rank > worseRankTeam) 
                {
                    worseRankTeam = team.rank;
                    teamToRemove = i;
                }
            }
            teamsPerPhaseModified[phase].RemoveAt(teamToRemove);
        }

        bool? titleHolderCountryHasMaxQualifications;

        /// <summary>
        /// A nullable flag: null means the holder is not known yet, and the generator runs again on
        /// the next read.
        /// </summary>
        bool? TitleHolderCountryHasMaxQualifications {
            get { 
                if (titleHolderCountryHasMaxQualifications == null) {
                    GenerateTitleHolderCountryHasMaxQualifications();
                }
                return titleHolderCountryHasMaxQualifications; 
            }
        }

        void GenerateTitleHolderCountryHasMaxQualifications()
        {
            Team titleHolder = TitleHolder;
            if (titleHolder == null) {
                return;
            }
            int titleHolderCountryRank = GetCountryRank(TitleHolder.Country);
            // True only for countries with four slots, the same test
            // GenerateNumClubsPerCountryModified uses.
            if (numClubsPerCountry[titleHolderCountryRank-1] == maxNumberOfClubsPerCountry)
            {
                titleHolderCountryHasMaxQualifications = true;
            } else {
                titleHolderCountryHasMaxQualifications = false;
            }
        }
        
        /// <summary>
        /// Builds the adjusted slot table used to resolve actual qualifiers. It is left null until
        /// the holder's entry round is known.
        /// </summary>
        void GenerateTeamsPerPhasesModified()
        {
            Phase titleHolderPhase = PhaseTitleHolderQualifiesFor;
            var teamsPerPhases = TeamsPerPhase;
            // If the holder's league phase is still unknown, the modified table stays null.
            // GenerateQualifiedTeams then returns null, so the lists are worked out again later.
            if (titleHolderPhase != Phase.Undefined && teamsPerPhases != null)
            {
                // The dictionary is new, but its lists are the same List objects as in
                // teamsPerPhase, so the moves below also change what TeamsPerPhase returns.
                teamsPerPhaseModified = new Dictionary<Phase, List<TeamInPhase>>(teamsPerPhase);
                foreach (var kvp in teamsPerPhase) {
                    teamsPerPhaseModified[kvp.Key] = kvp.Value;
                }
                // Only a holder whose league place already leads to RoundRobin changes the table.
                // For the other rounds and for None, the base slots are kept as they are.
                switch (titleHolderPhase) 
                {
                    case Phase.R1:
                        break;
                    case Phase.R2:
                        break;
                    case Phase.R3Champions:
                        break;
                    case Phase.R3NonChampions:
                        break;
                    case Phase.PlayoffNonChampions:
                        break;
                    // Frees the chain upward. Traced on the base table: R1's first two slots
                    // (1,48) and (1,49) go to the end of R2; R2's first slot (1,16) goes to
                    // R3Champions; R3Champions' first slot (1,13) goes to RoundRobin. The round
                    // sizes go from R1 6, R2 31, R3Champions 3, RoundRobin 21 to 4, 32, 3, 22.
                    case Phase.RoundRobin:
                        MoveBestTeamsBetweenPhases(TitleHolderR2QualificationR1ToR2NumPromotions, Phase.R1, Phase.R2);
                        MoveBestTeamsBetweenPhases(TitleHolderRoundRobinQualificationR2ToR3ChampionsNumPromotions, Phase.R2, Phase.R3Champions);
                        MoveBestTeamsBetweenPhases(TitleHolderRoundRobinQualificationR3ChampionsToRoundRobinNumPromotions, Phase.R3Champions, Phase.RoundRobin);
                        break;
                }
            }
        }

        /// <summary>
        /// Fills teamsIdsByCountryRank from the previous season's results and leaves it null if the
        /// holder, its league result or any lookup is missing, so the property retries later.
        /// </summary>
        void GenerateTeamsIdsByCountryRank()
        {
            Team titleHolder = TitleHolder;
            if (titleHolder == null) {
                return;
            }
            // All data comes from the season before this instance's Year.
            int titleHolderYearOffset = -1;
            int titleHolderRankInTopLeague = 
                GetClubTopLeagueRanking(titleHolder, competitionInstance.Year + titleHolderYearOffset);
            // -1 means the holder's top league for that year is not Completed, so no clubs are
            // chosen yet.
            if (titleHolderRankInTopLeague == -1) {
                return;
            }
            teamsIdsByCountryRank = new List<List<TeamId>>();
            // skipTeams starts with the holder and grows with every club chosen, so no club is
            // picked twice across all countries.
            List<TeamId> skipTeams = new List<TeamId>() { titleHolder.Data.CompleteId };
            for (int countryRank = 0; countryRank < countries.Count; countryRank++)
            {
                Country country = countries[countryRank];
                var countryClubsIds = new List<TeamId>(); 
                int numClubsQualified = numClubsPerCountry[countryRank];
                int numClubsQualifiedExceptOne = numClubsQualified - 1;
                if (numClubsQualified > 0)
                {
                    // The first slot of each country goes to the club the utility returns from the
                    // national cup or the top league, skipping clubs already taken.
                    Team cupWinnerOrRanked = CompetitionSchedulingUtils.GetWinnerOrLooserClubInNationalCupOrRankedInTopLeague(
                            country, competitionInstance.Year + titleHolderYearOffset, skipTeams, 0);
                    if (cupWinnerOrRanked == null) {
                        teamsIdsByCountryRank = null;
                        return;
                    }
                    countryClubsIds.Add(cupWinnerOrRanked.Data.CompleteId);
                }
                // Adding the first pick before the league query keeps the remaining slots from
                // picking that club again.
                skipTeams.AddRange(countryClubsIds);
                if (numClubsQualifiedExceptOne > 0)
                {
                    // Fills the other numClubsQualified - 1 slots with the best top-league clubs
                    // not yet chosen. For example, a 4-slot country asks for 3 clubs here.
                    var countryLeagueClubsIds = CompetitionSchedulingUtils.GetTopLeagueBestClubsIdsSkipping(
                        country.Data.HashCode, CompetitionType.League, competitionInstance.Year + titleHolderYearOffset, 
                        0, numClubsQualifiedExceptOne, skipTeams);
                    if (countryLeagueClubsIds == null) {
                        teamsIdsByCountryRank = null;
                        return;
                    }
                    countryClubsIds.AddRange(countryLeagueClubsIds);
                }
                teamsIdsByCountryRank.Add(countryClubsIds);
            }
        }

        /// <summary>
        /// Returns the club's final place in its country's first-division league for the given
        /// year, or -1 if that league season has not Completed. It takes the first league returned
        /// for division 1 and the competitions version of that year.
        /// </summary>
        int GetClubTopLeagueRanking(Team club, int year)
        {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            int version = dataManager.selectedGame.CompetitionsVersionInYear(year);
            List<CompetitionData> leagues = dataManager.GetLeaguesByCountryDivisionNumber(club.Country, 1, CompetitionType.League, version);
            CompetitionData topLeague = leagues[0];
            CompetitionInstanceData topLeagueInstance = 
                MatchesGeneration.GetOrGenerateCompetitionInstance(topLeague, year);
            // An unfinished season has no final table, so -1 tells callers the result is not known
            // yet.
            if (topLeagueInstance.Status != CompetitionStatus.Completed) {
                return -1;
            }
            return topLeagueInstance.GetTeamRank(club.Data.CompleteId);
        }

        /// <summary>
        /// Retries generation on each read while the field is still null.
        /// </summary>
        public List<List<TeamId>> TeamsIdsByCountryRank {
            get { 
                if (teamsIdsByCountryRank == null)
                {
                    GenerateTeamsIdsByCountryRank();
                }
                return teamsIdsByCountryRank; 
            }
        }

        /// <summary>
        /// Resolves every slot of one round in the adjusted table to a team id from the previous
        /// season's top league, or returns null when the holder or the adjusted table is not known
        /// yet.
        /// </summary>
        List<TeamId> GenerateQualifiedTeams(Phase phase)
        {
            int titleHolderDataYearOffset = -1;
            int titleHolderParticipationYear = competitionInstance.Year + titleHolderDataYearOffset;
            Team titleHolder = TitleHolder;
            if (titleHolder == null) {
                return null;
            }
            // The holder is skipped so that its place goes to the next club of its league, because
            // the holder is entered separately in GenerateQualifiedTeamsRoundRobin.
            var skipTeams = new List<TeamId>() { titleHolder.Data.CompleteId };
            // When the holder's own league place already leads to RoundRobin, it is resolved like
            // any other club in that slot, so it is not skipped.
            if (phase == Phase.RoundRobin && PhaseTitleHolderQualifiesFor == Phase.RoundRobin) {
                skipTeams.Clear();
            }
            var teamsIds = new List<TeamId>();
            Dictionary<Phase, List<TeamInPhase>> teamsPerPhases = TeamsPerPhaseModified;
            if (teamsPerPhases == null) {
                return null;
            }
            if (teamsPerPhases != null) 
            {
                // Slot (rank, countryRank) asks for one club starting at 0-based league offset
                // rank - 1. For example, slot (2, 5) asks the top league of the fifth country for
                // the club in second place, moving past skipped teams.
                for (int i = 0; i < teamsPerPhases[phase].Count; i++) {
                    TeamInPhase team = teamsPerPhases[phase][i];
                    var clubsId = CompetitionSchedulingUtils.GetTopLeagueBestClubsIdsSkipping(
                        countries[team.countryRank-1].Data.HashCode,
                        leagueType, titleHolderParticipationYear, team.rank-1, 1, skipTeams);
                    var teamId = clubsId[0];
                    teamsIds.Add(teamId);
                }
            }
            return teamsIds;
        }

        /// <summary>
        /// Per-round caches; null means not yet resolved.
        /// </summary>
        List<TeamId> qualifiedTeamsR1;
        List<TeamId> qualifiedTeamsR2;
        List<TeamId> qualifiedTeamsR3Champions;
        List<TeamId> qualifiedTeamsR3NonChampions;
        List<TeamId> qualifiedTeamsNonChampionsPlayoff;
        List<TeamId> qualifiedTeamsRoundRobin;

        void GenerateQualifiedTeamsR1() {
            qualifiedTeamsR1 = GenerateQualifiedTeams(Phase.R1);
            Phase titleHolderPhase = PhaseTitleHolderQualifiesFor;
        }

        void GenerateQualifiedTeamsR2() {
            qualifiedTeamsR2 = GenerateQualifiedTeams(Phase.R2);
            Phase titleHolderPhase = PhaseTitleHolderQualifiesFor;
        }

        void GenerateQualifiedTeamsR3Champions() {
            qualifiedTeamsR3Champions = GenerateQualifiedTeams(Phase.R3Champions);
        }

        void GenerateQualifiedTeamsR3NonChampions() {
            qualifiedTeamsR3NonChampions = GenerateQualifiedTeams(Phase.R3NonChampions);
        }

        void GenerateQualifiedTeamsNonChampionsPlayoff() {
            qualifiedTeamsNonChampionsPlayoff = GenerateQualifiedTeams(Phase.PlayoffNonChampions);
        }

        void GenerateQualifiedTeamsRoundRobin() {
            qualifiedTeamsRoundRobin = GenerateQualifiedTeams(Phase.RoundRobin);
            Team titleHolder = TitleHolder;
            // The holder is added on top of the league qualifiers only when its league place did
            // not already put it in RoundRobin, so it appears in this list once.
            if (titleHolder != null && qualifiedTeamsRoundRobin != null && PhaseTitleHolderQualifiesFor != Phase.RoundRobin) {
                qualifiedTeamsRoundRobin.Add(titleHolder.Data.CompleteId);
            }
        }

        List<TeamId> qualifiedTeams;

        /// <summary>
        /// Concatenates the six entry rounds in play order.
        /// </summary>
        public List<TeamId> QualifiedTeams {
            get { 
                if (qualifiedTeams == null) {
                    // If any round is still unknown, nothing is cached and null is returned, but
                    // the rounds that did resolve stay cached in their own fields.
                    if (QualifiedTeamsR1 == null || QualifiedTeamsR2 == null || QualifiedTeamsR3Champions == null || QualifiedTeamsR3NonChampions == null || QualifiedTeamsNonChampionsPlayoff == null || QualifiedTeamsRoundRobin == null) return null;
                    qualifiedTeams = new List<TeamId>();
                    qualifiedTeams.AddRange(QualifiedTeamsR1);
                    qualifiedTeams.AddRange(QualifiedTeamsR2);
                    qualifiedTeams.AddRange(QualifiedTeamsR3Champions);
                    qualifiedTeams.AddRange(QualifiedTeamsR3NonChampions);
                    qualifiedTeams.AddRange(QualifiedTeamsNonChampionsPlayoff);
                    qualifiedTeams.AddRange(QualifiedTeamsRoundRobin);
                }
                return qualifiedTeams; 
            }
        }

        /// <summary>
        /// Each per-round getter follows the same rule: generate while null and return whatever the
        /// generator produced, which may still be null.
        /// </summary>
        public List<TeamId> QualifiedTeamsR1 {
            get { 
                if (qualifiedTeamsR1 == null)
                {
                    GenerateQualifiedTeamsR1();
                }
                return qualifiedTeamsR1; 
            }
        }

        public List<TeamId> QualifiedTeamsR2 {
            get { 
                if (qualifiedTeamsR2 == null)
                {
                    GenerateQualifiedTeamsR2();
                }
                return qualifiedTeamsR2; 
            }
        }

        public List<TeamId> QualifiedTeamsR3Champions {
            get { 
                if (qualifiedTeamsR3Champions == null)
                {
                    GenerateQualifiedTeamsR3Champions();
                }
                return qualifiedTeamsR3Champions; 
            }
        }

        public List<TeamId> QualifiedTeamsR3NonChampions {
            get { 
                if (qualifiedTeamsR3NonChampions == null)
                {
                    GenerateQualifiedTeamsR3NonChampions();
                }
                return qualifiedTeamsR3NonChampions; 
            }
        }

        public List<TeamId> QualifiedTeamsNonChampionsPlayoff {
            get { 
                if (qualifiedTeamsNonChampionsPlayoff == null)
                {
                    GenerateQualifiedTeamsNonChampionsPlayoff();
                }
                return qualifiedTeamsNonChampionsPlayoff; 
            }
        }

        public List<TeamId> QualifiedTeamsRoundRobin {
            get { 
                if (qualifiedTeamsRoundRobin == null)
                {
                    GenerateQualifiedTeamsRoundRobin();
                }
                return qualifiedTeamsRoundRobin; 
            }
        }

        /// <summary>
        /// Picks the entrants directly from the previous season's league tables and records a
        /// simulated ranking, returning false when the league data is not ready.
        /// </summary>
        public bool ChampionsLeagueQuickScheduling()
        {
            int titleHolderDataYearOffset = -1;
            Team titleHolder = TitleHolder;
            // A simpler allocation than Init's: ranks 1-3 give 4 clubs, 4-6 give 3, 7-15 give 2
            // and 16-53 give 1, each starting from first place.
            int[] countriesThresholds = {1, 4, 7, 16, 53};
            int[] countriesMinsRank = {1, 1, 1, 1};
            int[] countriesNumsTeams = {4, 3, 2, 1};
            List<Team> qualifiedClubs = CompetitionSchedulingUtils.GetBestClubsInCountriesLeague(
                countries, leagueType, divisionNumber, competitionInstance.Year + titleHolderDataYearOffset, 
                countriesThresholds, countriesMinsRank, countriesNumsTeams);
            if (qualifiedClubs == null) {
                return false;
            }
            // The holder is added only if it is not already among the league qualifiers.
            qualifiedClubs.AddIfNew(titleHolder);
            competitionInstance.AddToRanking(CompetitionSchedulingUtils.QuickSimulateTeamsRanking(qualifiedClubs));
            return true;
        }

        Team titleHolder;

        /// <summary>
        /// Cached after the first non-null result.
        /// </summary>
        public Team TitleHolder {
            get { 
                if (titleHolder == null) {
                    titleHolder = GetTitleHolder();
                }
                return titleHolder; 
            }
        }

        /// <summary>
        /// Takes the previous edition's winner as the first entry of its Ranking, or a configured
        /// initial holder for the first three years.
        /// </summary>
        Team GetTitleHolder()
        {
            ManagementDataManager dataManager = ManagementDataManager.GetInstance();
            Team titleHolder;
            // Years up to 3 always use the configured initial holder.
            if (competitionInstance.Year <= 3)
            {
                titleHolder = dataManager.GetTeamById(StaticConf.Management.CompetitionInitialTitleHolders.ChampionsLeague, 
                    TeamNotFoundReaction.LoadTeamsAsset);
            }
            else if (competitionInstance.Year < dataManager.selectedGame.CurrentCalendarTime.year)
            {
                // For a past year, an instance already stored for the previous final-phase year is
                // used, with the configured holder as fallback when none is stored.
                CompetitionInstanceData championsLeagueInstance = dataManager.GetCompetitionInstanceByFinalPhaseYear(
                    competitionInstance.CompetitionId, competitionInstance.Year - 1);
                if (championsLeagueInstance == null) {
                    titleHolder = dataManager.GetTeamById(StaticConf.Management.CompetitionInitialTitleHolders.ChampionsLeague, 
                        TeamNotFoundReaction.LoadTeamsAsset);
                }
                else {
                    titleHolder = dataManager.GetTeamById(championsLeagueInstance.Ranking[0], TeamNotFoundReaction.LoadTeamsAsset);
                }
            }
            else
            {
                // For the current or a later year, the previous edition is fetched or generated.
                CompetitionInstanceData championsLeagueInstance = MatchesGeneration.GetOrGenerateCompetitionInstance(
                    competitionInstance.Competition, competitionInstance.Year - 1);
                titleHolder = dataManager.GetTeamById(championsLeagueInstance.Ranking[0], TeamNotFoundReaction.LoadTeamsAsset);
            }
            return titleHolder;
        }

        /// <summary>
        /// Returns DontKnow while any round's entrant list is still unresolved, otherwise Yes or No
        /// by membership in the merged list.
        /// </summary>
        public TeamWilPlayInCompetitionInstance ChampionsLeagueTeamWillPlay(Team team)
        {
            List<TeamId> qualified = QualifiedTeams;
            if (qualified == null)
            {
                return TeamWilPlayInCompetitionInstance.DontKnow;
            }
            else if (qualified.Contains(team.Data.CompleteId))
            {
                return TeamWilPlayInCompetitionInstance.Yes;
            }
            return TeamWilPlayInCompetitionInstance.No;
        }

        // Promotions constants

        const int TitleHolderR2QualificationR1ToR2NumPromotions = 2;
        /// <summary>
        /// Number of slots MoveBestTeamsBetweenPhases moves at each step of the holder adjustment.
        /// </summary>
        const int TitleHolderRoundRobinQualificationR1ToR2NumPromotions = 2;
        const int TitleHolderRoundRobinQualificationR2ToR3ChampionsNumPromotions = 1;
        const int TitleHolderRoundRobinQualificationR3ChampionsToRoundRobinNumPromotions = 1;
        const int TitleHolderPlayoffNonChampionsQualificationR3NonChampionsToPlayoffNonChampionsPromotions = 2;
        const int TitleHolderR3NonChampionsQualificationR3NonChampionsToPlayoffNonChampionsPromotions = 1;

        /// <summary>
        /// Undefined marks not computed. GetTitleHolderQualification leaves it Undefined while the
        /// holder's league result is unknown, so it is retried.
        /// </summary>
        Phase phaseTitleHolderQualifiesFor = Phase.Undefined;

        Phase PhaseTitleHolderQualifiesFor {
            get { 
                if (phaseTitleHolderQualifiesFor == Phase.Undefined)
                {
                    GetTitleHolderQualification();
                }
                return phaseTitleHolderQualifiesFor; 
            }
        }

        /// <summary>
        /// Maps the holder's final league place in the previous season to the round that place
        /// gives its country.
        /// </summary>
        void GetTitleHolderQualification()
        {
            int titleHolderParticipationYear = competitionInstance.Year - 1;
            Team titleHolder = TitleHolder;
            if (titleHolder == null) {
                return;
            }
            int titleHolderLeagueRank = GetClubTopLeagueRanking(titleHolder, titleHolderParticipationYear);
            if (titleHolderLeagueRank != -1)
            {
                Phase phase;
                int countryRank = GetCountryRank(titleHolder.Country);
                // Place 0, or a place past the country's slots, means no slot. For example, a
                // holder from the rank-2 country placed fifth gets None, because that country has
                // four slots.
                if (titleHolderLeagueRank == 0 || titleHolderLeagueRank > clubsPhasesPerCountry[countryRank-1].Length)
                {
                    phase = Phase.None;
                }
                else
                {
                    // Traced: a holder from the rank-2 country placed second gets
                    // clubsPhasesPerCountry[1][1], which is RoundRobin, and placed fourth gets
                    // PlayoffNonChampions.
                    phase = clubsPhasesPerCountry[countryRank-1][titleHolderLeagueRank-1];
                }
                phaseTitleHolderQualifiesFor = phase;
            }
        }

        /// <summary>
        /// Field initializers run before either constructor body, so Init can rely on these values.
        /// </summary>
        CompetitionType leagueType = CompetitionType.League;
        int divisionNumber = 1;
        FootballConfederation confederation = FootballConfederation.UEFA;
        List<Country> countries;

        /// <summary>
        /// First round: shuffles the R1 entrants and splits them into two halves of the draw. For
        /// example, 6 clubs give list1 the clubs at indices 0-2 and list2 those at 3-5.
        /// </summary>
        public bool ChampionsLeagueR1(SchedulingData data)
        {
            var titleHolderDataYearOffset = -1;
            int titleHolderParticipationYear = competitionInstance.Year + titleHolderDataYearOffset;
            // There is no earlier season to read league tables from when Year is 1 or less.
            if (titleHolderParticipationYear < 1) {
                return false;
            }
            List<TeamId> teamsIds = QualifiedTeamsR1;
            if (teamsIds == null) {
                return false;
            }
            var dataManager = ManagementDataManager.GetInstance();
            var clubs = dataManager.GetTeamsByIds(teamsIds, TeamNotFoundReaction.LoadTeamsAsset);
            List<Team> list1 = data.GetList(ListIdentifier.List1Group1);
            List<Team> list2 = data.GetList(ListIdentifier.List2Group1);
            // Shuffling before splitting makes the split random, without seeding.
            clubs.Shuffle();
            list1.AddRange(clubs.GetRange(0, clubs.Count / 2));
            list2.AddRange(clubs.GetRange(clubs.Count / 2, clubs.Count / 2));
            return true;
        }

        /// <summary>
        /// Second round: R2's direct entrants plus the winners of the round at position 1 (R1).
        /// </summary>
        public bool ChampionsLeagueR2(SchedulingData data)
        {
            // Counting Init's list from 1, position 1 is ChampionsLeagueR1.
            int phaseIndex = 1;
            var previousPhase = competitionInstance.GetPhase(phaseIndex);
            if (previousPhase.status != CompetitionStatus.Completed) {
                return false;
            }
            List<TeamId> teamsIds = QualifiedTeamsR2;
            if (teamsIds == null) {
                return false;
            }
            var dataManager = ManagementDataManager.GetInstance();
            var clubs = dataManager.GetTeamsByIds(teamsIds, TeamNotFoundReaction.LoadTeamsAsset);
            var winnersIds = previousPhase.WinnersIds;
            var teams = new List<Team>();
            teams.AddRange(clubs);
            teams.AddRange(dataManager.GetTeamsByIds(winnersIds, TeamNotFoundReaction.LoadTeamsAsset));
            // Sorting best-first and giving the top half to list1 seeds the draw; each half is
            // then shuffled on its own, so pairings stay random within the seeding.
            CompetitionSchedulingUtils.SortTeamsByConfederationRankingBestToWorst(teams);
            List<Team> list1 = data.GetList(ListIdentifier.List1Group1);
            List<Team> list2 = data.GetList(ListIdentifier.List2Group1);
            list1.AddRange(teams.GetRange(0, teams.Count / 2));
            list2.AddRange(teams.GetRange(teams.Count / 2, teams.Count / 2));
            list1.Shuffle();
            list2.Shuffle();
            return true;
        }

        /// <summary>
        /// Champions path third round: direct entrants plus the winners of position 2 (R2), seeded
        /// like R2.
        /// </summary>
        public bool ChampionsLeagueR3Champions(SchedulingData data)
        {
            int phaseIndex = 2;
            var previousPhase = competitionInstance.GetPhase(phaseIndex);
            if (previousPhase.status != CompetitionStatus.Completed) {
                return false;
            }
            List<TeamId> teamsIds = QualifiedTeamsR3Champions;
            if (teamsIds == null) {
                return false;
            }
            var dataManager = ManagementDataManager.GetInstance();
            var clubs = dataManager.GetTeamsByIds(QualifiedTeamsR3Champions, TeamNotFoundReaction.LoadTeamsAsset);
            var winnersIds = previousPhase.WinnersIds;
            clubs.AddRange(dataManager.GetTeamsByIds(winnersIds, TeamNotFoundReaction.LoadTeamsAsset));
            CompetitionSchedulingUtils.SortTeamsByConfederationRankingBestToWorst(clubs);
            List<Team> list1 = data.GetList(ListIdentifier.List1Group1);
            List<Team> list2 = data.GetList(ListIdentifier.List2Group1);
            list1.AddRange(clubs.GetRange(0, clubs.Count / 2));
            list2.AddRange(clubs.GetRange(clubs.Count / 2, clubs.Count / 2));
            list1.Shuffle();
            list2.Shuffle();
            return true;
        }

        /// <summary>
        /// Non-champions path third round: only direct entrants, so it does not wait for any
        /// earlier round.
        /// </summary>
        public bool ChampionsLeagueR3NonChampions(SchedulingData data)
        {
            List<TeamId> teamsIds = QualifiedTeamsR3NonChampions;
            if (teamsIds == null) {
                return false;
            }
            var dataManager = ManagementDataManager.GetInstance();
            var clubs = dataManager.GetTeamsByIds(teamsIds, TeamNotFoundReaction.LoadTeamsAsset);
            CompetitionSchedulingUtils.SortTeamsByConfederationRankingBestToWorst(clubs);
            List<Team> list1 = data.GetList(ListIdentifier.List1Group1);
            List<Team> list2 = data.GetList(ListIdentifier.List2Group1);
            list1.AddRange(clubs.GetRange(0, clubs.Count / 2));
            list2.AddRange(clubs.GetRange(clubs.Count / 2, clubs.Count / 2));
            list1.Shuffle();
            list2.Shuffle();
            return true;
        }

        /// <summary>
        /// Champions path play-off: only the winners of position 3 (R3Champions), seeded best half
        /// against worst half.
        /// </summary>
        public bool ChampionsLeagueChampionsPlayoff(SchedulingData data)
        {
            int phaseIndex = 3;
            var previousPhase = competitionInstance.GetPhase(phaseIndex);
            if (previousPhase.status != CompetitionStatus.Completed) {
                return false;
            }
            var dataManager = ManagementDataManager.GetInstance();
            var winnersIds = previousPhase.WinnersIds;
            var clubs = dataManager.GetTeamsByIds(winnersIds, TeamNotFoundReaction.LoadTeamsAsset);
            CompetitionSchedulingUtils.SortTeamsByConfederationRankingBestToWorst(clubs);
            List<Team> list1 = data.GetList(ListIdentifier.List1Group1);
            List<Team> list2 = data.GetList(ListIdentifier.List2Group1);
            list1.AddRange(clubs.GetRange(0, clubs.Count / 2));
            list2.AddRange(clubs.GetRange(clubs.Count / 2, clubs.Count / 2));
            list1.Shuffle();
            list2.Shuffle();
            return true;
        }

        /// <summary>
        /// Non-champions play-off: direct entrants plus the winners of position 4 (R3NonChampions).
        /// </summary>
        public bool ChampionsLeagueNonChampionsPlayoff(SchedulingData data)
        {
            int phaseIndex = 4;
            var previousPhase = competitionInstance.GetPhase(phaseIndex);
            if (previousPhase.status != CompetitionStatus.Completed) {
                return false;
            }
            List<TeamId> teamsIds = QualifiedTeamsNonChampionsPlayoff;
            if (teamsIds == null) {
                return false;
            }
            var dataManager = ManagementDataManager.GetInstance();
            List<Team> teams = dataManager.GetTeamsByIds(teamsIds, TeamNotFoundReaction.LoadTeamsAsset);
            var winnersIds = previousPhase.WinnersIds;
            List<Team> list1 = data.GetList(ListIdentifier.List1Group1);
            List<Team> list2 = data.GetList(ListIdentifier.List2Group1);
            teams.AddRange(dataManager.GetTeamsByIds(winnersIds, TeamNotFoundReaction.LoadTeamsAsset));
            CompetitionSchedulingUtils.SortTeamsByConfederationRankingBestToWorst(teams);
            // Unlike the other rounds, the halves are not shuffled here, so each list stays in
            // ranking order.
            list1.AddRange(teams.GetRange(0, teams.Count / 2));
            list2.AddRange(teams.GetRange(teams.Count / 2, teams.Count / 2));
            return true;
        }

        /// <summary>
        /// Looks for the team among the numTeamsPerCountry clubs taken from fromLeagueRanking in
        /// each country ranked minCountryRanking to maxCountryRanking, both 1-based and inclusive.
        /// On a match, countryRanking is the 1-based country rank and leagueRanking the 1-based
        /// position inside that fetched slice.
        /// </summary>
        bool TeamWouldQualifyForPhaseFromLeagueRanking(
            Team team, List<Country> countries, 
            CompetitionType inputLeagueType, int divisionNumber, int year, 
            int minCountryRanking, int maxCountryRanking, 
            int fromLeagueRanking, int numTeamsPerCountry,
            out int countryRanking, out int leagueRanking)
        {
            countryRanking = 0;
            leagueRanking = 0;
            for (int i = minCountryRanking-1; i < maxCountryRanking; i++)
            {
                Country country = countries[i];
                var topLeaguesClubs = CompetitionSchedulingUtils.GetLeagueDivisionBestClubs(
                    country.Data.HashCode, inputLeagueType, divisionNumber, year, fromLeagueRanking, numTeamsPerCountry);
                if (topLeaguesClubs == null) {
                    return false;
                }
                // IndexOf gives -1 when the team is absent, so 0 here means no match in this
                // country.
                leagueRanking = topLeaguesClubs.IndexOf(team) + 1;
                if (leagueRanking != 0) {
                    countryRanking = i + 1;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same search, but each country's starting place and club count come from threshold bands
        /// stepped like the loop in Init. For example, with thresholds {1, 4, 7, 16, 53}, countries
        /// 1-3 use band 0 and countries 4-6 use band 1.
        /// </summary>
        bool TeamWouldQualifyForPhaseFromLeagueRanking(
            Team team, List<Country> countries, 
            CompetitionType inputLeagueType, int divisionNumber, int year, 
            int[] thresholds, int[] minsRank, int[] numsTeams,
            out int countryRanking, out int leagueRanking)
        {
            countryRanking = 0;
            leagueRanking = 0;
            int numThr = 0;
            // Starts at the first threshold, so countries ranked before it are not searched.
            for (int i = thresholds[0]-1; i < thresholds[thresholds.Length-1]; i++)
            {
                if (i+1 == thresholds[numThr+1] && numThr < thresholds.Length - 2) {
                    numThr++;
                }
                int minRanking = minsRank[numThr];
                int numTeamsPerCountry = numsTeams[numThr]; 

                Country country = countries[i];
                var topLeaguesClubs = CompetitionSchedulingUtils.GetLeagueDivisionBestClubs(
                    country.Data.HashCode, inputLeagueType, divisionNumber, year, minRanking, numTeamsPerCountry);
                if (topLeaguesClubs == null) {
                    return false;
                }
                leagueRanking = topLeaguesClubs.IndexOf(team) + 1;
                if (leagueRanking != 0) {
                    countryRanking = i + 1;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Group stage: needs both play-offs (positions 5 and 6) Completed, then seeds direct
        /// entrants, the holder when added, and both sets of play-off winners into pots for the
        /// group draw.
        /// </summary>
        public bool ChampionsLeagueRoundRobin(SchedulingData data)
        {
            int phaseIndex = 5;
            int phaseIndex2 = 6;
            int numPots = 8;
            int groupSize = 4;
            int groupsPerCountryPerPot = 1;
            // Both play-offs must be finished, because their winners are part of the group-stage
            // field.
            var previousPhase =  competitionInstance.GetPhase(phaseIndex);
            if (previousPhase.status != CompetitionStatus.Completed) {
                return false;
            }
            var previousPhase2 =  competitionInstance.GetPhase(phaseIndex2);
            if (previousPhase2.status != CompetitionStatus.Completed) {
                return false;
            }
            List<TeamId> teamsIds = QualifiedTeamsRoundRobin;
            if (teamsIds == null) {
                return false;
            }
            var dataManager = ManagementDataManager.GetInstance();
            var clubs = dataManager.GetTeamsByIds(teamsIds, TeamNotFoundReaction.LoadTeamsAsset);
            var winnersIds = previousPhase.WinnersIds;
            var winnersIds2 = previousPhase2.WinnersIds;
            Team titleHolder = TitleHolder;
            clubs.AddRange(dataManager.GetTeamsByIds(winnersIds, TeamNotFoundReaction.LoadTeamsAsset));
            clubs.AddRange(dataManager.GetTeamsByIds(winnersIds2, TeamNotFoundReaction.LoadTeamsAsset));
            CompetitionSchedulingUtils.SortTeamsByConfederationRankingBestToWorst(clubs);
            // The clubs are sorted best-first before pot splitting, so earlier pots hold
            // better-ranked clubs.
            var pots = CompetitionSchedulingUtils.SplitTeamsInPotsAndShufflePots(clubs, groupSize);
            CompetitionSchedulingUtils.ComposeGroupsFromPotsAvoidingSameCountryClubsInAGroup(
                data, pots, numPots, groupsPerCountryPerPot, 1);
            return true;
        }

        /// <summary>
        /// Position 7 is ChampionsLeagueRoundRobin, whose group results feed this round.
        /// </summary>
        public bool ChampionsLeague8(SchedulingData data)
        {
            return SchedulingTemplates.RoundRobinWinnersInEachGroupToDirectMatches(competitionInstance, data, 7);
        }

        /// <summary>
        /// Positions 8, 9 and 10 are the rounds just before the quarter-finals, semi-finals and
        /// final respectively.
        /// </summary>
        public bool ChampionsLeagueQuarterFinals(SchedulingData data)
        {
            return SchedulingTemplates.StandardKnockoutStage(competitionInstance, data, 8);
        }

        public bool ChampionsLeagueSemiFinals(SchedulingData data)
        {
            return SchedulingTemplates.StandardKnockoutStage(competitionInstance, data, 9);
        }

        public bool ChampionsLeagueFinal(SchedulingData data)
        {
            return SchedulingTemplates.StandardKnockoutStage(competitionInstance, data, 10);
        }

        /// <summary>
        /// Each instance gets a fresh object, so every lazy cache above belongs to one season.
        /// </summary>
        public override Competition GenerateInstance(CompetitionInstanceData instanceData)
        {
            return new ChampionsLeague(instanceData);
        }

        /// <summary>
        /// Returns the 1-based position in Init's list of the round the team enters at (1, 2, 3, 4,
        /// 6 or 7), -1 if it is in no resolved list while some list is still unknown, or 0 if it
        /// qualifies nowhere. Position 5 is never returned, because the champions play-off has no
        /// direct entrants.
        /// </summary>
        public override int TeamQualifies(Team team)
        {
            bool unknownValueExists = false;
            {
                List<TeamId> teamsIds = QualifiedTeamsR1;
                if (teamsIds == null) {
                    unknownValueExists = true;
                }
                else if (teamsIds.Contains(team.Data.CompleteId)) {
                    return 1;
                }
            }
            {
                List<TeamId> teamsIds = QualifiedTeamsR2;
                if (teamsIds == null) {
                    unknownValueExists = true;
                }
                else if (teamsIds.Contains(team.Data.CompleteId)) {
                    return 2;
                }
            }
            {
                List<TeamId> teamsIds = QualifiedTeamsR3Champions;
                if (teamsIds == null) {
                    unknownValueExists = true;
                }
                else if (teamsIds.Contains(team.Data.CompleteId)) {
                    return 3;
                }
            }
            {
                List<TeamId> teamsIds = QualifiedTeamsR3NonChampions;
                if (teamsIds == null) {
                    unknownValueExists = true;
                }
                else if (teamsIds.Contains(team.Data.CompleteId)) {
                    return 4;
                }
            }
            {
                List<TeamId> teamsIds = QualifiedTeamsNonChampionsPlayoff;
                if (teamsIds == null) {
                    unknownValueExists = true;
                }
                else if (teamsIds.Contains(team.Data.CompleteId)) {
                    return 6;
                }
            }
            {
                List<TeamId> teamsIds = QualifiedTeamsRoundRobin;
                if (teamsIds == null) {
                    unknownValueExists = true;
                }
                else if (teamsIds.Contains(team.Data.CompleteId)) {
                    return 7;
                }
            }
            // A match in any resolved list has already returned, so -1 here only means the answer
            // depends on a list not yet resolved.
            if (unknownValueExists) {
                return -1;
            }
            return 0;
        }
    }
}
