/*
 * Schedules a seven-phase national cup for Italy from the previous season's league tables and
 * answers which clubs enter it. The first round fills two lists with the top 18 third-division
 * clubs and all second-division clubs. The second round adds first-division clubs to the
 * first-round winners through a shared template, and later rounds pass each phase's winners to
 * templates. The round of 16 also takes division teams. A quick-scheduling path simulates a
 * ranking from the same pool instead. Entrant id lists for TeamQualifies are built lazily and
 * cached.
 */
namespace FootballManagement {
    using System;
    using System.Collections.Generic;
    
    public class CoppaItalia: Competition {
        /// <summary>
        /// Country id passed to every league lookup in this class.
        /// </summary>
        private int countryId = StaticConf.Management.CountryId.Italy;

        CompetitionType inputLeagueType = CompetitionType.League;

        // -------------------------------------------------------
        // ---------- STATIC ATTRIBUTES -------------------------
        // -------------------

        private List <TeamId> qualifiedTeamsR1;
        /// <summary>
        /// Ids of all first-division clubs of the previous season; null until QualifiedTeamsR2 is
        /// first read.
        /// </summary>
        private List <TeamId> qualifiedTeamsR2;

        // -------------------------------------------------------
        // ---------- GENERAL METHODS ----------------------------
        // -------------------

        public CoppaItalia() {
            Init();
        }

        public CoppaItalia(CompetitionInstanceData instanceData) {
            competitionInstance = instanceData;
            Init();
        }

        public void Init() {
            // Registers the quick path and then the phase schedulers in play order; the
            // inputPhaseNum values below count along this list, from phase 1 read by the second
            // round to phase 6 read by the final.
            quickScheduling = CoppaItaliaQuickScheduling;
            phasesSchedulers.Add(CoppaItaliaR1);
            phasesSchedulers.Add(CoppaItaliaR2);
            phasesSchedulers.Add(CoppaItaliaR3);
            phasesSchedulers.Add(CoppaItalia8);
            phasesSchedulers.Add(CoppaItaliaQuarterFinals);
            phasesSchedulers.Add(CoppaItaliaSemiFinals);
            phasesSchedulers.Add(CoppaItaliaFinal);
        }

        /// <summary>
        /// Builds the pool of the first two rounds (top 18 of division 3 and all of divisions 2 and
        /// 1, from Year - 1) and appends a simulated ranking of it to the instance without
        /// scheduling matches. Always returns true.
        /// </summary>
        public bool CoppaItaliaQuickScheduling() {
            int backTimeOffset = -1;
            List<TeamId> division3ClubIds = CompetitionSchedulingUtils.GetLeagueDivisionBestClubsIds(this.countryId, inputLeagueType, 3, this.competitionInstance.Year + backTimeOffset, 1, 18);
            List<Team> division2Clubs = CompetitionSchedulingUtils.GetClubsInLeagueDivision(this.countryId, inputLeagueType, 2, this.competitionInstance.Year + backTimeOffset);
            List<Team> division1Clubs = CompetitionSchedulingUtils.GetClubsInLeagueDivision(this.countryId, inputLeagueType, 1, this.competitionInstance.Year + backTimeOffset);
            List<Team> allClubs = new List<Team>();
            allClubs.AddRange(ManagementDataManager.GetInstance().GetTeamsByIds(division3ClubIds, TeamNotFoundReaction.LoadTeamsAsset));
            allClubs.AddRange(division2Clubs);
            allClubs.AddRange(division1Clubs);
            this.competitionInstance.AddToRanking(CompetitionSchedulingUtils.QuickSimulateTeamsRanking(allClubs));
            return true;
        }

        private List <TeamId> QualifiedTeamsR1 {
            get {
                if (qualifiedTeamsR1 == null) {
                    GenerateQualifiedTeamsR1();
                }
                return qualifiedTeamsR1;
            }
        }

        private List <TeamId> QualifiedTeamsR2 {
            get {
                if (qualifiedTeamsR2 == null) {
                    GenerateQualifiedTeamsR2();
                }
                return qualifiedTeamsR2;
            }
        }

        /// <summary>
        /// Needs a previous season, so Year - 1 must be at least 1. List1Group1 gets the top 18 of
        /// division 3 and List2Group1 all of division 2, and then ShuffleAndBalanceLists works on
        /// the two lists.
        /// </summary>
        public bool CoppaItaliaR1(SchedulingData data) {
            int divisionNumber = 3;
            int backTimeOffset = -1;
            int numQualifiedSerieBPerCountry = 22;
            if (competitionInstance.Year + backTimeOffset < 1) {
                return false;
            }

            int year = competitionInstance.Year + backTimeOffset;
            List<Team> clubs2 = CompetitionSchedulingUtils.GetClubsInLeagueDivision(this.countryId, inputLeagueType, divisionNumber - 1, year);
            List<TeamId> bestLeagueClub1 = CompetitionSchedulingUtils.GetLeagueDivisionBestClubsIds(countryId, inputLeagueType, divisionNumber, year, 1, 18);
            List<Team> list1 = data.GetList(ListIdentifier.List1Group1);
            List<Team> list2 = data.GetList(ListIdentifier.List2Group1);
            list1.AddRange(ManagementDataManager.GetInstance().GetTeamsByIds(bestLeagueClub1, TeamNotFoundReaction.LoadTeamsAsset));
            list2.AddRange(clubs2);
            CompetitionSchedulingUtils.ShuffleAndBalanceLists(list1, list2);
            return true;
        }
 
