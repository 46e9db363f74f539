/// <summary>
/// Kinds of achievement: unlocked once, or advanced by increments toward a total.
/// </summary>
public enum AchievementType
{
    Unlock,
    Incremental
}
