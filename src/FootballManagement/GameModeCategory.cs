/*
 * Game mode groups numbered 1 to 5, so zero is unnamed.
 */
namespace FootballManagement
{
    public enum GameModeCategory
    {
        League = 1,
        International = 2,
        Online = 3,
        Season = 4,
        Career = 5
    }
}
