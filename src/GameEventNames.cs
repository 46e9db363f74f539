/// <summary>
/// String names matching the GameEvent members one for one and in the same order. Each value equals
/// its constant's name, which is what ToString returns for a single GameEvent member, so the two
/// convert by name. Keep both lists in step when adding events.
/// </summary>
public static class GameEventNames
{
    public const string Unknown = "Unknown";
    public const string Interrupt = "Interrupt";
    public const string Timeout = "Timeout";
    public const string Receive = "Receive";
    public const string ReceiveStop = "ReceiveStop";
    public const string Intercept = "Intercept";
    public const string InterceptStop = "InterceptStop";
    public const string Save = "Save";
    public const string Block = "Block";
    public const string Corner = "Corner";
    public const string OffSide = "OffSide";
    public const string OutOfPlay = "OutOfPlay";
    public const string Foul = "Foul";
    public const string Goal = "Goal";
    public const string Assist = "Assist";
    public const string Dribbling = "Dribbling";
    public const string Tackle = "Tackle";
    public const string Kick = "Kick";
    public const string YellowCard = "YellowCard";
    public const string RedCard = "RedCard";
    public const string Injury = "Injury";
    public const string Hit = "Hit";
    public const string Success = "Success";
    public const string Failure = "Failure";
}
