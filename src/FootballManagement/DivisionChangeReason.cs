/*
 * Reasons for a division change: promotion, relegation or club change, valued 1 to 3.
 */
namespace FootballManagement
{
    public enum DivisionChangeReason
    {
        Promotion = 1,
        Relegation = 2,
        ChangedClub = 3
    }
}
