/*
 * Whether a team stayed, was promoted or was relegated; Stationary is the zero default.
 */
namespace FootballManagement
{
    public enum TeamLeagueMovement
    {
        Stationary = 0,
        Promoted,
        Relegated
    }
}
