/// <summary>
/// Competition reach numbered 1 to 4, so a default zero matches no member.
/// </summary>
public enum CompetitionLocality
{
    Local = 1,
    National = 2,
    Continental = 3,
    Global = 4
}
