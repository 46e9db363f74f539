/// <summary>
/// Multiplayer match states; IN_PROGRESS is zero, so it is the default.
/// </summary>
public enum MultiplayerMatchStateEnum
{
    IN_PROGRESS,
    VICTORY,
    LOSS,
    DRAW,
    WAITING,
    JOIN,
    PLAYIED,
    RESIGN
}
