/*
 * Marks a scheduling list as Final or Temp; Final is the zero default.
 */
namespace FootballManagement
{
    public enum SchedulingListType
    {
        Final,
        Temp
    }
}
