/// <summary>
/// Ids of the scopes the simulator's configurators belong to (outcomes, phases, actors,
/// director); each configurator is built with its scope's id.
/// </summary>
public static class IdFactory
{
	public static class Scope
	{
		public const int Outcome = 1;
		public const int Phase = 2;
		public const int Actor = 3;
		public const int Director = 4;
	}
}
