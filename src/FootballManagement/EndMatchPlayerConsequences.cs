/*
 * Gathers everything a match yields for one player: experience, level-up results, pre-match
 * relation values with their modifiers, money by source, distance records, performance, and the
 * match's teams, score and competition context.
 */
namespace FootballManagement
{
    public struct EndMatchPlayerConsequences
    {
        public int xpModifier;
        public NewLevelConsequences newLevelConsequences;
        public float preMatchCoachRelation;
        public float preMatchTeamRelation;
        public float preMatchFansRelation;
        public float coachRelationModifier;
        public float teamRelationModifier;
        public float fansRelationModifier;
        /// <summary>
        /// There is no total field; a total earned would be the sum of the five money amounts.
        /// </summary>
        public int matchMoneyGained;
        public bool wasManOfTheMatch;
        public int manOfTheMatchMoneyGained;
        public int assistsMoneyGained;
        public int goalsMoneyGained;
        public int sponsorsMoneyGained;
        /// <summary>
        /// Each distance is paired with a flag for whether it set a record.
        /// </summary>
        public float maxGoalDistance;
        public bool maxGoalDistanceRecord;
        public float maxAssistDistance;
        public bool maxAssistDistanceRecord;
        public float maxPassageDistance;
        public bool maxPassageDistanceRecord;
        public PlayerMatchPerformance performance;
        public TeamId teamId;
        public TeamMatchResult result;
        public TeamId homeTeamId;
        public TeamId awayTeamId;
        public int goalsHomeTeam;
        public int goalsAwayTeam;
        /// <summary>
        /// Penalty goals are kept apart from the regular goals for both teams.
        /// </summary>
        public int penaltyGoalsHomeTeam;
        public int penaltyGoalsAwayTeam;
        public bool extraTime;
        public int competitionInstanceId;
        public int phaseNum;
        public int groupNum;
        public CompetitionType competitionType;
        public bool convocated;
    }
}
