/// <summary>
/// Result codes for achievement manager calls: success, or which reference was null.
/// </summary>
public enum AchievementManagerError
{
    NoError,
    ControllerIsNull,
    AchievementIsNull
}
