using System.Collections.Generic;

namespace FootballManagement
{
	/// <summary>
	/// Bookkeeping of the team moves between leagues at the end of a season.
	/// </summary>
	public static class CompetitionPhaseOutcomes
	{
		/// <summary>
		/// Counts one more applied promotion or relegation for next year's instance of each league.
		/// The instance is made if it does not exist yet.
		/// </summary>
		public static void IncreaseNumPromotionsAndRelegations(List<CompetitionData> leagues)
		{
			int nextYear = ManagementDataManager.GetInstance().selectedGame.CurrentCalendarTime.year + 1;
			for (int i = 0; i < leagues.Count; i++)
			{
				CompetitionInstanceData instance = MatchesGeneration.GetOrGenerateCompetitionInstance(leagues[i], nextYear);
				if (instance != null)
				{
					instance.IncreaseNumPromotionsAndRelegations();
				}
			}
		}
	}
}
