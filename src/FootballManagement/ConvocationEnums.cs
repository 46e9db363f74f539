/*
 * Switches choosing whether call-up checks coach relation and energy; values start at 1.
 */
namespace FootballManagement
{
    public enum ConvocationCoachMode
    {
        CheckCoachRelation = 1,
        DontCheckCoachRelation = 2
    }

    public enum ConvocationEnergyMode
    {
        CheckEnergy = 1,
        DontCheckEnergy = 2
    }
}
