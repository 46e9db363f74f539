/*
 * Unlocks an achievement when the main player scores at least twice in one completed, non-friendly
 * match. Link stores the descriptor and controller, then subscribes CompletedMatch to the main
 * player and MainPlayerChanged to player changes. CompletedMatch takes the last ended match's
 * consequences, looks up the competition behind its instance id, and tests competition type and
 * goal count.
 */
using FootballManagement;

namespace Achievements
{
    public class ScoresGoal2 : AchievementController
    {
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        #region implementation of AchievementController

        public ScoresGoal2 ()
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
            achievement = AchievementConnector.Instance.GetAchievement ("CgkI2dWK4pYSEAIQBQ");
            controller = AchievementConnector.Instance.NewController<ScoresGoal2> ();

            ManagementDataManager.GetInstance ().MainPlayer.OnCompletedMatch += CompletedMatch;
            ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;
        }

        static void MainPlayerChanged ()
        {
            // Hooks the handler onto the player now returned, since the subscription from Link
            // stays on the old one.
            ManagementDataManager.GetInstance ().MainPlayer.OnCompletedMatch += CompletedMatch;
        }

        static void CompletedMatch (FootballManagement.MatchSimulationType simulationType, Match match)
        {
            // Only Complete simulations are checked.
            if (simulationType == FootballManagement.MatchSimulationType.Complete)
            {
                // The goal count and the competition id are both read from the last ended match's
                // consequences.
                EndMatchPlayerConsequences consequences = ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences;
                int competitionInstanceId = ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences.competitionInstanceId;
                // The instance id resolves to the competition whose type decides whether the match
                // counts.
                CompetitionInstanceData competitionInstance = ManagementDataManager.GetInstance().GetCompetitionInstanceById(competitionInstanceId);
                CompetitionData competition = competitionInstance.Competition;
                // Friendlies are excluded; numGoals must exceed 1, so two goals unlock and one
                // does not.
                if (competition.Type != CompetitionType.Friendly && consequences.performance.numGoals > 1)
                {
                    // The unlock is bracketed by Start and Stop of a manager built for this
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
