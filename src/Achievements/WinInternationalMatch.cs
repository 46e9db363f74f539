/*
 * Unlocks an achievement when the main player wins a completed continental or global match while
 * scoring at least three goals. Link stores the descriptor and controller, subscribes
 * HandleOnCompletedMatch to the main player and MainPlayerChanged to player changes. The handler
 * reads the last ended match's consequences and checks, in order, simulation type, result,
 * competition locality and goal count.
 */
using FootballManagement;

namespace Achievements
{
    public class WinInternationalMatch : AchievementController
    {
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        #region implementation of AchievementController

        public WinInternationalMatch ()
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
            achievement = AchievementConnector.Instance.GetAchievement ("CgkI2dWK4pYSEAIQMA");
            controller = AchievementConnector.Instance.NewController<WinInternationalMatch> ();

            ManagementDataManager.GetInstance ().MainPlayer.OnCompletedMatch += HandleOnCompletedMatch;
            ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;
        }

        static void MainPlayerChanged ()
        {
            // The new main player object gets its own subscription; the one from Link stays on the
            // earlier player.
            ManagementDataManager.GetInstance ().MainPlayer.OnCompletedMatch += HandleOnCompletedMatch;
        }

        static void HandleOnCompletedMatch (MatchSimulationType simulationType, Match match)
        {
            // One lookup of the data manager serves the result, competition and goal checks below.
            ManagementDataManager man = ManagementDataManager.GetInstance ();
            // Other simulation types leave the match unchecked.
            if (simulationType == MatchSimulationType.Complete)
            {
                // Draws and losses stop here, however many goals were scored.
                if (man.MainPlayer.LastEndedMatchConsequences.result == TeamMatchResult.Won)
                {
                    // The competition id comes from the same last ended match whose result was
                    // just checked.
                    CompetitionData competition = man.GetCompetitionInstanceById (man.MainPlayer.LastEndedMatchConsequences.competitionInstanceId).Competition;
                    // Matches in other localities do not count, even when won.
                    if (competition.Locality == CompetitionLocality.Continental || competition.Locality == CompetitionLocality.Global)
                    {
                        EndMatchPlayerConsequences consequences = man.MainPlayer.LastEndedMatchConsequences;
                        // Inclusive: a won continental match with 3 goals unlocks, one with 2
                        // goals does not.
                        if (consequences.performance.numGoals >= 3)
                        {
                            // The unlock is bracketed by Start and Stop of a manager for this
                            // achievement.
                            AchievementManager manager = new AchievementManager(achievement, controller);
                            manager.Start();
                            controller.Unlock();
                            manager.Stop();
                        }
                    }
                }
            }
        }

        #endregion
    }
}
