/*
 * Value triple that ties a competition instance id and a phase number to a team id.
 */
namespace FootballManagement {
    public struct PlayerCompetitionQualification {
        public int compInstId;
        public int phaseNum;
        public int teamId;


        public PlayerCompetitionQualification(int compInstId, int phaseNum, int teamId) {
            this.compInstId = compInstId;
            this.phaseNum = phaseNum;
            this.teamId = teamId;
        }
    }
}
