/*
 * Pairs a Team object with an integer rank value.
 */
namespace FootballManagement
{
	public struct TeamRank
	{
		public Team team;
		public int rank;

		public TeamRank(Team team, int rank)
		{
			this.team = team;
			this.rank = rank;
		}
	}
}
