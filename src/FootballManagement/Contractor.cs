namespace FootballManagement
{
	/// <summary>
	/// The other side of a player's contract: a team or a sponsor. Only teams carry team data.
	/// </summary>
	public class Contractor
	{
		public virtual TeamData Data
		{
			get { return null; }
		}
	}
}
