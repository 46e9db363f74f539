namespace FootballManagement
{
	/// <summary>
	/// The other side of a player's contract: a team or a sponsor.
	/// </summary>
	public class Contractor
	{
	}
}
