/*
 * Unlocks an achievement when the main player scores three or more goals in one completed,
 * non-friendly match. Link stores the descriptor and controller, then subscribes CompletedMatch to
 * the main player and MainPlayerChanged to player changes. CompletedMatch reads the last ended
 * match's consequences, resolves the competition from their instance id, and checks the
 * competition type and the goal count.
 */
using FootballManagement;

namespace Achievements
{
    public class ScoresGoal3 : AchievementController
    {
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        #region implementation of AchievementController

        public ScoresGoal3 ()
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
            achievement = AchievementConnector.Instance.GetAchievement ("CgkI2dWK4pYSEAIQBg");
            controller = AchievementConnector.Instance.NewController<ScoresGoal3> ();

            ManagementDataManager.GetInstance ().MainPlayer.OnCompletedMatch += CompletedMatch;
            ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;
        }

        static void MainPlayerChanged ()
        {
            // The handler from Link stays attached to the earlier player object, so the new one is
            // subscribed here.
            ManagementDataManager.GetInstance ().MainPlayer.OnCompletedMatch += CompletedMatch;
        }

        static void CompletedMatch (FootballManagement.MatchSimulationType simulationType, Match match)
        {
            // Matches simulated in other modes are skipped.
            if (simulationType == FootballManagement.MatchSimulationType.Complete)
            {
                // Both the goal count and the competition id come from the last ended match.
                EndMatchPlayerConsequences consequences = ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences;
                int competitionInstanceId = ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences.competitionInstanceId;
                // Looks up the instance so its competition's type can be tested.
                CompetitionInstanceData competitionInstance = ManagementDataManager.GetInstance().GetCompetitionInstanceById(competitionInstanceId);
                CompetitionData competition = competitionInstance.Competition;
                // Friendlies never count; numGoals must exceed 2, so a hat-trick of 3 unlocks and
                // 2 does not.
                if (competition.Type != CompetitionType.Friendly && consequences.performance.numGoals > 2)
                {
                    // Unlock happens between Start and Stop of a new manager for this achievement.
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
