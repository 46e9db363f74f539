/*
 * Pairs a Team with the data of one competition instance.
 */
namespace FootballManagement
{
    public struct TeamAndCompetitionInstance
    {
        public Team team;
        public CompetitionInstanceData competitionInstance;
    }
}
