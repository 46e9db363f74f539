/*
 * Builds a country's club cup: a two-leg round-robin group stage, then single-match knockout
 * rounds, two-leg semi-finals and a one-match final. Init sizes the cup from the country's league
 * data by summing the clubs of divisions 1 and 2 plus two clubs per division-3 league. That total
 * picks both the number of groups and how many knockout rounds are registered before the
 * semi-finals. The registered schedulers fill each phase at run time from the previous season's
 * leagues and from earlier phase results. GenerateCompetitionDataInfo writes the matching static
 * descriptor, and SpaceOutPhases spreads its weeks over the season; both follow
 * semiFinalsPhaseNumber, so the phase lists line up.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FootballManagement
{
	//Cup nationwide stuff

	//This cup will accept promoted teams from lower divisions, reaching levels from semis to some groups
	public class NationalCup : Competition
	{
		//Members
		private string countryFullId;
		/// <summary>
		/// Numeric country id used in every league lookup; the string constructor derives it as the
		/// hash code of the full id, the other constructors take it as given.
		/// </summary>
		private int countryId;
		/// <summary>
		/// Phase number of the semi-finals, counting the group stage as phase 1; it is 2, 3, 4 or
		/// 5, and the phase number of every knockout round is derived from it.
		/// </summary>
		private int semiFinalsPhaseNumber;
		private int numTeams;
		/// <summary>
		/// Group count of the opening stage: 16, 8, 4 or 2, chosen by the team total in Init.
		/// </summary>
		private int numGroupsInPhase1;
		/// <summary>
		/// Largest group size: the team total divided by the group count, rounded up.
		/// </summary>
		private int maxNumTeamsPerGroupInPhase1;
        private CompetitionType inputLeagueType = CompetitionType.League;
		private int inputLowerDivisionNumber = 3;
		private int inputMidDivisionNumber = 2;
		private int inputTopDivisionNumber = 1;
		/// <summary>
		/// Number of division-3 leagues found by Init; each sends numLowerDivisionClubsPerLeague
		/// clubs into the cup.
		/// </summary>
		private int numLowerDivisionLeagues;
		private int numLowerDivisionClubsPerLeague = 2;
		/// <summary>
		/// Version passed to the league lookups in Init; the string constructor leaves it at 0.
		/// </summary>
		private int version;



		//Constructors
		public NationalCup(string countryId)
		{
			// version keeps its default of 0 here, so Init queries leagues with version 0.
			countryFullId = countryId;
            this.countryId = countryFullId.GetHashCode();
			Init();
		}

		//Constructors
		public NationalCup(int countryId, int version)
		{
            // The Country is looked up only to recover its full string id, which later forms the
            // competition id.
            ManagementDataManager man = ManagementDataManager.GetInstance();
            Country country = man.GetCountryById(countryId);
            countryFullId = country.Data.ID;
            this.countryId = countryId;
            this.version = version;
			Init();
		}

		//Constructors
		public NationalCup(int countryId, int version, CompetitionInstanceData instanceData)
		{
            this.competitionInstance = instanceData;

		    ManagementDataManager man = ManagementDataManager.GetInstance();
		    Country country = man.GetCountryById(countryId);
		    countryFullId = country.Data.ID;
		    this.countryId = countryId;
		    this.version = version;
		    Init();
		}

        public NationalCup(CompetitionData data)
            : this(data.CountryId, data.Version)
        {
           
        }

		/// <summary>
		/// Registers the quick-scheduling delegate and the phase schedulers in phase order: group
		/// stage first, then the knockout rounds chosen below, then semi-finals and final.
		/// </summary>
		private void Init()
		{
			quickScheduling = NationalCupQuickScheduling;
			phasesSchedulers.Add(NationalCupGroupStage);

		    // The total comes from configured league sizes, not from actual clubs; for example
		    // leagues of 20 and 22 in divisions 1 and 2 plus four division-3 leagues give 20 + 22
		    // + 4 × 2 = 50.
		    numTeams = 0;
            ManagementDataManager man = ManagementDataManager.GetInstance();
            List<CompetitionData> topLeagues = man.GetLeaguesByCountryDivisionNumberWithVersionNumber(countryId,
                inputTopDivisionNumber, inputLeagueType, version);
            for (int i = 0; i < topLeagues.Count; i++)
			{
                CompetitionData league = topLeagues[i];
                numTeams += league.NumTeams;
			}
            List<CompetitionData> midLeagues = man.GetLeaguesByCountryDivisionNumberWithVersionNumber(countryId,
                inputMidDivisionNumber, inputLeagueType, version);
			for (int i = 0; i < midLeagues.Count; i++)
			{
			    CompetitionData league = midLeagues[i];
                numTeams += league.NumTeams;
			}
            List<CompetitionData> lowLeagues = man.GetLeaguesByCountryDivisionNumberWithVersionNumber(countryId,
                inputLowerDivisionNumber, inputLeagueType, version);
            numLowerDivisionLeagues = lowLeagues.Count;
			numTeams += numLowerDivisionLeagues * numLowerDivisionClubsPerLeague;

            // Each group sends two teams on, so groups × 2 is the field of the first knockout
            // round: 16 groups give 32 for the 16th-finals, 8 give 16, 4 give 8 for the
            // quarter-finals and 2 give 4 straight into the semi-finals.
            if (numTeams >= 64)
            {
                semiFinalsPhaseNumber = 5;
                phasesSchedulers.Add(NationalCup16);
                phasesSchedulers.Add(NationalCup8);
                phasesSchedulers.Add(NationalCupQuarterFinals);
                numGroupsInPhase1 = 16;
            }
			else
			if (numTeams >= 32)
			{
			    semiFinalsPhaseNumber = 4;
                phasesSchedulers.Add(NationalCup8);
                phasesSchedulers.Add(NationalCupQuarterFinals);
				numGroupsInPhase1 = 8;
			}
            else
            if (numTeams >= 16)
            {
                phasesSchedulers.Add(NationalCupQuarterFinals);
                semiFinalsPhaseNumber = 3;
                numGroupsInPhase1 = 4;
            }
            else
            {
                semiFinalsPhaseNumber = 2;
                numGroupsInPhase1 = 2;
            }

			phasesSchedulers.Add(NationalCupSemiFinals);
			phasesSchedulers.Add(NationalCupFinal);

			// The cast to float keeps the division from truncating before rounding up; 50 teams in
			// 8 groups give ceil(6.25) = 7.
			maxNumTeamsPerGroupInPhase1 = Mathf.CeilToInt(numTeams / (float)numGroupsInPhase1);
		}

		/// <summary>
		/// Ranks the clubs of divisions 1 and 2 from the previous year (Year - 1) without
		/// scheduling matches; division-3 clubs are not part of this path.
		/// </summary>
		public bool NationalCupQuickScheduling()
		{
            int topLeagueInputCompetitionsOffset = -1;
            List<Team> teams = CompetitionSchedulingUtils.GetClubsInLeagueDivision(countryId, inputLeagueType,
                inputTopDivisionNumber, competitionInstance.Year + topLeagueInputCompetitionsOffset);
            teams.AddRange(CompetitionSchedulingUtils.GetClubsInLeagueDivision(countryId, inputLeagueType,
                inputMidDivisionNumber, competitionInstance.Year + topLeagueInputCompetitionsOffset));
            competitionInstance.AddToRanking(CompetitionSchedulingUtils.QuickSimulateTeamsRanking(teams));
			return true;
		}

        /// <summary>
        /// Returns 1 when the team played in division 1 in the previous year, -1 when that division
        /// has no clubs for that year, and 0 otherwise.
        /// </summary>
        public override int TeamQualifies(Team team)
        {
            int inputCompetitionsYearOffset = -1;
            List<Team> teams = CompetitionSchedulingUtils.GetClubsInLeagueDivision(countryId, inputLeagueType,
                inputTopDivisionNumber, competitionInstance.Year + inputCompetitionsYearOffset);
            for (int i = 0; i < teams.Count; i++)
            {
                Team teamInLeague = teams[i];
                if (teamInLeague.Data.CompleteId == team.Data.CompleteId)
                    return 1;
            }

            // Reached only after no match was found, so an empty list yields -1 rather than 0.
            if (teams.Count == 0)
                return -1;

            return 0;
        }

		/// <summary>
		/// Splits the previous season's clubs into numGroupsInPhase1 groups, spreading division-1
		/// clubs evenly and filling the rest with division-2 clubs and the best division-3 clubs.
		/// </summary>
		public bool NationalCupGroupStage(SchedulingData data)
		{
            int topLeagueInputCompetitionsOffset = -1;

            // With no earlier season (Year - 1 below 1) there are no league results to draw from,
            // so the phase is not scheduled.
            if ((competitionInstance.Year + topLeagueInputCompetitionsOffset) < 1)
                return false;
			
			List<Team> teamsTop = CompetitionSchedulingUtils.GetClubsInLeagueDivision(countryId, inputLeagueType,
                inputTopDivisionNumber, competitionInstance.Year + topLeagueInputCompetitionsOffset);
			List<Team> teamsMid = CompetitionSchedulingUtils.GetClubsInLeagueDivision(countryId, inputLeagueType,
                inputMidDivisionNumber, competitionInstance.Year + topLeagueInputCompetitionsOffset);
            // Only ids come back for division 3, numLowerDivisionLeagues ×
            // numLowerDivisionClubsPerLeague of them requested, so they are loaded as Team objects
            // further down.
            List<TeamId> teamsLowIds = CompetitionSchedulingUtils.GetLeagueDivisionBestClubsIds(countryId, inputLeagueType,
                inputLowerDivisionNumber, competitionInstance.Year + topLeagueInputCompetitionsOffset, 1, numLowerDivisionLeagues * numLowerDivisionClubsPerLeague);

            int totalNumTeams = teamsTop.Count + teamsMid.Count + teamsLowIds.Count;

			// The first remainder groups get one extra club; with 50 teams in 8 groups the average
			// is 6 and the remainder 2, so groups 1 and 2 hold 7 and the other six hold 6.
			int numGroups = numGroupsInPhase1;
            int averageNumTeamsPerGroup = totalNumTeams / numGroups;
			int remainder = totalNumTeams - averageNumTeamsPerGroup * numGroups;
			int groupsWithBonusTeam = remainder;

            List<List<Team>> teamListByDivision = new List<List<Team>>();
			// These are the same list objects as above, so teamsMid itself gains the division-3
			// clubs and the moves below change the lists in place.
			List<Team> topTeams = teamsTop;
			List<Team> midTeams = teamsMid;
		    midTeams.AddRange(ManagementDataManager.GetInstance().GetTeamsByIds(teamsLowIds, TeamNotFoundReaction.LoadTeamsAsset));
			//If top and mid divisions teams dont give complete groups, fill with best lower division teams
			if (topTeams.Count%numGroups != 0)
			{
				// Shuffling first makes the clubs moved into the top pot a random pick among the
				// division-2 and division-3 clubs.
				midTeams.Shuffle();
				// Tops the top pot up to the next multiple of the group count, capped by the mid
				// clubs available: 20 top clubs in 8 groups need 8 - 20 % 8 = 4 more, making 24.
				int numLowTeamsToRedirect = Mathf.Min((numGroups - topTeams.Count%numGroups), midTeams.Count);
				topTeams.AddRange(midTeams.GetRange(0, numLowTeamsToRedirect));
				midTeams.RemoveRange(0, numLowTeamsToRedirect);
			}
			// Shuffled again so each club's group is random within its pot.
			topTeams.Shuffle();
			midTeams.Shuffle();
            teamListByDivision.Add(topTeams);
            teamListByDivision.Add(midTeams);

            // Every group gets the same number of top clubs and the mid share makes up the
            // average: 24 top clubs with an average of 6 in 8 groups give 3 top and 3 mid, plus
            // one extra mid club in each bonus group, using 2 × 4 + 6 × 3 = 26 mid clubs.
            int topGroupSize = topTeams.Count / numGroups;
            int midGroupSize = averageNumTeamsPerGroup - topGroupSize;

			//Populate groups
            int nextTopTeamIndex = 0;
            int nextMidTeamIndex = 0;
            // Groups are numbered from 1; the two cursors walk through the shuffled pots, so each
            // club is placed once.
            for (int i = 1; i <= numGroups; i++)
            {
                ListIdentifier listIdentifier = new ListIdentifier(SchedulingListType.Final, i, 1);
                List<Team> groupList = data.GetList(listIdentifier);
                int numTopTeamsInThisGroup = topGroupSize;
                int numMidTeamsInThisGroup;
                if (i <= groupsWithBonusTeam)
                {
                    numMidTeamsInThisGroup = midGroupSize + 1;
                    //If its the case that there arent enough mid teams, add extra top teams to group
                    if (midTeams.Count < (nextMidTeamIndex + numMidTeamsInThisGroup))
                    {
                        // Takes the mid clubs that remain and covers the gap with extra top clubs,
                        // keeping the group size; for example needing 4 mid clubs with 2 left adds
                        // 2 top clubs.
                        numTopTeamsInThisGroup += numMidTeamsInThisGroup - midTeams.Count + nextMidTeamIndex;
                        numMidTeamsInThisGroup = midTeams.Count - nextMidTeamIndex;
                    }
                }
                else
                {
                    numMidTeamsInThisGroup = midGroupSize;
                }

                // List.GetRange throws when fewer clubs remain than requested, so the sizes
                // computed above have to fit both pots.
                List<Team> topTeamsInThisGroup = topTeams.GetRange(nextTopTeamIndex, numTopTeamsInThisGroup);
                groupList.AddRange(topTeamsInThisGroup);
                nextTopTeamIndex += numTopTeamsInThisGroup;
                List<Team> midTeamsInThisGroup = midTeams.GetRange(nextMidTeamIndex, numMidTeamsInThisGroup);
                nextMidTeamIndex += numMidTeamsInThisGroup;
                groupList.AddRange(midTeamsInThisGroup);
            }
			return true;
		}

        /// <summary>
        /// Each round's phase number is counted back from the semi-finals: with semi-finals at
        /// phase 5 the 16th-finals are phase 2, eighth-finals 3, quarter-finals 4 and the final 6.
        /// </summary>
        public bool NationalCup16(SchedulingData data)
        {
            return NationalCupKnockoutPhase(data, semiFinalsPhaseNumber - 3);
        }

        public bool NationalCup8(SchedulingData data)
        {
            return NationalCupKnockoutPhase(data, semiFinalsPhaseNumber - 2);
        }

        public bool NationalCupQuarterFinals(SchedulingData data)
        {
            return NationalCupKnockoutPhase(data, semiFinalsPhaseNumber - 1);
        }

        public bool NationalCupSemiFinals(SchedulingData data)
        {
            return NationalCupKnockoutPhase(data, semiFinalsPhaseNumber);
        }

        public bool NationalCupFinal(SchedulingData data)
        {
            return NationalCupKnockoutPhase(data, semiFinalsPhaseNumber + 1);
        }

        /// <summary>
        /// Schedules phase phaseNum from phase phaseNum - 1 and returns false until that phase is
        /// completed. Phase 2 always follows the group stage, so it is built from group winners
        /// paired by group order; later phases use the standard knockout template on the previous
        /// round.
        /// </summary>
        public bool NationalCupKnockoutPhase(SchedulingData data, int phaseNum)
        {
            int inputPhaseNum = phaseNum - 1;
            //Check if latest phase was completed
            if (competitionInstance.GetPhase(inputPhaseNum).status != CompetitionStatus.Completed)
                return false;

            if (phaseNum == 2)
                return SchedulingTemplates.WinnersInRoundRobinGroupsToDirectMatchesPairingByGroupsOrder(
                    competitionInstance, data, inputPhaseNum, phaseNum);

            return SchedulingTemplates.StandardKnockoutStage(
                competitionInstance, data, inputPhaseNum);
		}

		public CompetitionData GenerateCompetitionData()
		{
            return new CompetitionData(GenerateCompetitionDataInfo());
		}

		/// <summary>
		/// Builds the static descriptor: fixed series fields, then one phase entry for each
		/// scheduler registered in Init, in the same order, after which SpaceOutPhases rewrites the
		/// weeks of every phase.
		/// </summary>
		public CompetitionData.CompetitionDataInfo GenerateCompetitionDataInfo()
		{
			CompetitionData.CompetitionDataInfo data;
			data = new CompetitionData.CompetitionDataInfo();

			//Series data
			data.id = "NationalCup" + countryFullId;

		    //If it exists new version of this competition, write down its prestige
            CompetitionData oldComp = ManagementDataManager.GetInstance().GetCompetitionByIdLatestVersion(data.id.GetHashCode());
		    if (oldComp == null)
                Debug.Log("Can't find comp. id " + data.id);
            data.groups = new List<string>();
			data.template = this.GetType().Name;
			data.countryFullId = countryFullId;
			data.countryId = countryId;
			data.level = 1;
			data.inputCompetitionsOffset = -1;

            Country country = ManagementDataManager.GetInstance().GetCountryById(countryId);
		    data.name = country.Data.Name + " Cup";

			data.numDirectPromotion = 0;
			data.numDirectRelegation = 0;
			data.numPlayoffPromotion = 0;
			data.numPlayoutRelegation = 0;
			data.numPotetialWinners = 0;
			data.numWinners = 1;
			data.numLaterPlayoffPromotion = 0;
			data.numLaterPlayoutRelegation = 0;
			data.playoffNumTeams = 0;
			data.playoutNumTeams = 0;
			data.type = CompetitionType.NationalClubsCup;

		    if (oldComp != null)
		        data.prestige = oldComp.Prestige;
            else
                data.prestige = 0;

			data.version = 2;
			data.yearsOffset = 0;
			data.yearsFrequency = 1;

			data.rankingTieSolutionSteps = RankingTieSolution.GetAvulsaSolutionSteps();

			data.numTeams = numTeams;

			//Phases
			data.phases = new List<CompetitionPhaseData>();

			CompetitionPhaseData currentPhase;
			CompetitionPhaseData lastPhase;

			currentPhase = new CompetitionPhaseData();
			currentPhase.type = CompetitionPhaseType.RoundRobin;
			// Group-stage losers rank just below the losers of the first knockout round: with
			// semi-finals at phase 4 they get rank 6, one below the eighth-final losers' 5.
			currentPhase.loosersRankOrder = semiFinalsPhaseNumber + 2;
			currentPhase.extratime = false;
			currentPhase.penalties = false;
			currentPhase.firstLegWeek = 7;
            // Provisional weeks with one round per opponent in each leg, so 7 teams per group
            // start the second leg at week 7 + 6 = 13; SpaceOutPhases replaces both values.
            currentPhase.secondLegWeek = currentPhase.firstLegWeek + (maxNumTeamsPerGroupInPhase1 - 1);
			currentPhase.legs = CompetitionPhaseLegs.Two;
			currentPhase.maxNumTeamsPerGroup = maxNumTeamsPerGroupInPhase1;
			currentPhase.name = "Group Stage";
			currentPhase.numWinnersPerGroup = 2;
			currentPhase.outcome = CompetitionPhaseOutcome.Normal;
			currentPhase.rankingTieSolutionType = RankingTieSolutionType.Avulsa;
			data.phases.Add(currentPhase);
			lastPhase = currentPhase;

			// The optional rounds follow the same semiFinalsPhaseNumber thresholds Init used to
			// register schedulers, so both phase lists have the same length and order.
			if (semiFinalsPhaseNumber >= 5)
			{
				currentPhase = new CompetitionPhaseData();
				currentPhase.type = CompetitionPhaseType.DirectMatches;
				currentPhase.loosersRankOrder = 6;
				currentPhase.extratime = true;
				currentPhase.penalties = true;
				// Chains after the previous phase's last match week; SpaceOutPhases overwrites
				// this start too.
				currentPhase.firstLegWeek = lastPhase.LastMatchesWeekWithoutYearOffset+1;
				currentPhase.legs = CompetitionPhaseLegs.One;
				currentPhase.name = "16th-finals";
				currentPhase.outcome = CompetitionPhaseOutcome.Normal;
				currentPhase.rankingTieSolutionType = RankingTieSolutionType.Avulsa;
				data.phases.Add(currentPhase);
				lastPhase = currentPhase;
			}

			if (semiFinalsPhaseNumber >= 4)
			{
				currentPhase = new CompetitionPhaseData();
				currentPhase.type = CompetitionPhaseType.DirectMatches;
				currentPhase.loosersRankOrder = 5;
				currentPhase.extratime = true;
				currentPhase.penalties = true;
				currentPhase.firstLegWeek = lastPhase.LastMatchesWeekWithoutYearOffset+1;
				currentPhase.legs = CompetitionPhaseLegs.One;
				currentPhase.name = "Eighth-finals";
				currentPhase.outcome = CompetitionPhaseOutcome.Normal;
				currentPhase.rankingTieSolutionType = RankingTieSolutionType.Avulsa;
				data.phases.Add(currentPhase);
				lastPhase = currentPhase;
			}

			if (semiFinalsPhaseNumber >= 3)
			{
				currentPhase = new CompetitionPhaseData();
				currentPhase.type = CompetitionPhaseType.DirectMatches;
				currentPhase.loosersRankOrder = 4;
				currentPhase.extratime = true;
				currentPhase.penalties = true;
				currentPhase.firstLegWeek = lastPhase.LastMatchesWeekWithoutYearOffset+1;
				currentPhase.legs = CompetitionPhaseLegs.One;
				currentPhase.name = "Quarter-finals";
				currentPhase.outcome = CompetitionPhaseOutcome.Normal;
				currentPhase.rankingTieSolutionType = RankingTieSolutionType.Avulsa;
				data.phases.Add(currentPhase);
				lastPhase = currentPhase;
			}

			currentPhase = new CompetitionPhaseData();
			currentPhase.type = CompetitionPhaseType.DirectMatches;
			currentPhase.loosersRankOrder = 3;
			currentPhase.extratime = true;
			currentPhase.penalties = true;
			currentPhase.firstLegWeek = lastPhase.LastMatchesWeekWithoutYearOffset+1;
			currentPhase.secondLegWeek = currentPhase.firstLegWeek + 2;
			currentPhase.legs = CompetitionPhaseLegs.Two;
			currentPhase.name = "Semi-finals";
			currentPhase.outcome = CompetitionPhaseOutcome.Normal;
			currentPhase.rankingTieSolutionType = RankingTieSolutionType.Avulsa;
			data.phases.Add(currentPhase);
			lastPhase = currentPhase;

			currentPhase = new CompetitionPhaseData();
			currentPhase.type = CompetitionPhaseType.DirectMatches;
			currentPhase.winnersRankOrder = 1;
			currentPhase.loosersRankOrder = 2;
			currentPhase.extratime = true;
			currentPhase.penalties = true;
			currentPhase.firstLegWeek = lastPhase.LastMatchesWeekWithoutYearOffset+1;
			currentPhase.legs = CompetitionPhaseLegs.One;
			currentPhase.name = "Final";
			currentPhase.outcome = CompetitionPhaseOutcome.Final;
			currentPhase.rankingTieSolutionType = RankingTieSolutionType.Avulsa;
			data.phases.Add(currentPhase);

			// Runs after all phases are added, since it treats the first entry as the group stage
			// and the last as the final.
			SpaceOutPhases(data.phases);

			return data;
		}

        /// <summary>
        /// Pins the group stage to the start of the season and the final to week 48, then spreads
        /// the phases in between at equal gaps. With 7 teams per group and five phases, the group
        /// legs start at weeks 4 and 16 and the stage ends at week 28. The gap is (48 - 28) / 4 =
        /// 5, so eighth-finals, quarter-finals and semi-finals start at weeks 33, 38 and 43, and
        /// the semi-final second leg is at week 45.
        /// </summary>
        public void SpaceOutPhases(List<CompetitionPhaseData> phases)
        {
            CompetitionPhaseData group1Phase = phases[0];

            // Groups of 12 or more use one week per round starting at week 1; smaller groups start
            // at week 4 with both leg spaces set to 1, and their second leg starts 2 × size - 2
            // weeks after the first.
            if (group1Phase.maxNumTeamsPerGroup >= 12)
            {
                group1Phase.firstLegWeek = 1;
                group1Phase.secondLegWeek = group1Phase.firstLegWeek + (group1Phase.maxNumTeamsPerGroup - 1);
            }
            else
            {
                group1Phase.firstLegWeek = 4;
                group1Phase.firstLegSpace = 1;
                group1Phase.secondLegWeek = group1Phase.firstLegWeek + (2 * group1Phase.maxNumTeamsPerGroup - 2);
                group1Phase.secondLegSpace = 1;
            }

            // Written back by index so the list holds the changed entry even if entries are copied
            // when read.
            phases[0] = group1Phase;

            CompetitionPhaseData finalPhase = phases[phases.Count - 1];
            finalPhase.firstLegWeek = 48;
            phases[phases.Count - 1] = finalPhase;

            // End of the group stage, taken as 2 × size - 2 weeks after the second leg starts.
            int group1FinishWeek = group1Phase.secondLegWeek + (2 * group1Phase.maxNumTeamsPerGroup - 2);

            int numPhasesToSpace = phases.Count - 2;
            int timeWindowToFill = finalPhase.firstLegWeek - group1FinishWeek;
            // Integer division; the +1 leaves a gap before the final as well as before each middle
            // phase, and any leftover weeks fall just before the final.
            int spaceBetweenPhases = timeWindowToFill / (numPhasesToSpace + 1); 
            int currentPhaseWeek = group1FinishWeek;

            for (int i = 1; i < phases.Count - 1; i++)
            {
                CompetitionPhaseData phase = phases[i];
                currentPhaseWeek += spaceBetweenPhases;
                phase.firstLegWeek = currentPhaseWeek;
                if (phase.legs == CompetitionPhaseLegs.Two)
                {
                    // Two-leg phases play the return match two weeks later when the gap allows it,
                    // otherwise one week later.
                    if (spaceBetweenPhases > 2)
                        phase.secondLegWeek = phase.firstLegWeek + 2;
                    else
                        phase.secondLegWeek = phase.firstLegWeek + 1;
                }

                phases[i] = phase;
            }
        }

	    /// <summary>
	    /// Builds a new cup for a season instance; Init runs again, so its size follows the league
	    /// data for this version.
	    /// </summary>
	    public override Competition GenerateInstance(CompetitionInstanceData instanceData)
	    {
            return new NationalCup(countryId, version, instanceData);
	    }
    }

}