        /// <summary>
        /// Hands the template the phase 1 winners, the previous season's first division and the
        /// counts 9 and 12 as given.
        /// </summary>
        public bool CoppaItaliaR2(SchedulingData data) {
            int inputPhaseNum = 1;
            int divisionNum = 1;
            int numQualifiedSerieAPerCountry = 9;
            int numPromotedPerCountry = 12;
            int backTimeOffset = -1;
            return SchedulingTemplates.DivisionTeamsAndPhaseWinnersToDirectMatches(competitionInstance, data, inputPhaseNum, countryId, inputLeagueType, divisionNum, numQualifiedSerieAPerCountry, numPromotedPerCountry, backTimeOffset);
        }

        public bool CoppaItaliaR3(SchedulingData data) {
            int inputPhaseNum = 2;
            return SchedulingTemplates.StandardKnockoutStage(competitionInstance, data, inputPhaseNum);
        }

        /// <summary>
        /// Round of 16 from phase 3 winners plus division teams, with a count of 1 passed for each
        /// of the two divisions.
        /// </summary>
        public bool CoppaItalia8(SchedulingData data) {
            int inputPhaseNum = 3;
            int numQualifiedSerieAPerCountry = 1;
            int numQualifiedSerieBPerCountry = 1;
            int backTimeOffset = -1;
            return SchedulingTemplates.PhaseWinnersAndSameNumberOfDivisionTeamsToDirectMatches(competitionInstance, data, inputPhaseNum, countryId, inputLeagueType, numQualifiedSerieAPerCountry, numQualifiedSerieBPerCountry, backTimeOffset);
        }

        public bool CoppaItaliaQuarterFinals(SchedulingData data) {
            int inputPhaseNum = 4;
            return SchedulingTemplates.StandardKnockoutStage(competitionInstance, data, inputPhaseNum);
        }

        public bool CoppaItaliaSemiFinals(SchedulingData data) {
            int inputPhaseNum = 5;
            return SchedulingTemplates.StandardKnockoutStage(competitionInstance, data, inputPhaseNum);
        }

        public bool CoppaItaliaFinal(SchedulingData data) {
            int inputPhaseNum = 6;
            return SchedulingTemplates.StandardKnockoutStage(competitionInstance, data, inputPhaseNum);
        }

        public override Competition GenerateInstance(CompetitionInstanceData instanceData) {
            return new CoppaItalia(instanceData);
        }

        /// <summary>
        /// Same pool as the first-round scheduler, top 18 of division 3 followed by all of division
        /// 2, kept as ids so membership can be tested.
        /// </summary>
        private void GenerateQualifiedTeamsR1() {
            int divisionNumber = 3;
            int year = competitionInstance.Year - 1;
            int numQualifiedSerieBPerCountry = 22;
            List<TeamId> clubs2 = CompetitionSchedulingUtils.GetLeagueDivisionBestClubsIds(this.countryId, inputLeagueType, divisionNumber, year, 1, 18);
            List<Team> clubs1 = CompetitionSchedulingUtils.GetClubsInLeagueDivision(this.countryId, inputLeagueType, divisionNumber - 1, year);
            clubs2.AddRange(ManagementDataManager.GetInstance().GetTeamsIds(clubs1));
            this.qualifiedTeamsR1 = clubs2;
        }

        /// <summary>
        /// All first-division clubs of Year - 1, the league entrants named for the second round.
        /// </summary>
        private void GenerateQualifiedTeamsR2() {
            int year = competitionInstance.Year - 1;
            int divisionNumber = 1;
            List<Team> clubs = CompetitionSchedulingUtils.GetClubsInLeagueDivision(this.countryId, this.inputLeagueType, divisionNumber, year);
            this.qualifiedTeamsR2 = ManagementDataManager.GetInstance().GetTeamsIds(clubs);
        }

        /// <summary>
        /// Returns 1 for a first-round entrant, 2 for a second-round entrant and 0 for neither. It
        /// returns -1 when a list is unavailable and the team was not found in the other one.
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
            List <TeamId> qualifiedTeamsR2 = QualifiedTeamsR2;
            if (qualifiedTeamsR2 == null) {
                undefined = true;
            }
            else if (qualifiedTeamsR2.Contains(team.Data.CompleteId)) {
                return 2;
            }
            if (undefined) {
                return -1;
            }
            return 0;
        }

     
    }
}
