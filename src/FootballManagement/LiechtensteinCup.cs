/*
 * Defines a cup for all clubs of CountryId.Liechtenstein, played as a group stage, semifinals
 * drawn from the group results, and a final. Init registers the quick scheduler and the three
 * phase schedulers. These schedulers read competitionInstance, which the instance-data constructor
 * sets.
 */
using System.Collections.Generic;
using UnityEngine;
using static StaticConf.Management;

namespace FootballManagement
{
    public class LiechtensteinCup : Competition
    {
        string countryFullId;
        int countryId;

        public LiechtensteinCup(string countryId)
        {
            this.countryFullId = countryId;
            this.countryId = countryFullId.GetHashCode();
            Init();
        }

        /// <summary>
        /// Stores the int id as given, whereas the string constructor stores the hash of the string
        /// id.
        /// </summary>
        public LiechtensteinCup(int countryId)
        {
            ManagementDataManager mdm = ManagementDataManager.GetInstance();
            Country country = mdm.GetCountryById(countryId);

            this.countryFullId = country.Data.ID;
            this.countryId = countryId;
            Init();
        }

        public LiechtensteinCup(int countryId, CompetitionInstanceData instanceData)
        {
            this.competitionInstance = instanceData;

            ManagementDataManager mdm = ManagementDataManager.GetInstance();
            Country country = mdm.GetCountryById(countryId);

            this.countryFullId = country.Data.ID;
            this.countryId = countryId;
            Init();
        }

        public LiechtensteinCup(CompetitionData data)
            : this(data.CountryId)
        {
        }

        private void Init()
        {
            quickScheduling = LiechtensteinCupQuickScheduling;
            phasesSchedulers.Add(LiechtensteinCupGroupStage);
            phasesSchedulers.Add(LiechtensteinCupSemiFinals);
            phasesSchedulers.Add(LiechtensteinCupFinal);
        }

        /// <summary>
        /// Ranks all clubs of CountryId.Liechtenstein, not clubs looked up by the stored countryId.
        /// </summary>
        private bool LiechtensteinCupQuickScheduling()
        {
            ManagementDataManager mdm = ManagementDataManager.GetInstance();
            List<Team> clubs = mdm.GetClubs(CountryId.Liechtenstein); 
            competitionInstance.AddToRanking(CompetitionSchedulingUtils.QuickSimulateTeamsRanking(clubs));

            return true;
        }

        /// <summary>
        /// Year + yearOffset must be at least 1, so the group stage is not scheduled in year 1 and
        /// first runs in year 2. It then puts every Liechtenstein club into List1Group1.
        /// </summary>
        private bool LiechtensteinCupGroupStage(SchedulingData data)
        {
            const int yearOffset = -1;
            if (competitionInstance.Year + yearOffset < 1)
            {
                return false;
            }

            ManagementDataManager mdm = ManagementDataManager.GetInstance();
            List<Team> clubs = mdm.GetClubs(CountryId.Liechtenstein);   
            
            List<Team> list = data.GetList(ListIdentifier.List1Group1);
            list.AddRange(clubs);

            return true;
        }

        private bool LiechtensteinCupSemiFinals(SchedulingData data)
        {
            const int groupStagePhaseInddex = 1;
            // Builds the semifinals from the group winners of phase 1 through the shared template.
            return SchedulingTemplates.RoundRobinWinnersInEachGroupToDirectMatches(competitionInstance, data, groupStagePhaseInddex);
        }

        private bool LiechtensteinCupFinal(SchedulingData data)
        {
            const int semiFinalPhaseIndex = 2;
            // Schedules the final from the phase 2 semifinal results.
            return SchedulingTemplates.StandardKnockoutStage(competitionInstance, data, semiFinalPhaseIndex);
        }

        public override Competition GenerateInstance(CompetitionInstanceData instanceData)
        {
            // Passes the stored countryId. After the string constructor this is the hash, which
            // GetCountryById then receives.
            return new LiechtensteinCup(countryId, instanceData);
        }
    }
}
