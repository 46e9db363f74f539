/*
 * Unlocks an achievement tied to the ControlFeat skill. Link stores the descriptor and controller,
 * hooks trained-skill events, and unlocks straight away if the stored train level at index 6 is
 * above zero. After that, any training event for ControlFeat unlocks.
 */
using UnityEngine;

namespace Achievements
{
	/// <summary>
	/// Obtain the Focus.
	/// </summary>
	public class ObtainFocus : AchievementController
	{
		#region ATTRIBUTES

		private static IAchievementDescriptor achievement;
		private static IAchievementController controller;

		#endregion

		#region CONSTRUCTOR

		public ObtainFocus ()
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
			achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_OBTAIN_FOCUS");
			controller = AchievementConnector.Instance.NewController<ObtainFocus>(0f);
			
			FootballManagement.ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnTrainedSkill += TrainedSkill;
			// This startup check is the only path that reads stored train levels, and the event
			// path below never does.
			if(FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.SkillsTrainLevel[6] > 0)
			{
				CheckSkill();
			}
		}

		private static void MainPlayerChanged ()
		{
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnTrainedSkill += TrainedSkill;
		}

		private static void CheckSkill()
		{
			AchievementManager manager = new AchievementManager(achievement, controller);
			manager.Start();
			controller.Unlock();
			manager.Stop();
		}

		private static void TrainedSkill(FootballManagement.PlayerData.PlayerFootballSkill skill, int trainingLevel)
		{
			// The training level argument is ignored, so any event for ControlFeat unlocks, at
			// whatever level.
			if(skill == FootballManagement.PlayerData.PlayerFootballSkill.ControlFeat)
			{
				CheckSkill();
			}
		}

		#endregion
	}
}
