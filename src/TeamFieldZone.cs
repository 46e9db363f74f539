/// <summary>
/// Pitch zones relative to a team; OwnArea is zero, the default.
/// </summary>
public enum TeamFieldZone
{
    OwnArea,
    Midfield,
    AdversaryArea
}
