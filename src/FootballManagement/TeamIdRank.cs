/*
 * Pairs a TeamId with an integer rank value.
 */
namespace FootballManagement
{
	public struct TeamIdRank
	{
		public TeamId teamId;
		public int rank;

		public TeamIdRank(TeamId teamId, int rank)
		{
			this.teamId = teamId;
			this.rank = rank;
		}
	}
}
