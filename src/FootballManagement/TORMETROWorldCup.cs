/*
 * Defines the qualifying competitions for six confederations, a cross-confederation playoff and
 * the final tournament, all as Competition subclasses. Each class registers one quick-scheduling
 * delegate and an ordered list of round methods in Init, and each round method fills the team
 * lists of the SchedulingData it receives. Teams come either from a confederation's nationals in
 * world-ranking order or from the results of an earlier phase of the same instance. Most later
 * rounds return false until the phase they read has status Completed, so rounds can only be built
 * in order. The playoff and the final tournament find other competitions through the hash code of
 * a class-name string and wait until those are Completed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FootballManagement
{
	/// <summary>
	/// CONCACAF qualifying in four rounds: round 1 is built from ranking alone, and rounds 2 to 4
	/// each read the previous phase through a SchedulingTemplates helper.
	/// </summary>
	public class TORMETROWorldCupCONCACAFQualification : Competition
	{
		/// <summary>
		/// Registers the round methods but does not set competitionInstance itself;
		/// GenerateInstance uses the other constructor to bind instance data.
		/// </summary>
		public TORMETROWorldCupCONCACAFQualification()
		{
			Init();
		}
		
		public TORMETROWorldCupCONCACAFQualification(CompetitionInstanceData instanceData)
		{
			competitionInstance = instanceData;
			Init();
		}
		
		/// <summary>
		/// Both constructors call Init, so the delegates are set however the object is built. The
		/// order of the Add calls is the round order, and in this class the round method Rn waits
		/// on phase index n-1: R2 checks phase 1 and R4 checks phase 3.
		/// </summary>
		public void Init()
		{
			quickScheduling = TORMETROWorldCupCONCACAFQuickScheduling;
			phasesSchedulers.Add(TORMETROWorldCupCONCACAFQualificationR1);
			phasesSchedulers.Add(TORMETROWorldCupCONCACAFQualificationR2);
			phasesSchedulers.Add(TORMETROWorldCupCONCACAFQualificationR3);
			phasesSchedulers.Add(TORMETROWorldCupCONCACAFQualificationR4);
		}
		
		/// <summary>
		/// Skips match drawing entirely: every CONCACAF national goes through
		/// QuickSimulateTeamsRanking, and the result is added straight to the instance ranking.
		/// Always returns true.
		/// </summary>
		public bool TORMETROWorldCupCONCACAFQuickScheduling()
		{
			var confederation = FootballConfederation.CONCACAF;
			
			var teams = CompetitionSchedulingUtils.GetNationalsInConfederationSortedByTormetroWorldRanking(confederation);
			
			competitionInstance.AddToRanking(CompetitionSchedulingUtils.QuickSimulateTeamsRanking(teams));
			
			return true;
		}
		
		public bool TORMETROWorldCupCONCACAFQualificationR1(SchedulingData data)
		{
			var confederation = FootballConfederation.CONCACAF;
			
			// The first 25 teams in ranking order sit out this round, and only the rest are drawn.
			var directQualifiersAtEnd = 25;
			
			var teams = CompetitionSchedulingUtils.GetNationalsInConfederationSortedByTormetroWorldRanking(confederation);
			
			// GetRange throws if the confederation has fewer than 25 nationals, because the count
			// would be negative. Example: 35 nationals give indices 25 to 34, which is ten teams.
			var teamsMoveToNextStage = teams.GetRange(directQualifiersAtEnd, teams.Count - directQualifiersAtEnd);
			
			var Stage1teams1 = data.GetList(ListIdentifier.List1Group1);
			var Stage1teams2 = data.GetList(ListIdentifier.List2Group1);
			
			// The first half goes to List1Group1 and the next half to List2Group1. With an odd
			// count, integer division leaves the last team in neither list: 11 teams give 5 and 5,
			// and index 10 is dropped.
			Stage1teams1.AddRange(teamsMoveToNextStage.GetRange(0, teamsMoveToNextStage.Count / 2));
			Stage1teams2.AddRange(teamsMoveToNextStage.GetRange(teamsMoveToNextStage.Count / 2, teamsMoveToNextStage.Count / 2));
			// After the reverse, List2Group1 runs from its last team in ranking order back to its
			// first. Position 0 then holds the top of the first half in one list and the bottom of
			// the second half in the other.
			Stage1teams2.Reverse();
			
			return true;
		}
		
		public bool TORMETROWorldCupCONCACAFQualificationR2(SchedulingData data)
		{
			// The counts below are passed unchanged to the template together with phase indices 1
			// and 2; how they shape the groups is decided inside the template.
			var phaseIndex = 1;
			var confederation = FootballConfederation.CONCACAF;
			
			var teamsNumber = 6;
			var teamsMinusDirect = 10;
			var roundRobinTimes = 4;
			var roundRobinIndex = 1;
			var phasesRoundRobin = 6;
			
			var phaseSolutionSteps = RankingTieSolution.GetDefaultGlobalFirstDirectLastSolutionSteps2Legs();

			var phase = competitionInstance.GetPhase(phaseIndex);
			// On this path the method returns false without adding anything to data.
			if (phase.status != CompetitionStatus.Completed)
			{
				return false;
			}

			return SchedulingTemplates.ConfederationNationalsByRankPlusDirectMatchesWinnersToRoundRobinWithGroups(
				competitionInstance,
				data,
				phaseIndex + 0,
				phaseIndex + 1,
				confederation,
				teamsNumber,
				teamsMinusDirect,
				roundRobinTimes,
				roundRobinIndex,
				phasesRoundRobin,
				phaseSolutionSteps);
		}
		
		public bool TORMETROWorldCupCONCACAFQualificationR3(SchedulingData data)
		{
			var phaseIndex = 2;
			var confederation = FootballConfederation.CONCACAF;

			// The three-entry lists are handed to the template as they are. The literals 0 and 29
			// in the call sit where the OFC round passes directQualifiersAtStart and
			// teamsBestBelow.
			var prevRoundRobinsTimes = new List<int>
			{
				3, 3, 6
			};
			var directTimes = 3;
			var roundRobinsTimes = new List<int>()
			{
				1, 1, 2
			};
			
			var phaseSolutionSteps = RankingTieSolution.GetDefaultGlobalFirstDirectLastSolutionSteps2Legs();

			var phase = competitionInstance.GetPhase(phaseIndex);
			if (phase.status != CompetitionStatus.Completed)
			{
				return false;
			}
			

			return SchedulingTemplates.ConfederationNationalsByRankPlusRoundRobinWinnersToRoundRobinWithGroups(
				competitionInstance,
				data,
				phaseIndex + 0,
				phaseIndex + 1,
				confederation,
				0,
				29,
				prevRoundRobinsTimes,
				directTimes,
				roundRobinsTimes,
				phaseSolutionSteps);
		}
		
		/// <summary>
		/// Needs only the completed phase 3 and the tie-break steps, with no confederation or
		/// counts, because RoundRobinWinnersInEachGroupToRoundRobin takes nothing else.
		/// </summary>
		public bool TORMETROWorldCupCONCACAFQualificationR4(SchedulingData data)
		{
			var phaseIndex = 3;

			var phaseSolutionSteps = RankingTieSolution.GetDefaultGlobalFirstDirectLastSolutionSteps2Legs();

			var phase = competitionInstance.GetPhase(phaseIndex);
			if (phase.status != CompetitionStatus.Completed)
			{
				return false;
			}
			
			return SchedulingTemplates.RoundRobinWinnersInEachGroupToRoundRobin(
				competitionInstance,
				data,
				phaseIndex,
				phaseSolutionSteps);
		}
		
		/// <summary>
		/// Returns a new competition bound to instanceData; its constructor runs Init again, so
		/// this object gets its own registered round methods.
		/// </summary>
		public override Competition GenerateInstance(CompetitionInstanceData instanceData)
		{
			return new TORMETROWorldCupCONCACAFQualification(instanceData);
		}
	}
	
	/// <summary>
	/// AFC qualifying in five rounds: two ranking-based draws, then group rounds built from
	/// completed phases, ending in direct matches.
	/// </summary>
	public class TORMETROWorldCupAFCQualification : Competition
	{
		public TORMETROWorldCupAFCQualification()
		{
			Init();
		}
		
		public TORMETROWorldCupAFCQualification(CompetitionInstanceData instanceData)
		{
			competitionInstance = instanceData;
			Init();
		}
		
		public void Init()
		{
			quickScheduling = TORMETROWorldCupAFCQuickScheduling;
			phasesSchedulers.Add(TORMETROWorldCupAFCQualificationR1);
			phasesSchedulers.Add(TORMETROWorldCupAFCQualificationR2);
			phasesSchedulers.Add(TORMETROWorldCupAFCQualificationR3);
			phasesSchedulers.Add(TORMETROWorldCupAFCQualificationR4);
			phasesSchedulers.Add(TORMETROWorldCupAFCQualificationR5);
		}
		
		/// <summary>
		/// Drops the last three nationals in ranking order before simulating, which matches round 1
		/// also leaving the final three out. RemoveRange throws if fewer than three nationals
		/// exist.
		/// </summary>
		public bool TORMETROWorldCupAFCQuickScheduling()
		{
			var confederation = FootballConfederation.AFC;
			var numberOfTeams = 3;
			
			var teams = CompetitionSchedulingUtils.GetNationalsInConfederationSortedByTormetroWorldRanking(confederation);

			teams.RemoveRange(teams.Count - numberOfTeams, numberOfTeams);
			
			competitionInstance.AddToRanking(CompetitionSchedulingUtils.QuickSimulateTeamsRanking(teams));
			
			return true;
		}
		
		public bool TORMETROWorldCupAFCQualificationR1(SchedulingData data)
		{
			var confederation = FootballConfederation.AFC;

			// Teams before index 27 sit out round 1, and the last three nationals are not drawn at
			// all.
			var directQualifiersAtEnd = 27;
			var directQualifiersAtEndR3 = 3;
			
			var teams = CompetitionSchedulingUtils.GetNationalsInConfederationSortedByTormetroWorldRanking(confederation);
			var Stage1teams1 = data.GetList(ListIdentifier.List1Group1);
			var Stage1teams2 = data.GetList(ListIdentifier.List2Group1);

			// Example with 46 nationals: 46 − 27 − 3 = 16, so List1Group1 gets indices 27–34 and
			// List2Group1 gets indices 35–42, while 43–45 stay out. An odd remainder also drops
			// the last team of the range. Unlike CONCACAF, neither list is reversed.
			var teamsMoveToNextStage_Count = teams.Count - directQualifiersAtEnd - directQualifiersAtEndR3;
			Stage1teams1.AddRange(teams.GetRange(directQualifiersAtEnd, teamsMoveToNextStage_Count / 2));
			Stage1teams2.AddRange(teams.GetRange(directQualifiersAtEnd + (teamsMoveToNextStage_Count / 2),
				teamsMoveToNextStage_Count / 2));

			return true;
		}

		public bool TORMETROWorldCupAFCQualificationR2(SchedulingData data)
		{
			var previousPhaseIndex = 1;
			
			var confederation = FootballConfederation.AFC;
			
			// As used below, 5 is the start index and 19 is the number of teams at the end of the
			// ranking that are skipped.
			var directQualifiersAtEndR3 = 5;
			var directQualifiersAtEnd = 19;
			
			var previousPhase = competitionInstance.GetPhase(previousPhaseIndex);
			if (previousPhase.status != CompetitionStatus.Completed)
			{
				return false;
			}
			
			var dataManager = ManagementDataManager.GetInstance();
			var teams = CompetitionSchedulingUtils.GetNationalsInConfederationSortedByTormetroWorldRanking(confederation);
			
			var Stage1teams1 = data.GetList(ListIdentifier.List1Group1);
			var Stage1teams2 = data.GetList(ListIdentifier.List2Group1);
			
			// Example with 46 nationals: GetRange(5, 22) takes indices 5–26, stopping right before
			// index 27, where round 1 started. The winners of phase 1 are appended after these
			// ranked teams.
			var teamsMoveToNextStage = teams.GetRange(directQualifiersAtEndR3, teams.Count - directQualifiersAtEndR3 - directQualifiersAtEnd);
			teamsMoveToNextStage.AddRange(dataManager.GetTeamsByIds(previousPhase.WinnersIds, TeamNotFoundReaction.LoadTeamsAsset));
			
			// Because the winners were appended last, they land in the second half. Example: 22
			// ranked teams plus 8 winners make 30; List1Group1 gets ranked indices 5–19, and
			// List2Group1 gets ranked indices 20–26 followed by the 8 winners.
			Stage1teams1.AddRange(teamsMoveToNextStage.GetRange(0, teamsMoveToNextStage.Count / 2));
			Stage1teams2.AddRange(teamsMoveToNextStage.GetRange(teamsMoveToNextStage.Count / 2, teamsMoveToNextStage.Count / 2));
			
			return true;
		}
		
		public bool TORMETROWorldCupAFCQualificationR3(SchedulingData data)
		{
			var phaseIndex = 2;
			var confederation = FootballConfederation.AFC;
			
			var roundRobinTimes = 4;
			var roundRobinIndex = 1;
			var phasesRoundRobin = 5;

			var phase = competitionInstance.GetPhase(phaseIndex);
			if (phase.status != CompetitionStatus.Completed)
			{
				return false;
			}
			
			var phaseSolutionSteps = RankingTieSolution.GetDefaultGlobalFirstDirectLastSolutionSteps2Legs();
			
			// This uses the same template as CAF round 2, with the literals 0 and 41 in the
			// positions where CAF passes directQualifiersAtStart and directQualifiersAtEnd.
			return SchedulingTemplates.ConfederationNationalsByRankPlusDirectMatchesWinnersToRoundRobinWithGroups(
				competitionInstance,
				data,
				phaseIndex + 0,
				phaseIndex + 1,
				confederation,
				0,
				41,
				roundRobinTimes,
				roundRobinIndex,
				phasesRoundRobin,
				phaseSolutionSteps);
		}
		
		public bool TORMETROWorldCupAFCQualificationR4(SchedulingData data)
		{
			var phaseIndex = 3;
			var phaseRoundRobins = 4;
			var groupsNumber = 5;
			var qualifyNumber = 1;
			var legsNumber = 2;

			var phase = competitionInstance.GetPhase(phaseIndex);

			if (phase.status != CompetitionStatus.Completed)
			{
				return false;
			}
			
			var phaseSolutionSteps = RankingTieSolution.GetDefaultGlobalFirstDirectLastSolutionSteps2Legs();
			
			// Phase 3 must be Completed first. The template gets 4 round-robins, 5 groups, 1
			// qualifier per group and 2 legs, along with the shared tie-break steps.
			return SchedulingTemplates.RoundRobinWinnersSortedByTORMETROWorldRankToRoundRobinWithGroups(
				competitionInstance, 
				data, 
				phaseIndex, 
				phaseRoundRobins, 
				groupsNumber, 
				qualifyNumber, 
				legsNumber,
				phaseSolutionSteps);
		}
		
		public bool TORMETROWorldCupAFCQualificationR5(SchedulingData data)
		{
			var phaseIndex = 4;
			var phaseDirect = 5;

			var phase = competitionInstance.GetPhase(phaseIndex);
			if (phase.status != CompetitionStatus.Completed)
			{
				return false;
			}
			
			// Reads the completed phase 4 and passes phaseDirect 5 to the template that pairs the
			// potential group winners in group order.
			return SchedulingTemplates.PotentialWinnersInRoundRobinGroupsToDirectMatchesPairingByGroupsOrder(
				competitionInstance,
				data,
				phaseIndex,
				phaseDirect);
		}
		
		public override Competition GenerateInstance(CompetitionInstanceData instanceData)
		{
			return new TORMETROWorldCupAFCQualification(instanceData);
		}
	}
	
	/// <summary>
	/// CAF qualifying in three rounds: a ranking-based draw, groups built from ranking plus round-1
	/// winners, and direct matches from the group winners.
	/// </summary>
	public class TORMETROWorldCupCAFQualification : Competition
	{
		public TORMETROWorldCupCAFQualification()
		{
			Init();
		}
		
		public TORMETROWorldCupCAFQualification(CompetitionInstanceData instanceData)
		{
			competitionInstance = instanceData;
			Init();
		}
		
		public void Init()
		{
			quickScheduling = TORMETROWorldCupCAFQuickScheduling;
			phasesSchedulers.Add(TORMETROWorldCupCAFQualificationR1);
			phasesSchedulers.Add(TORMETROWorldCupCAFQualificationR2);
			phasesSchedulers.Add(TORMETROWorldCupCAFQualificationR3);
		}
		
		/// <summary>
		/// Removes the last three nationals in ranking order before the quick simulation.
		/// RemoveRange throws if fewer than three exist.
		/// </summary>
		public bool TORMETROWorldCupCAFQuickScheduling()
		{
			var confederation = FootballConfederation.CAF;
			var numberOfTeams = 3;
			
			var teams = CompetitionSchedulingUtils.GetNationalsInConfederationSortedByTormetroWorldRanking(confederation);

			teams.RemoveRange(teams.Count - numberOfTeams, numberOfTeams);
			
			competitionInstance.AddToRanking(CompetitionSchedulingUtils.QuickSimulateTeamsRanking(teams));
			
			return true;
		}
		
		public bool TORMETROWorldCupCAFQualificationR1(SchedulingData data)
		{
			var confederation = FootballConfederation.CAF;

			var directQualifiersAtStart = 0;
			var directQualifiersAtEnd = 1;
			
			var teams = CompetitionSchedulingUtils.GetNationalsInConfederationSortedByTormetroWorldRanking(confederation);
			var Stage1teams1 = data.GetList(ListIdentifier.List1Group1);
			var Stage1teams2 = data.GetList(ListIdentifier.List2Group1);

			// Example with 54 nationals: 54 − 0 − 1 = 53, so each list gets 26 teams. List1Group1
			// gets indices 0–25 and List2Group1 gets 26–51; index 52 is lost to integer division
			// and index 53 to directQualifiersAtEnd.
			var teamsMoveToNextStage_Count = teams.Count - directQualifiersAtStart - directQualifiersAtEnd;
			Stage1teams1.AddRange(teams.GetRange(directQualifiersAtStart, teamsMoveToNextStage_Count / 2));
			Stage1teams2.AddRange(teams.GetRange(directQualifiersAtStart + (teamsMoveToNextStage_Count / 2),
				teamsMoveToNextStage_Count / 2));

			return true;
		}
		
		public bool TORMETROWorldCupCAFQualificationR2(SchedulingData data)
		{
			var phaseIndex = 1;
			var confederation = FootballConfederation.CAF;
			
			var directQualifiersAtStart = 0;
			var directQualifiersAtEnd = 25;
			var roundRobinTimes = 4;
			var roundRobinIndex = 1;
			var phasesRoundRobin = 10;
			
			var phaseSolutionSteps = RankingTieSolution.GetDefaultGlobalFirstDirectLastSolutionSteps2Legs();

			var phase = competitionInstance.GetPhase(phaseIndex);
			if (phase.status != CompetitionStatus.Completed)
			{
				return false;
			}
			
			// Phase 1 must be Completed. The start and end counts, 4 round-robins, round-robin
			// index 1 and 10 phases go to the template as named.
			return SchedulingTemplates.ConfederationNationalsByRankPlusDirectMatchesWinnersToRoundRobinWithGroups(
				competitionInstance,
				data,
				phaseIndex + 0,
				phaseIndex + 1,
				confederation,
				directQualifiersAtStart,
				directQualifiersAtEnd,
				roundRobinTimes,
				roundRobinIndex,
				phasesRoundRobin,
				phaseSolutionSteps);
		}
		
		public bool TORMETROWorldCupCAFQualificationR3(SchedulingData data)
		{
			var phaseIndex = 2;
			var phaseDirect = 3;
			
			// Passes phase 2 and phaseDirect 3 to the template that orders the round-robin winners
			// by world rank into direct matches.
			return SchedulingTemplates.RoundRobinWinnersSortedByTORMETROWorldRankToDirectMatches(competitionInstance, data, phaseIndex, phaseDirect);
		}
		
		public override Competition GenerateInstance(CompetitionInstanceData instanceData)
		{
			return new TORMETROWorldCupCAFQualification(instanceData);
		}
	}
	
	public class TORMETROWorldCupCONMEBOLQualification : Competition
	{
		public TORMETROWorldCupCONMEBOLQualification()
		{
			Init();
		}
		
		public TORMETROWorldCupCONMEBOLQualification(CompetitionInstanceData instanceData)
		{
			competitionInstance = instanceData;
			Init();
		}
		
		/// <summary>
		/// Only one round is registered for CONMEBOL.
		/// </summary>
		public void Init()
		{
			quickScheduling = TORMETROWorldCupCONMEBOLQuickScheduling;
			phasesSchedulers.Add(TORMETROWorldCupCONMEBOLQualificationR1);
		}
		
		public bool TORMETROWorldCupCONMEBOLQuickScheduling()
		{
			var confederation = FootballConfederation.CONMEBOL;
			var teams = CompetitionSchedulingUtils.GetNationalsInConfederationSortedByTormetroWorldRanking(confederation);
			
			competitionInstance.AddToRanking(CompetitionSchedulingUtils.QuickSimulateTeamsRanking(teams));
			
			return true;
		}
		
		/// <summary>
		/// Every CONMEBOL national goes into List1Group1 in ranking order, with nothing excluded
		/// and no second list.
		/// </summary>
		public bool TORMETROWorldCupCONMEBOLQualificationR1(SchedulingData data)
		{
			var confederation = FootballConfederation.CONMEBOL;
			var teams = CompetitionSchedulingUtils.GetNationalsInConfederationSortedByTormetroWorldRanking(confederation);
			
			var Stage1teams1 = data.GetList(ListIdentifier.List1Group1);
			Stage1teams1.AddRange(teams);

			return true;
		}
		
		public override Competition GenerateInstance(CompetitionInstanceData instanceData)
		{
			return new TORMETROWorldCupCONMEBOLQualification(instanceData);
		}
	}
	
	/// <summary>
	/// OFC qualifying runs three rounds, each phase drawn by its own round method.
	/// </summary>
	public class TORMETROWorldCupOFCQualification : Competition
	{
		public TORMETROWorldCupOFCQualification()
		{
			Init();
		}
		
		public TORMETROWorldCupOFCQualification(CompetitionInstanceData instanceData)
		{
			competitionInstance = instanceData;
			Init();
		}
		
		public void Init()
		{
			// The quick scheduler uses every OFC national, with nothing removed first.
			quickScheduling = TORMETROWorldCupOFCQuickScheduling;
			phasesSchedulers.Add(TORMETROWorldCupOFCQualificationR1);
			phasesSchedulers.Add(TORMETROWorldCupOFCQualificationR2);
			phasesSchedulers.Add(TORMETROWorldCupOFCQualificationR3);
		}
		
		public bool TORMETROWorldCupOFCQuickScheduling()
		{
			var confederation = FootballConfederation.OFC;
			
			var teams = CompetitionSchedulingUtils.GetNationalsInConfederationSortedByTormetroWorldRanking(confederation);

			competitionInstance.AddToRanking(CompetitionSchedulingUtils.QuickSimulateTeamsRanking(teams));
			
			return true;
		}
		
		public bool TORMETROWorldCupOFCQualificationR1(SchedulingData data)
		{
			var confederation = FootballConfederation.OFC;
			// As used below, 7 is the start index into the ranking, and directQualifiersAtStart
			// adds nothing to the count.
			var directQualifiersAtEnd = 7;
			var directQualifiersAtStart = 0;
			
			var teams = CompetitionSchedulingUtils.GetNationalsInConfederationSortedByTormetroWorldRanking(confederation);
			var Stage1teams1 = data.GetList(ListIdentifier.List1Group1);

			var teamsMoveToNextStage_Count = teams.Count - directQualifiersAtEnd - directQualifiersAtStart;
			// Only List1Group1 is filled, with half of the teams after index 6. Example with 11
			// nationals: (11 − 7) / 2 = 2, so indices 7 and 8 are added and 9 and 10 are not.
			// GetRange throws if there are fewer than 7 nationals.
			Stage1teams1.AddRange(teams.GetRange(directQualifiersAtEnd, teamsMoveToNextStage_Count / 2));

			return true;
		}
		
		public bool TORMETROWorldCupOFCQualificationR2(SchedulingData data)
		{
			var phaseIndex = 1;
			var confederation = FootballConfederation.OFC;
			
			var directQualifiersAtStart = 0;
			var teamsBestBelow = 4;
			var roundRobinsTimes = 2;
			var roundRobinsStart = 2;
			
			var phaseSolutionSteps = RankingTieSolution.GetDefaultGlobalFirstDirectLastSolutionSteps2Legs();

			// Uses the same template as CONCACAF round 3, with phase indices 1 and 2; the literal
			// 2 sits in the position where CONCACAF passes its prevRoundRobinsTimes list.
			return SchedulingTemplates.ConfederationNationalsByRankPlusRoundRobinWinnersToRoundRobinWithGroups(
				competitionInstance,
				data,
				phaseIndex + 0,
				phaseIndex + 1,
				confederation,
				directQualifiersAtStart,
				teamsBestBelow,
				2,
				roundRobinsTimes,
				roundRobinsStart,
				phaseSolutionSteps);
		}
		
		public bool TORMETROWorldCupOFCQualificationR3(SchedulingData data)
		{
			var phaseIndex = 2;

			var phaseSolutionSteps = RankingTieSolution.GetDefaultGlobalFirstDirectLastSolutionSteps2Legs();

			return SchedulingTemplates.RoundRobinWinnersInEachGroupToRoundRobin(
				competitionInstance,
				data,
				phaseIndex,
				phaseSolutionSteps);
		}
		
		public override Competition GenerateInstance(CompetitionInstanceData instanceData)
		{
			return new TORMETROWorldCupOFCQualification(instanceData);
		}
	}
	
	/// <summary>
	/// UEFA qualifying: a pot-based group draw from the ranking, then playoffs built from the
	/// completed groups.
	/// </summary>
	public class TORMETROWorldCupUEFAQualification : Competition
	{
		public TORMETROWorldCupUEFAQualification()
		{
			Init();
		}
		
		public TORMETROWorldCupUEFAQualification(CompetitionInstanceData instanceData)
		{
			competitionInstance = instanceData;
			Init();
		}
		
		public void Init()
		{
			quickScheduling = TORMETROWorldCupUEFAQuickScheduling;
			phasesSchedulers.Add(TORMETROWorldCupUEFAQualificationStage);
			phasesSchedulers.Add(TORMETROWorldCupUEFAQualificationPlayoff);
		}
		
		public bool TORMETROWorldCupUEFAQuickScheduling()
		{
			var confederation = FootballConfederation.UEFA;
			var teams = CompetitionSchedulingUtils.GetNationalsInConfederationSortedByTormetroWorldRanking(confederation);

			competitionInstance.AddToRanking(CompetitionSchedulingUtils.QuickSimulateTeamsRanking(teams));;
			
			return true;
		}
		
		public bool TORMETROWorldCupUEFAQualificationStage(SchedulingData data)
		{
			var confederation = FootballConfederation.UEFA;
			var groups = 9;
			var teamsPerGroup = 6;
			
			var teams = CompetitionSchedulingUtils.GetNationalsInConfederationSortedByTormetroWorldRanking(confederation);
			// Pots are cut from the ranked list with teamsPerGroup 6 and then shuffled, and
			// ComposeGroupsFromPots spreads them over 9 groups.
			var pots = CompetitionSchedulingUtils.SplitTeamsInPotsAndShufflePots(teams, teamsPerGroup);
			
			CompetitionSchedulingUtils.ComposeGroupsFromPots(data, pots, groups, 1);
			
			return true;
		}
		
		public bool TORMETROWorldCupUEFAQualificationPlayoff(SchedulingData data)
		{
			var phaseIndex = 1;
			var roundRobinsTimes = 1;
			var remainingTeamsPerGroup = 8;
			
			var phaseSolutionSteps = RankingTieSolution.GetDefaultGlobalFirstDirectLastSolutionSteps2Legs();

			// Phase indices 1 and 2 go to the template together with one round-robin and 8
			// remaining teams per group.
			return SchedulingTemplates.RoundRobinWithPotentiallyUnevenGroupsToDirectMatches(
				competitionInstance,
				data,
				phaseIndex + 0,
				phaseIndex + 1,
				roundRobinsTimes,
				remainingTeamsPerGroup,
				phaseSolutionSteps);
		}
		
		public override Competition GenerateInstance(CompetitionInstanceData instanceData)
		{
			return new TORMETROWorldCupUEFAQualification(instanceData);
		}
	}
	
	/// <summary>
	/// Playoff between AFC and CONMEBOL qualifiers, built only after both of those competitions for
	/// the same year are Completed.
	/// </summary>
	public class TORMETROWorldCupQualificationAFCCONMEBOLPlayoff : Competition
	{
		public TORMETROWorldCupQualificationAFCCONMEBOLPlayoff()
		{
			Init();
		}
		
		public TORMETROWorldCupQualificationAFCCONMEBOLPlayoff(CompetitionInstanceData instanceData)
		{
			competitionInstance = instanceData;
			Init();
		}
		
		public void Init()
		{
			quickScheduling = TORMETROWorldCupAFCCONMEBOLPlayoffQuickScheduling;
			phasesSchedulers.Add(TORMETROWorldCupQualificationAFCCONMEBOLPlayoffStage);
		}
		
		public bool TORMETROWorldCupAFCCONMEBOLPlayoffQuickScheduling()
		{
			var dataManager = ManagementDataManager.GetInstance();

			// Competitions are looked up by the hash code of a string equal to the qualifying
			// class name. Renaming those classes does not update these strings, so the lookups
			// would stop matching.
			var AFCId = "TORMETROWorldCupAFCQualification".GetHashCode();
			var CONMEBOLId = "TORMETROWorldCupCONMEBOLQualification".GetHashCode();
			
			var AFCInstance = dataManager.GetCompetitionByIdLatestVersion(AFCId);
			var CONMEBOLInstance = dataManager.GetCompetitionByIdLatestVersion(CONMEBOLId);
			
			// GetOrGenerateCompetitionInstance is called for the same year as this instance, so
			// the playoff always reads that year's qualifiers.
			var AFCCompetitionInstance = MatchesGeneration.GetOrGenerateCompetitionInstance(AFCInstance, competitionInstance.Year);
			var CONMEBOLCompetitionInstance = MatchesGeneration.GetOrGenerateCompetitionInstance(CONMEBOLInstance, competitionInstance.Year);
			
			// Returns false if either qualifier is not yet Completed; the ranking is left
			// untouched in that case.
			if (AFCCompetitionInstance.Status != CompetitionStatus.Completed
				|| CONMEBOLCompetitionInstance.Status != CompetitionStatus.Completed)
			{
				return false;
			}
			
			// CONMEBOL supplies its FinalPotentialWinners, while AFC supplies its FinalWinners.
			// The AFC teams are appended after the CONMEBOL teams before the quick simulation.
			var TeamIdsCONMEBOL = CONMEBOLCompetitionInstance.FinalPotentialWinners;
			var TeamsCONMEBOL = dataManager.GetTeamsByIds(TeamIdsCONMEBOL, TeamNotFoundReaction.LoadTeamsAsset);
			
			var TeamIdsAFC = AFCCompetitionInstance.FinalWinners;
			var TeamsAFC = dataManager.GetTeamsByIds(TeamIdsAFC, TeamNotFoundReaction.LoadTeamsAsset);
			
			TeamsCONMEBOL.AddRange(TeamsAFC);
			
			competitionInstance.AddToRanking(CompetitionSchedulingUtils.QuickSimulateTeamsRanking(TeamsCONMEBOL));
			
			return true;
		}
		
		/// <summary>
		/// Repeats the lookups and the Completed check of the quick scheduler. Both methods must
		/// change together, or the quick path and the full draw will pick different teams.
		/// </summary>
		public bool TORMETROWorldCupQualificationAFCCONMEBOLPlayoffStage(SchedulingData data)
		{
			var dataManager = ManagementDataManager.GetInstance();

			var AFCId = "TORMETROWorldCupAFCQualification".GetHashCode();
			var CONMEBOLId = "TORMETROWorldCupCONMEBOLQualification".GetHashCode();
			
			var AFCInstance = dataManager.GetCompetitionByIdLatestVersion(AFCId);
			var CONMEBOLInstance = dataManager.GetCompetitionByIdLatestVersion(CONMEBOLId);
			
			var AFCCompetitionInstance = MatchesGeneration.GetOrGenerateCompetitionInstance(AFCInstance, competitionInstance.Year);
			var CONMEBOLCompetitionInstance = MatchesGeneration.GetOrGenerateCompetitionInstance(CONMEBOLInstance, competitionInstance.Year);
			
			if (AFCCompetitionInstance.Status != CompetitionStatus.Completed
				|| CONMEBOLCompetitionInstance.Status != CompetitionStatus.Completed)
			{
				return false;
			}
			
			var TeamIdsCONMEBOL = CONMEBOLCompetitionInstance.FinalPotentialWinners;
			var TeamsCONMEBOL = dataManager.GetTeamsByIds(TeamIdsCONMEBOL, TeamNotFoundReaction.LoadTeamsAsset);
			
			var TeamIdsAFC = AFCCompetitionInstance.FinalWinners;
			var TeamsAFC = dataManager.GetTeamsByIds(TeamIdsAFC, TeamNotFoundReaction.LoadTeamsAsset);
			
			TeamsCONMEBOL.AddRange(TeamsAFC);

			// The combined list is reordered before the split, so the two lists are not separated
			// by confederation.
			TeamsCONMEBOL.Shuffle();
			
			var Stage1teams1 = data.GetList(ListIdentifier.List1Group1);
			var Stage1teams2 = data.GetList(ListIdentifier.List2Group1);

			// The first half goes to List1Group1 and the second half to List2Group1. An odd total
			// leaves the last team after the shuffle in neither list.
			Stage1teams1.AddRange(TeamsCONMEBOL.GetRange(0, TeamsCONMEBOL.Count / 2));
			Stage1teams2.AddRange(TeamsCONMEBOL.GetRange(TeamsCONMEBOL.Count / 2, TeamsCONMEBOL.Count / 2));
			
			return true;
		}
		
		public override Competition GenerateInstance(CompetitionInstanceData instanceData)
		{
			return new TORMETROWorldCupQualificationAFCCONMEBOLPlayoff(instanceData);
		}
	}
	
	public class TORMETROWorldCup : Competition
	{
		public TORMETROWorldCup()
		{
			Init();
		}
		
		public TORMETROWorldCup(CompetitionInstanceData instanceData)
		{
			competitionInstance = instanceData;
			Init();
		}
		
		/// <summary>
		/// No quickScheduling is assigned here, unlike the qualifying classes. The six phases run
		/// from the group stage to the final, and the third-place match is registered last.
		/// </summary>
		public void Init()
		{
			phasesSchedulers.Add(TORMETROWorldCupGroupStage);
			phasesSchedulers.Add(TORMETROWorldCup16);
			phasesSchedulers.Add(TORMETROWorldCupQuarterFinals);
			phasesSchedulers.Add(TORMETROWorldCupSemiFinals);
			phasesSchedulers.Add(TORMETROWorldCupFinal);
			phasesSchedulers.Add(TORMETROWorldCupThirdPlace);
		}
		
		public bool TORMETROWorldCupGroupStage(SchedulingData data)
		{
			var AFCIndex = "TORMETROWorldCupAFCQualification".GetHashCode();
			var CONMEBOLIndex = "TORMETROWorldCupCONMEBOLQualification".GetHashCode();
			var CONCACAFIndex = "TORMETROWorldCupCONCACAFQualification".GetHashCode();
			var CAFIndex = "TORMETROWorldCupCAFQualification".GetHashCode();
			var OFCIndex = "TORMETROWorldCupOFCQualification".GetHashCode();
			var UEFAIndex = "TORMETROWorldCupUEFAQualification".GetHashCode();
			// The six qualifying competitions all have to be complete for this year; the
			// AFC–CONMEBOL playoff is not in this list.
			var otherCompetitionsIds = new List<int>
			{
				AFCIndex,
				CONMEBOLIndex,
				CONCACAFIndex,
				CAFIndex,
				OFCIndex,
				UEFAIndex
			};
			var groupLeadersCount = 8;
			var groupsNumber = 8;
			var teamsPerGroup = 1;

			// Returns false, and leaves data untouched, until every listed competition for this
			// year is complete.
			if (!CompetitionSchedulingUtils.CompetitionsAreComplete(otherCompetitionsIds,
				competitionInstance.Year))
			{
				return false;
			}
			
			var teams = CompetitionSchedulingUtils.GetCompetitionsWinners(otherCompetitionsIds,
				competitionInstance.Year);
			
			// Sorting ascending on TormetroWorldRanking puts the lowest ranking number first, so the
			// first eight become the seeded leaders in pot 1.
			teams.Sort((t1, t2)=>
			{
				return t1.Data.TormetroWorldRanking.CompareTo(t2.Data.TormetroWorldRanking);
			});

			// The first eight teams after sorting become pot 1. GetRange throws if fewer than
			// eight winners are returned.
			var groupLeaders = teams.GetRange(0, groupLeadersCount);
			var potentialWinners = teams.GetRange(groupLeadersCount, teams.Count - groupLeadersCount);
			
			var pot1 = groupLeaders;
			// The remaining teams are split by confederation pairs. The three pairs together cover
			// all six confederations in this file, so each team belongs to exactly one pair.
			var pot2 = CompetitionSchedulingUtils.GetTeamsInConfederations(potentialWinners,
				new List<FootballConfederation> { FootballConfederation.CAF, FootballConfederation.CONMEBOL });
			var pot3 = CompetitionSchedulingUtils.GetTeamsInConfederations(potentialWinners,
				new List<FootballConfederation> { FootballConfederation.AFC, FootballConfederation.CONCACAF });
			var pot4 = CompetitionSchedulingUtils.GetTeamsInConfederations(potentialWinners,
				new List<FootballConfederation> { FootballConfederation.UEFA, FootballConfederation.OFC });

			var pots = new List<List<Team>>
			{
				pot1, pot2, pot3, pot4
			};

			// BalancePots receives the eight-leader count as its target before the groups are
			// composed.
			CompetitionSchedulingUtils.BalancePots(pots, groupLeadersCount);
			
			// Fills eight groups from the four pots, with teamsPerGroup 1 passed as the last
			// argument, as UEFA also does.
			CompetitionSchedulingUtils.ComposeGroupsFromPots(data, pots, groupsNumber, teamsPerGroup);
			
			return true;
		}
		
		public bool TORMETROWorldCup16(SchedulingData data)
		{
			// Waits on phase 1, the group stage registered first in Init.
			var phaseIndex = 1;
			var phase = competitionInstance.GetPhase(phaseIndex);
			
			if (phase.status != CompetitionStatus.Completed)
			{
				return false;
			}

			var dataManager = ManagementDataManager.GetInstance();
			
			var Stage1teams1 = data.GetList(ListIdentifier.List1Group1);
			var Stage1teams2 = data.GetList(ListIdentifier.List2Group1);

			// These empty lists are replaced, because out arguments are always assigned by the
			// callee.
			var groupsWinners = new List<TeamId>();
			var groupsRunnersUps = new List<TeamId>();

			CompetitionSchedulingUtils.GroupsWinnersAndRunnersUpsSpacedOut(phase, 
				out groupsWinners, out groupsRunnersUps);
			
			// Group winners go to List1Group1 and runners-up to List2Group1, in the order chosen
			// by GroupsWinnersAndRunnersUpsSpacedOut.
			Stage1teams1.AddRange(dataManager.GetTeamsByIds(groupsWinners, TeamNotFoundReaction.LoadTeamsAsset));
			Stage1teams2.AddRange(dataManager.GetTeamsByIds(groupsRunnersUps, TeamNotFoundReaction.LoadTeamsAsset));

			return true;
		}
		
		public bool TORMETROWorldCupQuarterFinals(SchedulingData data)
		{
			var phaseIndex = 2;

			// Each knockout round passes the index of the phase before it: 2 for the
			// quarter-finals, 3 for the semi-finals and 4 for the final.
			return SchedulingTemplates.StandardKnockoutStage(
				competitionInstance,
				data,
				phaseIndex);
		}
		
		public bool TORMETROWorldCupSemiFinals(SchedulingData data)
		{
			var phaseIndex = 3;

			return SchedulingTemplates.StandardKnockoutStage(
				competitionInstance,
				data,
				phaseIndex);
		}
		
		public bool TORMETROWorldCupFinal(SchedulingData data)
		{
			var phaseIndex = 4;

			return SchedulingTemplates.StandardKnockoutStage(
				competitionInstance,
				data,
				phaseIndex);
		}
		
		public bool TORMETROWorldCupThirdPlace(SchedulingData data)
		{
			// Uses the same phase index 4 as the final, so both matches are built from the same
			// completed phase.
			var phaseIndex = 4;

			return SchedulingTemplates.StandardThirdPlace(
				competitionInstance,
				data,
				phaseIndex);
		}
		
		public override Competition GenerateInstance(CompetitionInstanceData instanceData)
		{
			return new TORMETROWorldCup(instanceData);
		}
	}
}
