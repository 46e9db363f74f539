/*
 * Unlocks an achievement for having a personal trainer. Link stores the descriptor and controller,
 * hooks staff updates, and unlocks at once if the loaded player already has a trainer level above
 * zero. After that, any staff update naming the personal trainer unlocks.
 */
using UnityEngine;

namespace Achievements
{
	/// <summary>
	/// Hire a Trainer.
	/// </summary>
	public class HiresTrainer : AchievementController
	{
		#region ATTRIBUTES

		private static IAchievementDescriptor achievement;
		private static IAchievementController controller;

		#endregion

		#region CONSTRUCTOR

		public HiresTrainer ()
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
			achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_HIRES_TRAINER");
			controller = AchievementConnector.Instance.NewController<HiresTrainer>(0f);
			
			FootballManagement.ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnStaffUpdate += StaffUpdate;
			// Covers a trainer hired before Link ran, since no staff update would arrive for it.
			if(FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.Staff.personalTrainerLevel > 0)
			{
				CheckStaff();
			}
		}

		private static void MainPlayerChanged ()
		{
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnStaffUpdate += StaffUpdate;
		}

		private static void CheckStaff()
		{
			AchievementManager manager = new AchievementManager(achievement, controller);
			manager.Start();
			controller.Unlock();
			manager.Stop();
		}

		private static void StaffUpdate(FootballManagement.PlayerData.PlayerStaffElement staffElement)
		{
			// The trainer level is not read on this path; the update kind alone decides, and each
			// matching update calls Unlock again.
			if(staffElement == FootballManagement.PlayerData.PlayerStaffElement.PersonalTrainer)
			{
				CheckStaff();
			}
		}

		#endregion
	}
}
