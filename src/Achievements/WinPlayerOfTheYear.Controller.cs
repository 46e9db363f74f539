/*
 * Unlocks an achievement at each scheduled year end if the main player's season average vote is at
 * least 8.5. Link must run first to fill the static descriptor and controller and subscribe to the
 * year-end event.
 */
using FootballManagement;
using StaticConf;

namespace Achievements {
	public class WinPlayerOfTheYear : AchievementController {
		static IAchievementDescriptor achievement;
		static IAchievementController controller;
		
		public WinPlayerOfTheYear(){}
		
		public override void Bind()
		{
		}
		
		public override void Unbind()
		{
		}
		
		public static void Link()
		{
			achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_PLAYER_OF_THE_YEAR"); 
			controller = AchievementConnector.Instance.NewController<WinPlayerOfTheYear>();
			
			Scheduler.Instance.OnEndedYear += EndedYear;
		}
		
		static void EndedYear(int year)
		{
			// The main player is read when the event fires, so no player-change handler is needed.
			PlayerCategoryStatistics currentSeasonStatistics = ManagementDataManager.GetInstance ().MainPlayer.Data.GetStatistics (GameModeCategory.Season);

            if (currentSeasonStatistics.AverageVote >= 8.5f)
			{
				AchievementManager achMgr = new AchievementManager(achievement, controller);
				achMgr.Start();
				controller.Unlock();
				achMgr.Stop();
			}
		}
	}
}
