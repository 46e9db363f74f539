/// <summary>
/// Resource types of the stadium storages, by the ids they are registered under in
/// FootballResourceManager: the stadium of the primary pool, and the background one of the secondary pool.
/// </summary>
public enum ResourceLoadTypes
{
	STADIUM = FootballResourceManager._TYPE_PRIMARY_STADIUM,
	BACKGROUND_STADIUM = FootballResourceManager._TYPE_SECONDARY_STADIUM,
}
