/*
 * Value pair that pairs a competition instance id with a phase number.
 */
namespace FootballManagement {
    public struct CompetitionQualification {
        public int compInstId;
        public int phaseNum;

        public CompetitionQualification(int compInstId, int phaseNum) {
            this.compInstId = compInstId;
            this.phaseNum = phaseNum;
        }
    }
}
