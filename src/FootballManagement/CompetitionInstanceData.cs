using System;
using System.Collections.Generic;
using UnityEngine;

namespace FootballManagement
{
	/// <summary>
	/// The state of one running edition of a competition: its status, its phases with groups,
	/// matches and group rankings, and the final ranking of the whole competition. Phase and group
	/// numbers are 1-based.
	/// </summary>
	public class CompetitionInstanceData : IItemHash
	{
		/// <summary>
		/// Quick instances hold only a result; Complete ones have every match scheduled and played.
		/// </summary>
		public enum SimulationType
		{
			Quick,
			Complete
		}

		public struct CompetitionInstanceDataInfo
		{
			public string id;
			public int competitionId;
			public CompetitionStatus status;
			public int year;	//!< Year of the final phase.
			public SimulationType simulation;
			public int numPromotionsAndRelegations;
			public List<TeamId> ranking;
			public List<CompetitionInstancePhaseData> phases;
		}

		private const int PointsForWin = 3;
		private const int PointsForDraw = 1;

		private CompetitionInstanceDataInfo info;
		private int _HashCode;
		private Competition competitionScheduler;

		/// <summary>
		/// Raised with the instance HashCode when the status becomes Completed.
		/// </summary>
		public event Action<int> OnCompleted;

		/// <summary>
		/// initScheduler is false for instances read from a save, whose schedulers are set up by
		/// InitScheduler once the competitions are loaded.
		/// </summary>
		public CompetitionInstanceData(CompetitionInstanceDataInfo init, bool initScheduler)
		{
			info = init;
			if (info.ranking == null)
			{
				info.ranking = new List<TeamId>();
			}
			_HashCode = info.id.GetHashCode();
			if (initScheduler)
			{
				dirty = true;
				InitScheduler();
			}
		}

		public override string ID
		{
			get { return info.id; }
			set { info.id = value; }
		}

		public override int HashCode
		{
			get { return _HashCode; }
			set { _HashCode = value; }
		}

		public int CompetitionId { get { return info.competitionId; } }
		public int Year { get { return info.year; } }
		public SimulationType Simulation { get { return info.simulation; } }
		public int NumPromotionsAndRelegations { get { return info.numPromotionsAndRelegations; } }

		public CompetitionStatus Status
		{
			get { return info.status; }
			set
			{
				if (info.status == value)
				{
					return;
				}
				info.status = value;
				dirty = true;
				if (value == CompetitionStatus.Completed && OnCompleted != null)
				{
					OnCompleted(_HashCode);
				}
			}
		}

		/// <summary>
		/// The competition's teams from first to last. It is filled when the instance completes, or
		/// by quick schedulers through AddToRanking.
		/// </summary>
		public List<TeamId> Ranking { get { return info.ranking; } }

		/// <summary>
		/// The definition version that applies to this edition's final year.
		/// </summary>
		public CompetitionData Competition
		{
			get { return ManagementDataManager.GetInstance().GetCompetitionByIdVersionForFinalYear(info.competitionId, info.year); }
		}

		/// <summary>
		/// Null for competitions that schedule through the instructions of their phases.
		/// </summary>
		public Competition CompetitionScheduler { get { return competitionScheduler; } }

		/// <summary>
		/// True once the instance has a phase list to keep, which quick results do not have.
		/// </summary>
		public bool PhasesHaveBeenSimulated { get { return info.phases != null; } }

		public int InitialPhaseYear { get { return info.year + Competition.EarliestPhasesYearOffset; } }

		/// <summary>
		/// The last week of the edition in calendar years.
		/// </summary>
		public WeekOfYear FinalWeek
		{
			get
			{
				WeekOfYear finalWeek = Competition.FinalWeek;
				finalWeek.year += info.year;
				return finalWeek;
			}
		}

		public CompetitionInstancePhaseData FinalPhase { get { return GetPhase(Competition.FinalPhaseNum); } }

		public void InitScheduler()
		{
			CompetitionData competition = Competition;
			competitionScheduler = null;
			if (competition != null)
			{
				Competition template = MatchesGenerationEvaluator.Instance.GetCompetition(info.competitionId, competition.Version);
				if (template != null)
				{
					competitionScheduler = template.GenerateInstance(this);
				}
			}
		}

		#region Phases

		public CompetitionInstancePhaseData GetPhase(int phaseNum)
		{
			return info.phases[phaseNum - 1];
		}

