/// <summary>
/// Command name strings; each value is its member name in lowercase snake case.
/// </summary>
public static class ActorsCustomCommand
{
	public const string GetPlayChance = "get_play_chance";
	public const string IncrementInactivity = "increment_inactivity";
	public const string ResetPlayedPhases = "reset_played_phases";
	public const string RestoreSkills = "restore_skills";
}
