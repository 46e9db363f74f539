namespace FootballManagement
{
	/// <summary>
	/// Index of a kit in a team's shirt list: the first is worn at home, the second away.
	/// </summary>
	public enum ShirtUse
	{
		Home = 0,
		Away = 1
	}
}
