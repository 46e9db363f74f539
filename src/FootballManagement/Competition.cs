/*
 * Defines a base for competitions whose phases are run by a list of scheduling delegates, and a
 * registry that stores competition objects by version number. Subclasses fill phasesSchedulers
 * and, optionally, quickScheduling. Schedule converts a one-based phase number to a list index, so
 * phase 1 runs the first delegate.
 */
using System;
using System.Collections.Generic;

namespace FootballManagement {
    public abstract class Competition {  
        protected List<Func<SchedulingData, bool>> phasesSchedulers = new List<Func<SchedulingData, bool>>();
        protected Func<bool> quickScheduling;
        protected CompetitionInstanceData competitionInstance;
		
        public abstract Competition GenerateInstance(CompetitionInstanceData instanceData);
		
        public bool Schedule(int phaseNumber, SchedulingData data) {
            return phasesSchedulers[phaseNumber - 1].Invoke(data);
        }

        public bool QuickSimulate() {
            return quickScheduling.Invoke();
        }

        public bool SupportsQuickScheduling {
            get {
                return !(quickScheduling == null);
            }
        }

        protected virtual String Name() {
            return this.GetType().Name;
        }
        
        public virtual int TeamQualifies(Team team) {
            return 0;
        }

    }

    public class CompetitionVersions {
        private int latestVersion;
        private Dictionary<int, Competition> competitionVersions = new Dictionary<int, Competition>();
        
        public void SetCompetition(int version, Competition competition) {
            // Dictionary.Add throws on a duplicate key, so each version can be registered only
            // once. latestVersion starts at 0 and only rises: setting 3 and then 1 leaves it at 3.
            competitionVersions.Add(version, competition);
            if (version > latestVersion) {
                latestVersion = version;
            }
        }

        public Competition GetCompetition(int version) {
            if (competitionVersions.ContainsKey(version)) {
                return competitionVersions[version];
            }
            return null;
        }
    }
}
