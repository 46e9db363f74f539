/*
 * Three muscle levels numbered 0 to 2, so the default value is Low.
 */
namespace FootballManagement
{
    public enum PlayerMuscles
    {
        Low = 0,
        Medium = 1,
        High = 2
    }
}
