/*
 * Contract for a league: generate clubs at runtime, build club infos and competition info.
 */
using System.Collections.Generic;

namespace FootballManagement
{
    public interface League
    {
        void RuntimeGenerateClubs();
        List<TeamData.TeamDataInfo> GenerateClubsInfos();
        CompetitionData.CompetitionDataInfo GenerateCompetitionDataInfo();
    }
}
