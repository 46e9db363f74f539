/// <summary>
/// Tests on a simulated player's flags (ActorData.Flags): the main player is the one the human
/// plays, which SimulatorTools marks with PlayerFlags.Human.
/// </summary>
public static class MatchPlayerFlags
{
	public const int Main = (int)PlayerFlags.Human;
}
