/*
 * Nine methods each build and return a new list of RankingTieSolutionStep values, so a caller may
 * change the list it gets without touching any other list. Three orderings come in 1-leg and
 * 2-legs pairs: direct matches before competition totals, competition totals before direct
 * matches, or only one of the two groups. Avulsa has no 2-legs partner. Each 2-legs list is its
 * 1-leg partner with an away-goals step added right after every goals step it holds.
 */
using System.Collections.Generic;

namespace FootballManagement
{
	/// <summary>
	/// Default tie-break step lists, one per RankingTieSolutionType. Points (Score) always come
	/// first and a coin toss last; two-leg variants also count away goals in direct matches.
	/// </summary>
	public static class RankingTieSolution
	{
		/// <summary>
		/// Head-to-head among the tied teams first (points, then goal difference), then the whole
		/// competition.
		/// </summary>
		public static List<RankingTieSolutionStep> GetAvulsaSolutionSteps()
		{
			// Six steps, the same as the 1-leg direct-first list but without DirectMatchesGoals,
			// so direct goal difference is followed at once by competition goal difference.
			return new List<RankingTieSolutionStep>() {
				RankingTieSolutionStep.Score,
				RankingTieSolutionStep.DirectMatchesScore,
				RankingTieSolutionStep.DirectMatchesGoalDifference,
				RankingTieSolutionStep.CompetitionGoalDifference,
				RankingTieSolutionStep.CompetitionGoals,
				RankingTieSolutionStep.CoinToss
			};
		}

		/// <summary>
		/// Seven steps: Score, three direct-match steps (points, goal difference, goals), two
		/// competition steps (goal difference, goals), then the coin toss.
		/// </summary>
		public static List<RankingTieSolutionStep> GetDefaultDirectFirstGlobalLastSolutionSteps1Leg()
		{
			return new List<RankingTieSolutionStep>() {
				RankingTieSolutionStep.Score,
				RankingTieSolutionStep.DirectMatchesScore,
				RankingTieSolutionStep.DirectMatchesGoalDifference,
				RankingTieSolutionStep.DirectMatchesGoals,
				RankingTieSolutionStep.CompetitionGoalDifference,
				RankingTieSolutionStep.CompetitionGoals,
				RankingTieSolutionStep.CoinToss
			};
		}

		/// <summary>
		/// Nine steps: the 1-leg list with DirectAwayMatchesGoals after direct goals and
		/// CompetitionAwayMatchesGoals after competition goals.
		/// </summary>
		public static List<RankingTieSolutionStep> GetDefaultDirectFirstGlobalLastSolutionSteps2Legs()
		{
			return new List<RankingTieSolutionStep>() {
				RankingTieSolutionStep.Score,
				RankingTieSolutionStep.DirectMatchesScore,
				RankingTieSolutionStep.DirectMatchesGoalDifference,
				RankingTieSolutionStep.DirectMatchesGoals,
				RankingTieSolutionStep.DirectAwayMatchesGoals,
				RankingTieSolutionStep.CompetitionGoalDifference,
				RankingTieSolutionStep.CompetitionGoals,
				RankingTieSolutionStep.CompetitionAwayMatchesGoals,
				RankingTieSolutionStep.CoinToss
			};
		}

		/// <summary>
		/// The same seven steps as the 1-leg direct-first list, with the two competition steps
		/// moved ahead of the three direct-match steps.
		/// </summary>
		public static List<RankingTieSolutionStep> GetDefaultGlobalFirstDirectLastSolutionSteps1Leg()
		{
			return new List<RankingTieSolutionStep>() {
				RankingTieSolutionStep.Score,
				RankingTieSolutionStep.CompetitionGoalDifference,
				RankingTieSolutionStep.CompetitionGoals,
				RankingTieSolutionStep.DirectMatchesScore,
				RankingTieSolutionStep.DirectMatchesGoalDifference,
				RankingTieSolutionStep.DirectMatchesGoals,
				RankingTieSolutionStep.CoinToss
			};
		}

		/// <summary>
		/// The competition group (goal difference, goals, away goals) comes before the direct
		/// group, and each group keeps its away-goals step last.
		/// </summary>
		public static List<RankingTieSolutionStep> GetDefaultGlobalFirstDirectLastSolutionSteps2Legs()
		{
			return new List<RankingTieSolutionStep>() {
				RankingTieSolutionStep.Score,
				RankingTieSolutionStep.CompetitionGoalDifference,
				RankingTieSolutionStep.CompetitionGoals,
				RankingTieSolutionStep.CompetitionAwayMatchesGoals,
				RankingTieSolutionStep.DirectMatchesScore,
				RankingTieSolutionStep.DirectMatchesGoalDifference,
				RankingTieSolutionStep.DirectMatchesGoals,
				RankingTieSolutionStep.DirectAwayMatchesGoals,
				RankingTieSolutionStep.CoinToss
			};
		}

		/// <summary>
		/// Four steps with no direct-match comparison at all: only competition goal difference and
		/// goals sit between Score and the coin toss.
		/// </summary>
		public static List<RankingTieSolutionStep> GetDefaultOnlyGlobalSolutionSteps1Leg()
		{
			return new List<RankingTieSolutionStep>() {
				RankingTieSolutionStep.Score,
				RankingTieSolutionStep.CompetitionGoalDifference,
				RankingTieSolutionStep.CompetitionGoals,
				RankingTieSolutionStep.CoinToss
			};
		}

		/// <summary>
		/// Only CompetitionAwayMatchesGoals is added to the 1-leg list, because it has no
		/// direct-match step to pair an away-goals step with.
		/// </summary>
		public static List<RankingTieSolutionStep> GetDefaultOnlyGlobalSolutionSteps2Legs()
		{
			return new List<RankingTieSolutionStep>() {
				RankingTieSolutionStep.Score,
				RankingTieSolutionStep.CompetitionGoalDifference,
				RankingTieSolutionStep.CompetitionGoals,
				RankingTieSolutionStep.CompetitionAwayMatchesGoals,
				RankingTieSolutionStep.CoinToss
			};
		}

		/// <summary>
		/// Five steps with no competition-wide step, so the coin toss comes right after direct
		/// goals.
		/// </summary>
		public static List<RankingTieSolutionStep> GetDefaultOnlyDirectSolutionSteps1Leg()
		{
			return new List<RankingTieSolutionStep>() {
				RankingTieSolutionStep.Score,
				RankingTieSolutionStep.DirectMatchesScore,
				RankingTieSolutionStep.DirectMatchesGoalDifference,
				RankingTieSolutionStep.DirectMatchesGoals,
				RankingTieSolutionStep.CoinToss
			};
		}

		/// <summary>
		/// The 1-leg direct-only list with DirectAwayMatchesGoals after direct goals; competition
		/// totals are never looked at.
		/// </summary>
		public static List<RankingTieSolutionStep> GetDefaultOnlyDirectSolutionSteps2Legs()
		{
			return new List<RankingTieSolutionStep>() {
				RankingTieSolutionStep.Score,
				RankingTieSolutionStep.DirectMatchesScore,
				RankingTieSolutionStep.DirectMatchesGoalDifference,
				RankingTieSolutionStep.DirectMatchesGoals,
				RankingTieSolutionStep.DirectAwayMatchesGoals,
				RankingTieSolutionStep.CoinToss
			};
		}
	}
}
