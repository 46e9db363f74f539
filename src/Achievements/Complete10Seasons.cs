/*
 * Counts league completions toward an achievement as an instance rather than through static
 * fields. Create builds the controller with the given count, attaches the descriptor looked up by
 * id and then builds its manager. That order matters because MakeManager passes the stored
 * descriptor. Bind and Unbind attach and detach the completion and player-change handlers, and
 * Start and Stop forward to the manager.
 */
using FootballManagement;

namespace Achievements
{
    public class Complete10Seasons: AchievementController
    {
        IAchievementDescriptor achievement;
        AchievementManager mgr;

        public override void Bind()
        {
            ManagementDataManager.GetInstance().MainPlayer.OnCompletedCompetition += HandleOnCompletedCompetition;
            ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
        }

        public override void Unbind()
        {
            ManagementDataManager.GetInstance().MainPlayer.OnCompletedCompetition -= HandleOnCompletedCompetition;
            ManagementDataManager.GetInstance().OnMainPlayerChange -= MainPlayerChanged;
        }


        public static Complete10Seasons Create(string id, float count){
            
            var controller  = (Complete10Seasons)AchievementConnector.Instance.NewController<Complete10Seasons>(count);
            controller.SetAchievement(AchievementConnector.Instance.GetAchievement(id));
            controller.MakeManager();
            return controller;
        }

		void HandleOnCompletedCompetition (TeamId teamId, int competInstId)
		{
            var competition = ManagementDataManager.GetInstance().GetCompetitionInstanceById(competInstId);
            // mgr is read here, so Create or MakeManager must have run before Bind. Completions
            // that arrive while the manager is not started are dropped.
            if (mgr.IsStarted)
            {
                // Only league competitions add 1. A cup finished while started adds nothing, and
                // teamId plays no part.
                if (competition.Competition.MacroType == CompetitionMacroType.League)
                {
                    Increment(1);
                }
            }

        }

        public void SetAchievement(IAchievementDescriptor ach)
        {
            achievement = ach;
        }

        public void MakeManager()
        {
            mgr = new AchievementManager(achievement, this);
        }

        public void Start()
        {
            mgr.Start();
        }

        public void Stop()
        {
            mgr.Stop();
        }

        private void MainPlayerChanged()
        {
            ManagementDataManager.GetInstance().MainPlayer.OnCompletedCompetition += HandleOnCompletedCompetition;
        }
    }
}
