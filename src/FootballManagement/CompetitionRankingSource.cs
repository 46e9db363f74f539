/*
 * Points to one outcome band of teams within a numbered competition phase, as a source for a
 * ranking.
 */
namespace FootballManagement
{
    public struct CompetitionRankingSource
	{
        public int phaseNum;
        public CompetitionPhaseOutcomeTeamsGroup teamsGroup;

		public CompetitionRankingSource(int phaseNum, CompetitionPhaseOutcomeTeamsGroup teamsGroup)
		{
            this.phaseNum = phaseNum;
            this.teamsGroup = teamsGroup;
		}
	}	
}
