/*
 * Schema behaviour kinds; FreeKick is the zero default.
 */
namespace Schema
{
    public enum SchemaBehaviourType
    {
        FreeKick = 0,
        Training,
        ManMarking,
        GoalkeeperPos,
        Gameboard,
        Intercept
    }
}
