/*
 * Call-up states for a player; numbering starts at 1, so a zero default matches no member.
 */
namespace FootballManagement
{
    public enum PlayerConvocability
    {
        Unconvocable = 1,
        ConvocableRegular = 2,
        ConvocableReserve = 3
    }
}
