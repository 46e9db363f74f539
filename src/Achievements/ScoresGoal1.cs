/*
 * Unlocks an achievement when the main player scores in a completed, non-friendly match. Link
 * fills the static descriptor and controller, then subscribes CompletedMatch to the main player
 * and MainPlayerChanged to player changes. CompletedMatch reads the last ended match's
 * consequences, resolves their competition instance id to its competition, and checks its type and
 * the goal count.
 */
using FootballManagement;

namespace Achievements
{
    public class ScoresGoal1 : AchievementController
    {
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        #region implementation of AchievementController

        public ScoresGoal1 ()
        {

        }

        public override void Bind ()
        {
			
        }

        public override void Unbind ()
        {

        }

        #endregion

        #region linking

        public static void Link ()
        {
            achievement = AchievementConnector.Instance.GetAchievement ("CgkI2dWK4pYSEAIQAg");
            controller = AchievementConnector.Instance.NewController<ScoresGoal1> ();

            ManagementDataManager.GetInstance ().MainPlayer.OnCompletedMatch += CompletedMatch;
            ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;
        }

        static void MainPlayerChanged ()
        {
            // The new main player is a different object, so the match handler has to be attached
            // to it as well.
            ManagementDataManager.GetInstance ().MainPlayer.OnCompletedMatch += CompletedMatch;
        }

        static void CompletedMatch (FootballManagement.MatchSimulationType simulationType, Match match)
        {
            // Other simulation types return without any lookup.
            if (simulationType == FootballManagement.MatchSimulationType.Complete)
            {
                // Goal count and competition id both come from the last ended match, which this
                // handler treats as the match just completed.
                EndMatchPlayerConsequences consequences = ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences;
                int competitionInstanceId = ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences.competitionInstanceId;
                // The competition type lives on the competition behind the instance, so the id
                // needs two lookups.
                CompetitionInstanceData competitionInstance = ManagementDataManager.GetInstance().GetCompetitionInstanceById(competitionInstanceId);
                CompetitionData competition = competitionInstance.Competition;
                // Friendlies never unlock; elsewhere numGoals 1 passes because 1 > 0, and 0 fails.
                if (competition.Type != CompetitionType.Friendly && consequences.performance.numGoals > 0)
                {
                    // The unlock runs between Start and Stop of a manager made from the same
                    // descriptor and controller.
                    AchievementManager manager = new AchievementManager(achievement, controller);
                    manager.Start();
                    controller.Unlock();
                    manager.Stop();
                }
            }
        }

        #endregion
    }
}