		/// <summary>
		/// Replaces the list's contents with the phases. The group lists are shared, so changes
		/// are stored with one of the ApplyData calls.
		/// </summary>
		public void GetPhases(ref List<CompetitionInstancePhaseData> phases)
		{
			if (phases == null)
			{
				phases = new List<CompetitionInstancePhaseData>();
			}
			phases.Clear();
			if (info.phases != null)
			{
				phases.AddRange(info.phases);
			}
		}

		/// <summary>
		/// Stores the phase, updates the instance status and, when the instance completes, applies
		/// its outcomes (promotions and relegations).
		/// </summary>
		public void ApplyData(CompetitionInstancePhaseData phase, int phaseNum)
		{
			StorePhase(phase, phaseNum);
			UpdateStatus(true);
		}

		/// <summary>
		/// Stores the phase and updates the instance status without applying outcomes.
		/// </summary>
		public void ApplyDataNoOutcomes(CompetitionInstancePhaseData phase, int phaseNum)
		{
			StorePhase(phase, phaseNum);
			UpdateStatus(false);
		}

		public void ApplyDataNoOutcomesNoUpdateStatus(CompetitionInstancePhaseData phase, int phaseNum)
		{
			StorePhase(phase, phaseNum);
		}

		private void StorePhase(CompetitionInstancePhaseData phase, int phaseNum)
		{
			if (info.phases == null)
			{
				info.phases = new List<CompetitionInstancePhaseData>();
			}
			while (info.phases.Count < phaseNum)
			{
				CompetitionInstancePhaseData empty = new CompetitionInstancePhaseData();
				empty.status = CompetitionStatus.Uninitialized;
				empty.groups = new List<CompetitionInstanceGroup>();
				info.phases.Add(empty);
			}
			info.phases[phaseNum - 1] = phase;
			dirty = true;
		}

		/// <summary>
		/// Running once a phase has started, Completed once every phase is. On completion the
		/// competition ranking is built from the phases' ranking sources.
		/// </summary>
		private void UpdateStatus(bool applyOutcomes)
		{
			if (info.phases == null || info.phases.Count == 0)
			{
				return;
			}
			bool allCompleted = true;
			bool anyStarted = false;
			for (int i = 0; i < info.phases.Count; i++)
			{
				if (info.phases[i].status != CompetitionStatus.Completed)
				{
					allCompleted = false;
				}
				if (info.phases[i].status == CompetitionStatus.Running || info.phases[i].status == CompetitionStatus.Completed)
				{
					anyStarted = true;
				}
			}
			if (allCompleted)
			{
				if (info.status != CompetitionStatus.Completed)
				{
					GenerateCompetitionRanking();
					if (applyOutcomes)
					{
						ApplyOutcomes();
					}
					Status = CompetitionStatus.Completed;
				}
			}
			else if (anyStarted && info.status == CompetitionStatus.Uninitialized)
			{
				Status = CompetitionStatus.Running;
			}
		}

