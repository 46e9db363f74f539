/*
 * Unlocks an achievement when all five football skills of the main player, read with equipment
 * applied, equal 100. Link stores the descriptor and controller, hooks skill and consumable
 * updates, and checks once immediately. Both handlers discard their arguments and call CheckSkill,
 * which reads the current values.
 */
using UnityEngine;

namespace Achievements
{
	/// <summary>
	/// Max All Skills.
	/// </summary>
	public class MaxAllSkills : AchievementController
	{
		#region ATTRIBUTES

		private static IAchievementDescriptor achievement;
		private static IAchievementController controller;

		#endregion

		#region CONSTRUCTOR

		public MaxAllSkills ()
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
			achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_MAX_ALL_SKILLS");
			controller = AchievementConnector.Instance.NewController<MaxAllSkills>(0f);
			
			FootballManagement.ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnFootballSkillUpdate += FootballSkillUpdated;
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnConsumableUpdate += ConsumableUpdated;
			// This first check catches a player whose skills were already at 100 when Link ran.
			CheckSkill();
		}

		private static void MainPlayerChanged ()
		{
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnFootballSkillUpdate += FootballSkillUpdated;
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnConsumableUpdate += ConsumableUpdated;
		}

		/// <summary>
		/// Every consumable update rechecks, regardless of its type or id.
		/// </summary>
		private static void ConsumableUpdated (FootballManagement.PlayerData.ConsumableUpdateType updateType, int consumableId)
		{
			CheckSkill();
		}

		private static void FootballSkillUpdated (FootballManagement.PlayerData.PlayerFootballSkill skill)
		{
			CheckSkill();
		}

		private static void CheckSkill()
		{
			FootballManagement.FootballSkillsData skills = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.FootballSkillsWithEquip;
			// Each skill must be exactly 100, so 100, 100, 100, 100, 99 fails, and so would any
			// value above 100. Unlock is called each time this holds on an update.
			if(skills.vision == 100 && skills.control == 100 && skills.endurance == 100 && skills.power == 100 && skills.technique == 100)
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
