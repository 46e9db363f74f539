/// <summary>
/// Item team property values; UNDEFINED is zero and thus the default.
/// </summary>
public enum ItemTeamProperty
{
    UNDEFINED,
    DEFENSE,
    ATTACK,
    OVERALL
}
