/*
 * Unlocks an achievement when the main player's vision skill, read with equipment applied, equals
 * 100. Link stores the descriptor and controller, hooks skill and consumable updates, and checks
 * once straight away. Each update of either kind reruns CheckSkill against the current values,
 * whichever skill or item it names.
 */
using UnityEngine;

namespace Achievements
{
	/// <summary>
	/// Max Vision.
	/// </summary>
	public class MaxVision : AchievementController
	{
		#region ATTRIBUTES

		private static IAchievementDescriptor achievement;
		private static IAchievementController controller;

		#endregion

		#region CONSTRUCTOR

		public MaxVision ()
		{
		}

		#endregion

		#region METHODS

		public override void Bind ()
		{
		}

		public override void Unbind ()
		{
		}

		public static void Link()
		{
			achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_MAX_ALL_VISION");
			controller = AchievementConnector.Instance.NewController<MaxVision>(0f);
			
			FootballManagement.ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnFootballSkillUpdate += FootballSkillUpdated;
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnConsumableUpdate += ConsumableUpdated;
			// Catches a vision value already at 100 before Link ran.
			CheckSkill();
		}

		private static void MainPlayerChanged ()
		{
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnFootballSkillUpdate += FootballSkillUpdated;
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnConsumableUpdate += ConsumableUpdated;
		}

		private static void ConsumableUpdated (FootballManagement.PlayerData.ConsumableUpdateType updateType, int consumableId)
		{
			CheckSkill();
		}

		/// <summary>
		/// Updates to any skill, not just vision, lead to a check.
		/// </summary>
		private static void FootballSkillUpdated (FootballManagement.PlayerData.PlayerFootballSkill skill)
		{
			CheckSkill();
		}

		private static void CheckSkill()
		{
			FootballManagement.FootballSkillsData skills = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.FootballSkillsWithEquip;
			// This is exact equality, so 99 fails, and so would any value above 100. Unlock is
			// called each time this holds on an update.
			if(skills.vision == 100)
			{
				AchievementManager manager = new AchievementManager(achievement, controller);
				manager.Start();
				controller.Unlock();
				manager.Stop();
			}
		}

		#endregion
	}
}