		/// <summary>
		/// A phase is complete when it has been scheduled and none of its matches is open.
		/// </summary>
		public bool PhaseIsComplete(int phaseNum)
		{
			CompetitionInstancePhaseData phase = GetPhase(phaseNum);
			if (phase.status == CompetitionStatus.Completed)
			{
				return true;
			}
			if (phase.status != CompetitionStatus.Running || phase.groups == null || phase.groups.Count == 0)
			{
				return false;
			}
			for (int i = 0; i < phase.groups.Count; i++)
			{
				List<MatchData> matches = phase.groups[i].matches;
				if (matches == null)
				{
					continue;
				}
				for (int j = 0; j < matches.Count; j++)
				{
					if (matches[j].open)
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// True when one of the phases is played in the given calendar year.
		/// </summary>
		public bool HasPhasesInYear(int year)
		{
			List<CompetitionPhaseData> phases = Competition.Phases;
			for (int i = 0; i < phases.Count; i++)
			{
				if (info.year + phases[i].yearsOffset == year)
				{
					return true;
				}
			}
			return false;
		}

		public List<int> GetPhasesNumsTeamPlaysIn(Team team)
		{
			List<int> ret = new List<int>();
			List<PhaseAndGroupNum> phasesAndGroups = GetPhasesNumsAndGroupTeamPlaysIn(team);
			for (int i = 0; i < phasesAndGroups.Count; i++)
			{
				ret.AddIfNew(phasesAndGroups[i].phaseNum);
			}
			return ret;
		}

		public List<PhaseAndGroupNum> GetPhasesNumsAndGroupTeamPlaysIn(Team team)
		{
			List<PhaseAndGroupNum> ret = new List<PhaseAndGroupNum>();
			if (info.phases == null)
			{
				return ret;
			}
			TeamId teamId = team.Data.CompleteId;
			for (int i = 0; i < info.phases.Count; i++)
			{
				List<CompetitionInstanceGroup> groups = info.phases[i].groups;
				if (groups == null)
				{
					continue;
				}
				for (int j = 0; j < groups.Count; j++)
				{
					if (GroupHasTeam(groups[j], teamId))
					{
						PhaseAndGroupNum phaseAndGroup = new PhaseAndGroupNum();
						phaseAndGroup.phaseNum = i + 1;
						phaseAndGroup.groupNum = j + 1;
						ret.Add(phaseAndGroup);
					}
				}
			}
			return ret;
		}

		private static bool GroupHasTeam(CompetitionInstanceGroup group, TeamId teamId)
		{
			if (group.matches != null)
			{
				for (int k = 0; k < group.matches.Count; k++)
				{
					if (group.matches[k].AnyOfTeamsPlaysIt(teamId))
					{
						return true;
					}
				}
			}
			if (group.ranking != null)
			{
				for (int k = 0; k < group.ranking.Count; k++)
				{
					if (group.ranking[k].teamId == teamId)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Every team that plays a match in the instance, in order of first appearance.
		/// </summary>
		public List<TeamId> GetAllTeamsCompleteIds()
		{
			List<TeamId> ret = new List<TeamId>();
			if (info.phases != null)
			{
				for (int i = 0; i < info.phases.Count; i++)
				{
					List<CompetitionInstanceGroup> groups = info.phases[i].groups;
					if (groups == null)
					{
						continue;
					}
					for (int j = 0; j < groups.Count; j++)
					{
						if (groups[j].matches != null)
						{
							ret.AddRangeIfNew(groups[j].AllTeamsCompleteIds);
						}
					}
				}
			}
			ret.AddRangeIfNew(info.ranking);
			return ret;
		}

		public List<Match> GetMatches(int phaseNum, int groupNum)
		{
			List<Match> ret = new List<Match>();
			List<MatchData> matches = GetPhase(phaseNum).groups[groupNum - 1].matches;
			for (int i = 0; i < matches.Count; i++)
			{
				ret.Add(new Match(matches[i], this, phaseNum, groupNum, i + 1));
			}
			return ret;
		}

		#endregion

		#region Rankings

		/// <summary>
		/// Appends the teams, in the given order, after those already ranked.
		/// </summary>
		public void AddToRanking(List<Team> teams)
		{
			for (int i = 0; i < teams.Count; i++)
			{
				info.ranking.AddIfNew(teams[i].Data.CompleteId);
			}
			dirty = true;
		}

		/// <summary>
		/// 1-based position in the competition ranking. While the instance has no ranking yet, the
		/// position in the group of the final phase (or the latest started phase) that holds the
		/// team; 0 when the team is not found.
		/// </summary>
		public int GetTeamRank(TeamId teamId)
		{
			int index = info.ranking.IndexOf(teamId);
			if (index >= 0)
			{
				return index + 1;
			}
			if (info.phases == null)
			{
				return 0;
			}
			int finalPhaseNum = Competition.FinalPhaseNum;
			for (int i = info.phases.Count; i >= 1; i--)
			{
				int phaseNum = (i == info.phases.Count) ? finalPhaseNum : i;
				CompetitionInstancePhaseData phase = GetPhase(phaseNum);
				if (phase.groups == null)
				{
					continue;
				}
				for (int j = 0; j < phase.groups.Count; j++)
				{
					if (phase.groups[j].ranking != null)
					{
						int position = phase.groups[j].TeamRankingPosition(teamId);
						if (position > 0)
						{
							return position;
						}
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Every team of the group with no points, in the order they first appear in its matches.
		/// </summary>
		public List<RankingData> InitializePhaseRanking(int phaseNum, int groupNum)
		{
			List<RankingData> ranking = new List<RankingData>();
			List<TeamId> teams = GetPhase(phaseNum).groups[groupNum - 1].AllTeamsCompleteIds;
			for (int i = 0; i < teams.Count; i++)
			{
				RankingData data = new RankingData();
				data.teamId = teams[i];
				data.score = 0;
				ranking.Add(data);
			}
			return ranking;
		}

		/// <summary>
		/// Ranks the group's teams by points (3 a win, 1 a draw) over its played matches; ties are
		/// broken by the phase's tie-solution steps.
		/// </summary>
		public List<RankingData> GeneratePhaseGroupRanking(int phaseNum, int groupNum)
		{
			CompetitionInstanceGroup group = GetPhase(phaseNum).groups[groupNum - 1];
			return RankTeams(phaseNum, group.AllTeamsCompleteIds, group.matches);
		}

		/// <summary>
		/// Ranks the given teams over all played matches of the phase, then keeps only those listed
		/// in teamsToKeep, in their ranking order.
		/// </summary>
		public List<RankingData> GeneratePhaseRanking(int phaseNum, List<Team> teams, List<TeamId> teamsToKeep)
		{
			List<TeamId> teamsIds = new List<TeamId>();
			for (int i = 0; i < teams.Count; i++)
			{
				teamsIds.Add(teams[i].Data.CompleteId);
			}
			List<MatchData> matches = new List<MatchData>();
			CompetitionInstancePhaseData phase = GetPhase(phaseNum);
			for (int i = 0; i < phase.groups.Count; i++)
			{
				matches.AddRange(phase.groups[i].matches);
			}
			List<RankingData> ranking = RankTeams(phaseNum, teamsIds, matches);
			List<RankingData> ret = new List<RankingData>();
			for (int i = 0; i < ranking.Count; i++)
			{
				if (teamsToKeep.Contains(ranking[i].teamId))
				{
					ret.Add(ranking[i]);
				}
			}
			return ret;
		}

		private List<RankingData> RankTeams(int phaseNum, List<TeamId> teams, List<MatchData> matches)
		{
			Dictionary<int, int> points = new Dictionary<int, int>();
			for (int i = 0; i < teams.Count; i++)
			{
				points[teams[i].teamId] = 0;
			}
			for (int i = 0; i < matches.Count; i++)
			{
				MatchData match = matches[i];
				if (match.open || !points.ContainsKey(match.homeTeamId.teamId) || !points.ContainsKey(match.awayTeamId.teamId))
				{
					continue;
				}
				MatchScores scores = GetMatchScores(match);
				if (scores.homeScore > scores.awayScore)
				{
					points[match.homeTeamId.teamId] += PointsForWin;
				}
				else if (scores.homeScore < scores.awayScore)
				{
					points[match.awayTeamId.teamId] += PointsForWin;
				}
				else
				{
					points[match.homeTeamId.teamId] += PointsForDraw;
					points[match.awayTeamId.teamId] += PointsForDraw;
				}
			}

			List<int> allTeams = new List<int>();
			for (int i = 0; i < teams.Count; i++)
			{
				allTeams.Add(teams[i].teamId);
			}
			List<RankingTieSolutionStep> steps = GetTieSolutionSteps(phaseNum);
			List<TeamId> sorted = SortByStep(phaseNum, teams, RankingTieSolutionStep.Score, points, allTeams);
			List<TeamId> order = new List<TeamId>();
			int start = 0;
			while (start < sorted.Count)
			{
				int end = start + 1;
				while (end < sorted.Count && points[sorted[end].teamId] == points[sorted[start].teamId])
				{
					end++;
				}
				List<TeamId> tied = sorted.GetRange(start, end - start);
				if (tied.Count > 1 && steps.Count > 0)
				{
					tied = SplitAndResolve(phaseNum, SortByStep(phaseNum, tied, steps[0], points, allTeams), steps, 0, points, allTeams);
				}
				order.AddRange(tied);
				start = end;
			}

			List<RankingData> ranking = new List<RankingData>();
			for (int i = 0; i < order.Count; i++)
			{
				RankingData data = new RankingData();
				data.teamId = order[i];
				data.score = points[order[i].teamId];
				ranking.Add(data);
			}
			return ranking;
		}

		/// <summary>
		/// The teams are sorted by steps[stepIndex]; each run still equal on it is sorted by the
		/// next step, and so on. Direct-match steps count only the matches among the teams of the
		/// run, so a step that separates some of them restarts the head-to-head among the rest.
		/// </summary>
		private List<TeamId> SplitAndResolve(int phaseNum, List<TeamId> sorted, List<RankingTieSolutionStep> steps, int stepIndex, Dictionary<int, int> points, List<int> allTeams)
		{
			List<int> tiedIds = TeamsIds(sorted);
			List<TeamId> ret = new List<TeamId>();
			int start = 0;
			while (start < sorted.Count)
			{
				int value = TeamStepValue(phaseNum, steps[stepIndex], sorted[start], tiedIds, points, allTeams);
				int end = start + 1;
				while (end < sorted.Count && TeamStepValue(phaseNum, steps[stepIndex], sorted[end], tiedIds, points, allTeams) == value)
				{
					end++;
				}
				List<TeamId> stillTied = sorted.GetRange(start, end - start);
				if (stillTied.Count > 1 && stepIndex + 1 < steps.Count)
				{
					List<TeamId> next = SortByStep(phaseNum, stillTied, steps[stepIndex + 1], points, allTeams);
					stillTied = SplitAndResolve(phaseNum, next, steps, stepIndex + 1, points, allTeams);
				}
				ret.AddRange(stillTied);
				start = end;
			}
			return ret;
		}

		private List<TeamId> SortByStep(int phaseNum, List<TeamId> teams, RankingTieSolutionStep step, Dictionary<int, int> points, List<int> allTeams)
		{
			List<int> tiedIds = TeamsIds(teams);
			List<TeamId> sorted = new List<TeamId>(teams);
			if (step == RankingTieSolutionStep.CoinToss)
			{
				for (int i = sorted.Count - 1; i > 0; i--)
				{
					int j = UnityEngine.Random.Range(0, i + 1);
					TeamId aux = sorted[i];
					sorted[i] = sorted[j];
					sorted[j] = aux;
				}
				return sorted;
			}
			Dictionary<int, int> values = new Dictionary<int, int>();
			for (int i = 0; i < sorted.Count; i++)
			{
				values[sorted[i].teamId] = TeamStepValue(phaseNum, step, sorted[i], tiedIds, points, allTeams);
			}
			// Stable: teams equal on this step keep their previous order.
			List<KeyValuePair<int, TeamId>> indexed = new List<KeyValuePair<int, TeamId>>();
			for (int i = 0; i < sorted.Count; i++)
			{
				indexed.Add(new KeyValuePair<int, TeamId>(i, sorted[i]));
			}
			indexed.Sort(delegate (KeyValuePair<int, TeamId> a, KeyValuePair<int, TeamId> b)
			{
				int compare = values[b.Value.teamId].CompareTo(values[a.Value.teamId]);
				return compare != 0 ? compare : a.Key.CompareTo(b.Key);
			});
			for (int i = 0; i < indexed.Count; i++)
			{
				sorted[i] = indexed[i].Value;
			}
			return sorted;
		}

		/// <summary>
		/// The team's value for a step; higher ranks first. Direct steps count only the matches
		/// among the tied teams.
		/// </summary>
		private int TeamStepValue(int phaseNum, RankingTieSolutionStep step, TeamId team, List<int> tiedIds, Dictionary<int, int> points, List<int> allTeams)
		{
			switch (step)
			{
				case RankingTieSolutionStep.Score:
					return points[team.teamId];
				case RankingTieSolutionStep.DirectMatchesScore:
					return DirectMatchesPoints(phaseNum, team.teamId, tiedIds);
				case RankingTieSolutionStep.DirectMatchesGoalDifference:
					return CompetitionInstanceRankingsCalculator.TeamGoalsDifference(this, phaseNum, team.teamId, tiedIds);
				case RankingTieSolutionStep.CompetitionGoalDifference:
					return CompetitionInstanceRankingsCalculator.TeamGoalsDifference(this, phaseNum, team.teamId, allTeams);
				case RankingTieSolutionStep.CompetitionGoals:
					return CompetitionInstanceRankingsCalculator.TeamGoalsScoredInPhase(this, phaseNum, team.teamId, allTeams);
				case RankingTieSolutionStep.DirectMatchesGoals:
					return CompetitionInstanceRankingsCalculator.TeamGoalsScoredInPhase(this, phaseNum, team.teamId, tiedIds);
				case RankingTieSolutionStep.DirectAwayMatchesGoals:
					return CompetitionInstanceRankingsCalculator.TeamGoalsScoredInPhaseAwayMatches(this, phaseNum, team.teamId, tiedIds);
				case RankingTieSolutionStep.CompetitionAwayMatchesGoals:
					return CompetitionInstanceRankingsCalculator.TeamGoalsScoredInPhaseAwayMatches(this, phaseNum, team.teamId, allTeams);
			}
			return 0;
		}

		private int DirectMatchesPoints(int phaseNum, int teamId, List<int> tiedIds)
		{
			int total = 0;
			List<MatchData> matches = GetDirectMatchesInPhase(GetPhase(phaseNum), tiedIds);
			for (int i = 0; i < matches.Count; i++)
			{
				MatchScores scores = GetMatchScores(matches[i]);
				int own = (matches[i].homeTeamId.teamId == teamId) ? scores.homeScore : scores.awayScore;
				int other = (matches[i].homeTeamId.teamId == teamId) ? scores.awayScore : scores.homeScore;
				if (matches[i].homeTeamId.teamId != teamId && matches[i].awayTeamId.teamId != teamId)
				{
					continue;
				}
				total += own > other ? PointsForWin : (own == other ? PointsForDraw : 0);
			}
			return total;
		}

		private static List<int> TeamsIds(List<TeamId> teams)
		{
			List<int> ret = new List<int>();
			for (int i = 0; i < teams.Count; i++)
			{
				ret.Add(teams[i].teamId);
			}
			return ret;
		}

		/// <summary>
		/// The phase's own steps; else the defaults of its tie-solution type; else the
		/// competition's.
		/// </summary>
		private List<RankingTieSolutionStep> GetTieSolutionSteps(int phaseNum)
		{
			CompetitionData competition = Competition;
			CompetitionPhaseData phase = competition.Phases[phaseNum - 1];
			if (phase.rankingTieSolutionSteps != null && phase.rankingTieSolutionSteps.Count > 0)
			{
				return phase.rankingTieSolutionSteps;
			}
			bool twoLegs = phase.legs == CompetitionPhaseLegs.Two;
			switch (phase.rankingTieSolutionType)
			{
				case RankingTieSolutionType.Avulsa:
					return RankingTieSolution.GetAvulsaSolutionSteps();
				case RankingTieSolutionType.DirectFirst:
					return twoLegs ? RankingTieSolution.GetDefaultDirectFirstGlobalLastSolutionSteps2Legs() : RankingTieSolution.GetDefaultDirectFirstGlobalLastSolutionSteps1Leg();
				case RankingTieSolutionType.GlobalFirst:
					return twoLegs ? RankingTieSolution.GetDefaultGlobalFirstDirectLastSolutionSteps2Legs() : RankingTieSolution.GetDefaultGlobalFirstDirectLastSolutionSteps1Leg();
				case RankingTieSolutionType.OnlyGlobal:
					return twoLegs ? RankingTieSolution.GetDefaultOnlyGlobalSolutionSteps2Legs() : RankingTieSolution.GetDefaultOnlyGlobalSolutionSteps1Leg();
				case RankingTieSolutionType.OnlyDirect:
					return twoLegs ? RankingTieSolution.GetDefaultOnlyDirectSolutionSteps2Legs() : RankingTieSolution.GetDefaultOnlyDirectSolutionSteps1Leg();
			}
			if (competition.RankingTieSolutionSteps != null)
			{
				return competition.RankingTieSolutionSteps;
			}
			return RankingTieSolution.GetAvulsaSolutionSteps();
		}

		/// <summary>
		/// The match's goals, with one more for the side that won a penalty shoot-out.
		/// </summary>
		public static MatchScores GetMatchScores(MatchData match)
		{
			MatchScores scores = new MatchScores();
			scores.homeScore = match.goalsHomeTeam;
			scores.awayScore = match.goalsAwayTeam;
			if (match.penaltyGoalsHomeTeam >= 0 && match.penaltyGoalsAwayTeam >= 0)
			{
				if (match.penaltyGoalsHomeTeam > match.penaltyGoalsAwayTeam)
				{
					scores.homeScore++;
				}
				else if (match.penaltyGoalsHomeTeam < match.penaltyGoalsAwayTeam)
				{
					scores.awayScore++;
				}
			}
			return scores;
		}

		/// <summary>
		/// Played matches of the phase whose two teams are both in allTeams.
		/// </summary>
		public List<MatchData> GetDirectMatchesInPhase(CompetitionInstancePhaseData phase, List<int> allTeams)
		{
			List<MatchData> ret = new List<MatchData>();
			for (int i = 0; i < phase.groups.Count; i++)
			{
				List<MatchData> matches = phase.groups[i].matches;
				if (matches == null)
				{
					continue;
				}
				for (int j = 0; j < matches.Count; j++)
				{
					MatchData match = matches[j];
					if (!match.open && allTeams.Contains(match.homeTeamId.teamId) && allTeams.Contains(match.awayTeamId.teamId))
					{
						ret.Add(match);
					}
				}
			}
			return ret;
		}

		public List<MatchData> GetDirectMatchesInPhase(CompetitionInstancePhaseData phase, int team1Id, int team2Id)
		{
			return GetDirectMatchesInPhase(phase, new List<int>() { team1Id, team2Id });
		}

		/// <summary>
		/// Adds the teams of one outcome group of a phase to the ranking, in the phase's order.
		/// </summary>
		private void GenerateCompetitionRanking()
		{
			CompetitionData competition = Competition;
			List<CompetitionRankingSource> sources = competition.RankingSources;
			for (int i = 0; i < sources.Count; i++)
			{
				CompetitionRankingSource source = sources[i];
				info.ranking.AddRangeIfNew(GetPhaseOutcomeTeams(source.phaseNum, source.teamsGroup));
			}
			// Teams no source names (a phase without rank orders) follow, from the last phase back.
			for (int i = info.phases.Count; i >= 1; i--)
			{
				CompetitionInstancePhaseData phase = GetPhase(i);
				if (competition.Phases[i - 1].type == CompetitionPhaseType.RoundRobin)
				{
					info.ranking.AddRangeIfNew(phase.GetTeamsByRankInAllGroups());
				}
				else
				{
					info.ranking.AddRangeIfNew(phase.WinnersIds);
					info.ranking.AddRangeIfNew(phase.LoosersIds);
				}
			}
		}

		/// <summary>
		/// Round robin: per group, the winners first, then the potential winners, then the losers,
		/// then the potential losers and, at the bottom, the deep losers; rows are interleaved across
		/// groups. Direct matches: the winners or the losers of the ties.
		/// </summary>
		private List<TeamId> GetPhaseOutcomeTeams(int phaseNum, CompetitionPhaseOutcomeTeamsGroup teamsGroup)
		{
			CompetitionPhaseData phaseData = Competition.Phases[phaseNum - 1];
			CompetitionInstancePhaseData phase = GetPhase(phaseNum);
			if (phaseData.type == CompetitionPhaseType.DirectMatches)
			{
				switch (teamsGroup)
				{
					case CompetitionPhaseOutcomeTeamsGroup.Winners:
						return phase.WinnersIds;
					case CompetitionPhaseOutcomeTeamsGroup.Loosers:
						return phase.LoosersIds;
				}
				return new List<TeamId>();
			}
			int top = phaseData.numWinnersPerGroup;
			int potentialTop = phaseData.numPotentialWinnersPerGroup;
			int potentialBottom = phaseData.numPotentialLoosersPerGroup;
			int bottom = phaseData.numDeepLoosersPerGroup;
			switch (teamsGroup)
			{
				case CompetitionPhaseOutcomeTeamsGroup.Winners:
					return phase.GetTeamsByRankInAllGroups(0, top);
				case CompetitionPhaseOutcomeTeamsGroup.PotentialWinners:
					return phase.GetTeamsByRankInAllGroups(top, potentialTop);
				case CompetitionPhaseOutcomeTeamsGroup.Loosers:
					return phase.GetAllTeamsByRankInAllGroupsLeaving(top + potentialTop, potentialBottom + bottom);
				case CompetitionPhaseOutcomeTeamsGroup.PotentialLoosers:
					List<TeamId> potentialLoosers = phase.GetLastTeamsByRankInAllGroupsSkipping(potentialBottom, bottom);
					potentialLoosers.Reverse();
					return potentialLoosers;
				case CompetitionPhaseOutcomeTeamsGroup.DeepLoosers:
					return phase.GetLastTeamsByRankInAllGroups(bottom);
			}
			return new List<TeamId>();
		}

		public List<TeamId> FinalWinners
		{
			get
			{
				CompetitionPhaseData phaseData = Competition.FinalPhase;
				CompetitionInstancePhaseData phase = FinalPhase;
				if (phaseData.type == CompetitionPhaseType.DirectMatches)
				{
					return phase.WinnersIds;
				}
				return phase.GetTopRankedTeamIdsInEachGroup(phaseData.numWinnersPerGroup);
			}
		}

		public List<TeamId> FinalPotentialWinners
		{
			get
			{
				CompetitionPhaseData phaseData = Competition.FinalPhase;
				if (phaseData.type == CompetitionPhaseType.DirectMatches)
				{
					return new List<TeamId>();
				}
				return FinalPhase.GetTeamsByRankInAllGroups(phaseData.numWinnersPerGroup, phaseData.numPotentialWinnersPerGroup);
			}
		}

		/// <summary>
		/// The top TotNumPromotion teams of the ranking.
		/// </summary>
		public List<TeamId> PromotedTeams
		{
			get
			{
				int numPromoted = Mathf.Min(Competition.TotNumPromotion, info.ranking.Count);
				return info.ranking.GetRange(0, numPromoted);
			}
		}

		/// <summary>
		/// The bottom TotNumRelegation teams of the ranking, last-placed first.
		/// </summary>
		public List<TeamId> RelegatedTeams
		{
			get
			{
				int numRelegated = Mathf.Min(Competition.TotNumRelegation, info.ranking.Count);
				List<TeamId> ret = info.ranking.GetRange(info.ranking.Count - numRelegated, numRelegated);
				ret.Reverse();
				return ret;
			}
		}

		/// <summary>
		/// The ranking below the promoted teams, best first.
		/// </summary>
		public List<TeamId> NotPromotedTeams
		{
			get
			{
				int numPromoted = Mathf.Min(Competition.TotNumPromotion, info.ranking.Count);
				return info.ranking.GetRange(numPromoted, info.ranking.Count - numPromoted);
			}
		}

		#endregion

		#region Phase statistics

		public int TeamMatchesWonInPhase(int phaseNum, int teamId)
		{
			int matchesWon = 0;
			List<MatchData> matches = PlayedMatchesOfTeamInPhase(phaseNum, teamId);
			for (int i = 0; i < matches.Count; i++)
			{
				if (matches[i].WinnerId.teamId == teamId)
				{
					matchesWon++;
				}
			}
			return matchesWon;
		}

		public int TeamMatchesLostInPhase(int phaseNum, int teamId)
		{
			int matchesLost = 0;
			List<MatchData> matches = PlayedMatchesOfTeamInPhase(phaseNum, teamId);
			for (int i = 0; i < matches.Count; i++)
			{
				if (matches[i].LooserId.teamId == teamId)
				{
					matchesLost++;
				}
			}
			return matchesLost;
		}

		public int TeamGoalsScoredInPhase(int phaseNum, int teamId)
		{
			int goals = 0;
			List<MatchData> matches = PlayedMatchesOfTeamInPhase(phaseNum, teamId);
			for (int i = 0; i < matches.Count; i++)
			{
				goals += (matches[i].homeTeamId.teamId == teamId) ? matches[i].goalsHomeTeam : matches[i].goalsAwayTeam;
			}
			return goals;
		}

		public int TeamGoalsTakenInPhase(int phaseNum, int teamId)
		{
			int goals = 0;
			List<MatchData> matches = PlayedMatchesOfTeamInPhase(phaseNum, teamId);
			for (int i = 0; i < matches.Count; i++)
			{
				goals += (matches[i].homeTeamId.teamId == teamId) ? matches[i].goalsAwayTeam : matches[i].goalsHomeTeam;
			}
			return goals;
		}

		/// <summary>
		/// Matches the team has played in the phase.
		/// </summary>
		public int TeamCapsInPhase(int phaseNum, int teamId)
		{
			return PlayedMatchesOfTeamInPhase(phaseNum, teamId).Count;
		}

		private List<MatchData> PlayedMatchesOfTeamInPhase(int phaseNum, int teamId)
		{
			List<MatchData> ret = new List<MatchData>();
			CompetitionInstancePhaseData phase = GetPhase(phaseNum);
			if (phase.groups == null)
			{
				return ret;
			}
			for (int i = 0; i < phase.groups.Count; i++)
			{
				List<MatchData> matches = phase.groups[i].matches;
				if (matches == null)
				{
					continue;
				}
				for (int j = 0; j < matches.Count; j++)
				{
					if (!matches[j].open && (matches[j].homeTeamId.teamId == teamId || matches[j].awayTeamId.teamId == teamId))
					{
						ret.Add(matches[j]);
					}
				}
			}
			return ret;
		}

		#endregion

		#region Promotions and relegations

		/// <summary>
		/// The league's teams for this year are final once every promotion and relegation that
		/// feeds it has been applied; the first year's teams come from the data.
		/// </summary>
		public bool PromotionsAndRelegationsAreComplete()
		{
			if (info.year <= 1)
			{
				return true;
			}
			return info.numPromotionsAndRelegations >= Competition.NumPromotionsAndRelegations;
		}

		public void IncreaseNumPromotionsAndRelegations()
		{
			info.numPromotionsAndRelegations++;
			dirty = true;
		}

		/// <summary>
		/// A completed league moves its promoted and relegated teams into next year's leagues.
		/// </summary>
		private void ApplyOutcomes()
		{
			CompetitionData competition = Competition;
			if (competition.MacroType != CompetitionMacroType.League && competition.MacroType != CompetitionMacroType.LeaguePlayoffOrPlayout)
			{
				return;
			}
			if (competition.TotNumPromotion == 0 && competition.TotNumRelegation == 0)
			{
				return;
			}
			PromotionsAndRelegations.QuickSimulationPromotionAndRelegation(this);
			CompetitionPhaseOutcomes.IncreaseNumPromotionsAndRelegations(new List<CompetitionData>() { competition });
		}

		#endregion
	}
}
