/*
 * A single scheduling step run against a competition instance and scheduling data, returning a
 * bool.
 */
namespace FootballManagement
{
    public interface CompSchedulingInstruction
    {
        bool Execute(CompetitionInstanceData competitionInstance, SchedulingData data);
    }
}
