/*
 * Creates competition instances for the current season and turns their phases into dated matches.
 * GenerateCompetitionInstances walks every competition definition and looks up or builds the
 * instance that starts in the current year. Building goes through DoGenerateCompetitionInstance,
 * which either quick-simulates a competition whose final week has already passed or leaves it
 * Uninitialized for complete simulation, then registers it with ManagementDataManager and
 * propagates generation to sibling leagues. GenerateMatches later scans every unfinished instance
 * and, for each phase still Uninitialized, gets participants from the scheduler or from the
 * phase's instructions. It then writes round-robin or direct-match fixtures with week and year.
 * Shared state lives in the ManagementDataManager singleton and, for pre-generated competitions,
 * in MatchesGenerationEvaluator.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace FootballManagement
{
    /// <summary>
    /// Holds no state of its own: every method reads and writes through
    /// ManagementDataManager.GetInstance(). Several methods dereference its selected game's
    /// calendar time and its main player, so those must already be set.
    /// </summary>
    public static class MatchesGeneration
    {
        //Generation of competitions chronologically
        public static void GenerateCompetitionInstances()
        {
            ManagementDataManager managementData = ManagementDataManager.GetInstance();
            Dictionary<int, CompetitionDataVersions> competitions = managementData.GetCompetitions();

            foreach (KeyValuePair<int, CompetitionDataVersions> entry in competitions)
            {
                // The version of each competition is picked by the current calendar year, and that
                // same year is used as the start year. Only instances whose first phase falls in
                // the current year are looked up or created here.
                CompetitionData competition = entry.Value.GetCompetitionVersionForFinalYear(managementData.selectedGame.CurrentCalendarTime.year);
                DoGetOrGenerateCompetitionInstanceStartingInYear(competition, managementData.selectedGame.CurrentCalendarTime.year);
            }
        }

        /// <summary>
        /// Unlike the generation pass above, this entry point matches on the year the instance ends
        /// in, not the year it starts in. It returns null when the competition has no instance
        /// ending in that year.
        /// </summary>
        public static CompetitionInstanceData GetOrGenerateCompetitionInstance(CompetitionData competition, int year)
        {
            return DoGetOrGenerateCompetitionInstanceInYear(competition, year);
        }

        /// <summary>
        /// Returns the existing instance whose first phase lies in year, or creates one. Creation
        /// requires that the competition has an instance starting in that year, is scheduled
        /// automatically and is within the main player's scope. If it is outside scope but may be
        /// in scope and NotifyOutOfPossibleScope is set, the player is notified instead and null is
        /// returned.
        /// </summary>
        static CompetitionInstanceData DoGetOrGenerateCompetitionInstanceStartingInYear(CompetitionData competition, int year)
        {
            ManagementDataManager managementData = ManagementDataManager.GetInstance();
            CompetitionInstanceData competitionInstance = managementData.GetCompetitionInstanceByInitialPhaseYear(competition.HashCode, year);
            if (competitionInstance == null)
            {
                if (competition.ShouldHaveAnInstanceStartingInYear(year) && managementData.CompetitionAutomaticallyScheduled(competition))
                {
                    if(managementData.CompetitionIsInPlayerScope(competition, managementData.MainPlayer))
                    {
                        // The instance year is the base year from which phase offsets count, so
                        // the start year is shifted back by the earliest phase offset. With year
                        // 2021 and EarliestPhasesYearOffset 1, the instance is created for 2020.
                        competitionInstance = DoGenerateCompetitionInstance(competition, year - competition.EarliestPhasesYearOffset);
                    } else if(competition.NotifyOutOfPossibleScope && managementData.CompetitionMayBeInPlayerScope(competition, managementData.MainPlayer))
                    {
                        managementData.MainPlayer.AddCompetitionOutOfPossibleScope(competition, year - competition.EarliestPhasesYearOffset);
                    }
                }
                // Null here means nothing was created: the competition does not start this year,
                // is not scheduled automatically, or lies outside the player's scope.
                return competitionInstance;
            }
            else
            {
                return competitionInstance;
            }
        }

        /// <summary>
        /// The same year is used both to find the instance by its final phase and as the base year
        /// of a newly generated one.
        /// </summary>
        static CompetitionInstanceData DoGetOrGenerateCompetitionInstanceInYear(CompetitionData competition, int year)
        {
            ManagementDataManager managementData = ManagementDataManager.GetInstance();
            if (competition.ShouldHaveAnInstanceEndingInYear(year))
            {
                CompetitionInstanceData competitionInstance = managementData.GetCompetitionInstanceByFinalPhaseYear(competition.HashCode, year);
                if (competitionInstance == null)
                {
                    competitionInstance = DoGenerateCompetitionInstance(competition, year);
                }
                return competitionInstance;
            }
            // Reached when the competition has no instance ending in year.
            return null;
        }

        //Some competition's structures may depend on others in the same country and category.
        //For example, first division league classification dictates which teams participate in Champions League or Europe League.
        //In General, every time a competition instance is scheduled this function should be called, so that scheduling
        //of other competitions in the same country and category is triggered.
        static void PropagateCompetitionsInstancesGeneration(CompetitionInstanceData competitionInstance)
        {
            ManagementDataManager managementData = ManagementDataManager.GetInstance();
            //If league is simulated, extra scheduling of other leagues is required
            if(competitionInstance.Simulation == CompetitionInstanceData.SimulationType.Quick && competitionInstance.Competition.MacroType == CompetitionMacroType.League)
            {
                // Leagues of the same country and competition type for the instance's year. The
                // list includes the triggering league itself, which is skipped by comparing
                // hashes.
                List<CompetitionData> leagues = managementData.GetUnsortedLeaguesInCountry(competitionInstance.Competition.CountryId, competitionInstance.Competition.Type, competitionInstance.Year);
                for (int i = 0; i < leagues.Count; i++)
                {
                    CompetitionData league = leagues[i];
                    if(league.HashCode != competitionInstance.CompetitionId)
                    {
                        // Generating a sibling calls this method again for that sibling. Each
                        // generated instance has already been added and initialised in
                        // ManagementDataManager before that happens.
                        DoGetOrGenerateCompetitionInstanceInYear(league, competitionInstance.Year);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new instance with an id made of the competition ID, "_inst_year_" and the year
        /// (for example "CUP" and 2020 give "CUP_inst_year_2020"), and with an empty ranking.
        /// </summary>
        static CompetitionInstanceData DoGenerateCompetitionInstance(CompetitionData competition, int year)
        {
            ManagementDataManager managementData = ManagementDataManager.GetInstance();
            CompetitionInstanceData.CompetitionInstanceDataInfo competitionInfo = new CompetitionInstanceData.CompetitionInstanceDataInfo();
            competitionInfo.competitionId = competition.HashCode;
            competitionInfo.year = year;
            competitionInfo.id = competition.ID + "_inst_year_" + competitionInfo.year;
            competitionInfo.ranking = new List<TeamId>();

            //If competition is in the past simulate it lightly
            WeekOfYear lastWeek = competition.FinalWeek;
            // FinalWeek's year is added to the instance year as an offset: a final week of year 1,
            // week 20 for a 2020 instance becomes week 20 of 2021.
            lastWeek.year += competitionInfo.year;
            bool simulated = false;

            CompetitionInstanceData competitionInstance = null;

            // Only a competition whose final week is already behind the current calendar time is a
            // candidate for quick simulation. Anything ending now or later takes the complete path
            // below.
            if (managementData.selectedGame.CurrentCalendarTime > lastWeek)
            {
                //We can avoid quick simulation by using matches scheduled at matches generation
                Competition generatedCompetition = MatchesGenerationEvaluator.Instance.GetCompetition(competition.HashCode, competition.Version);

                // Without a competition stored in MatchesGenerationEvaluator for this hash and
                // version, a past competition still falls through to complete simulation.
                if (generatedCompetition != null)
                {
                    // The instance is marked Completed and Quick up front, so a scheduler that
                    // supports quick scheduling can resolve it with one QuickSimulate call.
                    competitionInfo.status = CompetitionStatus.Completed;
                    competitionInfo.simulation = CompetitionInstanceData.SimulationType.Quick;
                    competitionInstance = new CompetitionInstanceData(competitionInfo, true);
                    if (competitionInstance.CompetitionScheduler == null)
                    {
                        // Without a scheduler the competition is left for complete simulation below.
                    }
                    else if (competitionInstance.CompetitionScheduler.SupportsQuickScheduling)
                    {
                        competitionInstance.CompetitionScheduler.QuickSimulate();
                    } else
                    {
                        // Otherwise the info is rebuilt as Uninitialized with one empty phase
                        // entry per defined phase. A fresh instance then replaces the one just
                        // created, so QuickSimulationWithPhases schedules every phase from
                        // scratch.
                        competitionInfo.simulation = CompetitionInstanceData.SimulationType.Quick;
                        competitionInfo.status = CompetitionStatus.Uninitialized;
                        competitionInfo.phases = new List<CompetitionInstancePhaseData>();
                        for (int i = 0; i < competition.Phases.Count; i++)
                        {
                            CompetitionInstancePhaseData phase = new CompetitionInstancePhaseData();
                            phase.status = CompetitionStatus.Uninitialized;
                            phase.groups = new List<CompetitionInstanceGroup>();
                            competitionInfo.phases.Add(phase);
                        }
                        competitionInstance = new CompetitionInstanceData(competitionInfo, true);

                        // This branch is only reached with a non-null scheduler, which
                        // QuickSimulationWithPhases calls without checking.
                        QuickSimulationWithPhases(competitionInstance);
                    }

                    // The quick branches count as simulated only when the instance has a
                    // scheduler. A null scheduler leaves simulated false, so the block below
                    // replaces the instance.
                    simulated = competitionInstance.CompetitionScheduler != null;
                }
            }
            if (!simulated)
            {
                //If competition is in the future load without any data. Matches generation function
                //will make the competition be simulated
                competitionInfo.simulation = CompetitionInstanceData.SimulationType.Complete;
                competitionInfo.status = CompetitionStatus.Uninitialized;
                // Creates one Uninitialized phase entry with no groups per phase definition, so
                // GenerateMatches will pick up every phase.
                competitionInfo.phases = new List<CompetitionInstancePhaseData>();
                for (int i = 0; i < competition.Phases.Count; i++)
                {
                    CompetitionInstancePhaseData phase = new CompetitionInstancePhaseData();
                    phase.status = CompetitionStatus.Uninitialized;
                    phase.groups = new List<CompetitionInstanceGroup>();
                    competitionInfo.phases.Add(phase);
                }
                competitionInstance = new CompetitionInstanceData(competitionInfo, true);
            }

            // The instance is stored and initialised before propagation, so sibling generation
            // triggered next already finds it registered.
            managementData.competitionsInstancesSaver.Add(competitionInstance);
            managementData.InitCompetition(competitionInstance);
            PropagateCompetitionsInstancesGeneration(competitionInstance);

            return competitionInstance;
        }

        //Early implementation of quick simulation, not using CompetitionScheduler.
        //Kept in case it is needed to cover more cases during its implementation in CompetitionScheduler
        static void QuickSimulationWithPhases(CompetitionInstanceData competInst)
        {
            List<CompetitionInstancePhaseData> statusPhases = new List<CompetitionInstancePhaseData>();
            CompetitionData competition = competInst.Competition;
            // statusPhases is a working list filled from the instance. Updated entries are written
            // back into it and pushed to the instance through ApplyDataNoOutcomes with 1-based
            // phase numbers.
            competInst.GetPhases(ref statusPhases);

            // Passes repeat until the instance reports Completed. Each pass retries every phase
            // still Uninitialized, so a phase whose participants depend on an earlier phase's
            // results can succeed on a later pass.
            while (competInst.Status != CompetitionStatus.Completed)
            {
                for (int i = 0; i < statusPhases.Count; i++)
                {
                    CompetitionInstancePhaseData phaseStatus = statusPhases[i];
                    if (phaseStatus.status == CompetitionStatus.Uninitialized)
                    {
                        CompetitionPhaseData phase = competition.Phases[i];
                        SchedulingData schedulingInfo = new SchedulingData();
                        bool failed = false;

                        // Schedule takes the 1-based phase number and fills schedulingInfo.Groups
                        // with that phase's participants.
                        failed = !competInst.CompetitionScheduler.Schedule(i + 1, schedulingInfo);

                        // A phase that fails to schedule stays Uninitialized and is retried on the
                        // next pass.
                        if (!failed)
                        {
                            if (competInst.Status == CompetitionStatus.Uninitialized)
                            {
                                competInst.Status = CompetitionStatus.Running;
                            }
                            phaseStatus.groups = new List<CompetitionInstanceGroup>();
                            // The phase is marked Completed immediately, since quick simulation
                            // produces results without matches.
                            phaseStatus.status = CompetitionStatus.Completed;
                            statusPhases[i] = phaseStatus;

                            // Round-robin groups use only their first team list. They get a
                            // ranking in the order returned by QuickSimulateTeamsRanking, with
                            // score 0 for every team.
                            if (phase.type == CompetitionPhaseType.RoundRobin)
                            {
                                for (int j = 0; j < schedulingInfo.Groups.Count; j++)
                                {
                                    CompetitionInstanceGroup group = new CompetitionInstanceGroup();
                                    List<Team> groupParticipants = schedulingInfo.Groups[j][0];
                                    List<Team> positions = CompetitionSchedulingUtils.QuickSimulateTeamsRanking(groupParticipants);
                                    List<RankingData> ranking = new List<RankingData>();
                                    for (int k = 0; k < positions.Count; k++)
                                    {
                                        RankingData teamRanking = new RankingData();
                                        teamRanking.teamId = positions[k].Data.CompleteId;
                                        teamRanking.score = 0;
                                        ranking.Add(teamRanking);
                                    }
                                    group.ranking = ranking;

                                    phaseStatus.groups.Add(group);
                                    statusPhases[i] = phaseStatus;
                                    // Applied after each group, so the instance sees all groups
                                    // added so far.
                                    competInst.ApplyDataNoOutcomes(phaseStatus, i + 1);
                                }
                            } else if(phase.type == CompetitionPhaseType.DirectMatches)
                            {
                                for (int j = 0; j < schedulingInfo.Groups.Count; j++)
                                {
                                    CompetitionInstanceGroup group = new CompetitionInstanceGroup();
                                    List<Team> headTeams = schedulingInfo.Groups[j][0];
                                    List<Team> visitorTeams = schedulingInfo.Groups[j][1];

                                    // Direct-match groups pair the head list with the visitor list
                                    // and keep only winner and loser ids, with no match data.
                                    CompetitionSchedulingUtils.QuickSimulateDirectMatches(headTeams, visitorTeams, out group.winnerIds, out group.loosersIds);

                                    phaseStatus.groups.Add(group);
                                    statusPhases[i] = phaseStatus;
                                    competInst.ApplyDataNoOutcomes(phaseStatus, i + 1);
                                }
                            }
                        }
                    }
                }
            }
        }

        //Will generate matches for competitions that need a complete simulation
        public static void GenerateMatches()
        {
            ManagementDataManager managementData = ManagementDataManager.GetInstance();

            // Both lists are reused across instances: GetPhases refills curPhases for each
            // instance, and teamsParticipants is cleared for each phase that schedules.
            List<CompetitionInstancePhaseData> curPhases = new List<CompetitionInstancePhaseData>();
            List<Team> teamsParticipants = new List<Team>();

            foreach (KeyValuePair<int, CompetitionInstanceData> entry in managementData.GetCompetitionsInstances())
            {
                CompetitionInstanceData competInst = entry.Value;
                // Completed instances are skipped, including quick-simulated ones marked
                // Completed. For the others, every Uninitialized phase is tried in index order
                // within the same call.
                if (competInst.Status != CompetitionStatus.Completed)
                {
                    CompetitionData competition = competInst.Competition;
                    competInst.GetPhases(ref curPhases);
                    for (int i = 0; i < curPhases.Count; i++)         //A competition has several phases. Each one can be a level in a knockout competition, a final, a league, etc.
                    {
                        CompetitionInstancePhaseData phase = curPhases[i];
                        if (phase.status == CompetitionStatus.Uninitialized)
                        {
                            CompetitionPhaseData phaseData = competition.Phases[i]; //Phase dependent of the competition definition
                            SchedulingData schedulingInfo = new SchedulingData();
                            bool failed = false;

                            // A scheduler takes precedence. Otherwise the phase's scheduling
                            // instructions run in order, and the first one that returns false
                            // stops the phase.
                            if(competInst.CompetitionScheduler != null)
                            {
                                failed = !competInst.CompetitionScheduler.Schedule(i + 1, schedulingInfo);
                            } else { 
                                for (int j = 0; j < phaseData.schedule.Count; j++)
                                {
                                    CompSchedulingInstruction instrution = phaseData.schedule[j];
                                    //When scheduling matches is needed to know the group (RoundRobin) or the teams participants
                                    //(references or group numbers) for some competitions phases. For example, to know teams
                                    //participants need to know teams won in another phase that precedes it.
                                    bool ret = instrution.Execute(competInst, schedulingInfo);
                                    if (!ret)
                                    {
                                        failed = true;
                                        break;
                                    }
                                }
                            }

                            // A failed phase stays Uninitialized and is tried again on the next
                            // call of GenerateMatches.
                            if (!failed)
                            {
                                teamsParticipants.Clear();

                                // The phase is marked Running and applied before its groups are
                                // built. The instance moves from Uninitialized to Running on its
                                // first scheduled phase.
                                phase.status = CompetitionStatus.Running;
                                curPhases[i] = phase;
                                entry.Value.ApplyDataNoOutcomesNoUpdateStatus(phase, i + 1);
                                if (competInst.Status == CompetitionStatus.Uninitialized)
                                {
                                    competInst.Status = CompetitionStatus.Running;
                                }

                                phase.groups = new List<CompetitionInstanceGroup>();
                                if (phaseData.type == CompetitionPhaseType.RoundRobin)
                                {
                                    for (int j = 0; j < schedulingInfo.Groups.Count; j++)
                                    {
                                        CompetitionInstanceGroup group = new CompetitionInstanceGroup();
                                        List<MatchData> matches = new List<MatchData>();
                                        // Only the first list of a round-robin group holds
                                        // participants. RoundRobin.ScheduleSingleLeg returns one
                                        // list of pairings per matchday, using 1-based positions
                                        // into this list.
                                        List<Team> groupParticipants = schedulingInfo.Groups[j][0];

                                        //Calclulate matches for RoundRobin schemes, once we know participants
                                        List<List<RoundRobin.MatchStructure>> matchesStructure = RoundRobin.ScheduleSingleLeg(groupParticipants.Count);
                                        teamsParticipants.AddRange(groupParticipants);
                                        for (int k = 0; k < matchesStructure.Count; k++)
                                        {
                                            List<RoundRobin.MatchStructure> weekMatchesStructure = matchesStructure[k];
                                            for (int l = 0; l < weekMatchesStructure.Count; l++)
                                            {
                                                RoundRobin.MatchStructure matchStructure = weekMatchesStructure[l];
                                                MatchData match = new MatchData();
                                                match.penaltyGoalsHomeTeam = -1;
                                                match.penaltyGoalsAwayTeam = -1;
                                                match.homeTeamId = groupParticipants[matchStructure.homeCompetitor-1].Data.CompleteId;
                                                match.awayTeamId = groupParticipants[matchStructure.awayCompetitor-1].Data.CompleteId;
                                                match.calendarTime = new WeekOfYear();

                                                // Matchday k lands on firstLegWeek +
                                                // k*(1+firstLegSpace), and weeks past 52 roll into
                                                // later years. For firstLegWeek 50, space 0 and k 4
                                                // this gives 54, so numYears = 53/52 = 1 and week =
                                                // (53%52)+1 = 2, which is week 2 of
                                                // Year+yearsOffset+1.
                                                int firstWeek = phaseData.firstLegWeek + (k * (1 + phaseData.firstLegSpace));
                                                int numYears = (firstWeek - 1) / 52;
                                                int targetYear = competInst.Year + phaseData.yearsOffset + numYears;
                                                firstWeek = ((firstWeek - 1) % 52) + 1;


                                                match.calendarTime.year = targetYear;
                                                match.calendarTime.week = firstWeek;
                                                match.open = true;
                                                match.leg = CompetitionLeg.First;
                                                matches.Add(match);
                                            }
                                        }

                                        // The second leg replays the same pairings with home and
                                        // away swapped, starting at secondLegWeek with
                                        // secondLegSpace between matchdays and the same year
                                        // roll-over.
                                        if(phaseData.legs == CompetitionPhaseLegs.Two)
                                        {
                                            for (int k = 0; k < matchesStructure.Count; k++)
                                            {
                                                List<RoundRobin.MatchStructure> weekMatchesStructure = matchesStructure[k];
                                                for (int l = 0; l < weekMatchesStructure.Count; l++)
                                                {
                                                    RoundRobin.MatchStructure matchStructure = weekMatchesStructure[l];
                                                    MatchData match = new MatchData();
                                                    match.penaltyGoalsHomeTeam = -1;
                                                    match.penaltyGoalsAwayTeam = -1;
                                                    match.homeTeamId = groupParticipants[matchStructure.awayCompetitor - 1].Data.CompleteId;
                                                    match.awayTeamId = groupParticipants[matchStructure.homeCompetitor - 1].Data.CompleteId;
                                                    match.calendarTime = new WeekOfYear();

                                                    int secondWeek = phaseData.secondLegWeek + (k * (1 + phaseData.secondLegSpace));
                                                    int numYears = (secondWeek - 1) / 52;
                                                    int targetYear = competInst.Year + phaseData.yearsOffset + numYears;
                                                    secondWeek = ((secondWeek - 1) % 52) + 1;

                                                    match.calendarTime.year = targetYear;
                                                    match.calendarTime.week = secondWeek;
                                                    match.open = true;
                                                    match.leg = CompetitionLeg.Second;
                                                    matches.Add(match);
                                                }
                                            }
                                        }

                                        // The group is first applied with its matches.
                                        // InitializePhaseRanking is then called for phase i+1,
                                        // group j+1, and the returned ranking is stored in the
                                        // same group and applied again.
                                        group.matches = matches;
                                        phase.groups.Add(group);
                                        curPhases[i] = phase;
                                        entry.Value.ApplyDataNoOutcomesNoUpdateStatus(phase, i + 1);
                                        List<RankingData> emptyRanking = entry.Value.InitializePhaseRanking(i + 1, j + 1);
                                        group.ranking = emptyRanking;
                                        phase.groups[j] = group;
                                        curPhases[i] = phase;
                                        entry.Value.ApplyDataNoOutcomesNoUpdateStatus(phase, i + 1);
                                    }
                                } else if(phaseData.type == CompetitionPhaseType.DirectMatches)
                                {
                                    // Direct-match groups hold two team lists whose entries at the
                                    // same index meet. The count of the home list sets the number
                                    // of ties.
                                    for (int j = 0; j < schedulingInfo.Groups.Count; j++)
                                    {
                                        CompetitionInstanceGroup group = new CompetitionInstanceGroup();
                                        teamsParticipants.AddRange(schedulingInfo.Groups[j][0]);
                                        teamsParticipants.AddRange(schedulingInfo.Groups[j][1]);

                                        List<MatchData> matches = new List<MatchData>();
                                        for (int k = 0; k < schedulingInfo.Groups[j][0].Count; k++)
                                        {
                                            MatchData match = new MatchData();
                                            match.penaltyGoalsHomeTeam = -1;
                                            match.penaltyGoalsAwayTeam = -1;
                                            match.homeTeamId = schedulingInfo.Groups[j][0][k].Data.CompleteId;
                                            match.awayTeamId = schedulingInfo.Groups[j][1][k].Data.CompleteId;
                                            match.calendarTime = new WeekOfYear();

                                            // All first-leg ties share firstLegWeek, with the same
                                            // 52-week roll-over: week 55 becomes week 3 of the
                                            // following year.
                                            int firstWeek = phaseData.firstLegWeek;
                                            int numYears = (firstWeek - 1) / 52;
                                            int targetYear = competInst.Year + phaseData.yearsOffset + numYears;
                                            firstWeek = ((firstWeek - 1) % 52) + 1;


                                            match.calendarTime.year = targetYear;
                                            match.calendarTime.week = firstWeek;
                                            match.open = true;
                                            match.leg = CompetitionLeg.First;
                                            matches.Add(match);
                                        }
                                        // Second legs swap home and away, and all of them fall in
                                        // secondLegWeek.
                                        if (phaseData.legs == CompetitionPhaseLegs.Two)
                                        {
                                            for (int k = 0; k < schedulingInfo.Groups[j][0].Count; k++)
                                            {
                                                MatchData match = new MatchData();
                                                match.penaltyGoalsHomeTeam = -1;
                                                match.penaltyGoalsAwayTeam = -1;
                                                match.homeTeamId = schedulingInfo.Groups[j][1][k].Data.CompleteId;
                                                match.awayTeamId = schedulingInfo.Groups[j][0][k].Data.CompleteId;
                                                match.calendarTime = new WeekOfYear();

                                                int firstWeek = phaseData.secondLegWeek;
                                                int numYears = (firstWeek - 1) / 52;
                                                int targetYear = competInst.Year + phaseData.yearsOffset + numYears;
                                                firstWeek = ((firstWeek - 1) % 52) + 1;


                                                match.calendarTime.year = targetYear;
                                                match.calendarTime.week = firstWeek;
                                                match.open = true;
                                                match.leg = CompetitionLeg.Second;
                                                matches.Add(match);
                                            }
                                        }

                                        group.matches = matches;
                                        phase.groups.Add(group);
                                        curPhases[i] = phase;
                                        entry.Value.ApplyDataNoOutcomesNoUpdateStatus(phase, i + 1);
                                    }
                                }


                                // All teams of every group in this phase are registered for the
                                // instance once the phase has been scheduled.
                                ManagementDataManager.GetInstance().RegisterTeamsForCompetitionInstance(teamsParticipants, competInst);
                            }
                        }
                    }
                }
            }
        }
    }
}
