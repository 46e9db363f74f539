/*
 * Unlocks an achievement for having a personal coach. Link stores the descriptor and controller,
 * hooks staff updates, and unlocks at once if the loaded player already has a coach level above
 * zero. After that, any staff update naming the personal coach unlocks.
 */
using UnityEngine;

namespace Achievements
{
	/// <summary>
	/// Hire a Coach.
	/// </summary>
	public class HiresCoach : AchievementController
	{
		#region ATTRIBUTES

		private static IAchievementDescriptor achievement;
		private static IAchievementController controller;

		#endregion

		#region CONSTRUCTOR

		public HiresCoach ()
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
			achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_HIRES_COACH");
			controller = AchievementConnector.Instance.NewController<HiresCoach>(0f);
			
			FootballManagement.ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnStaffUpdate += StaffUpdate;
			// Covers a coach hired before Link ran, since no staff update would arrive for it.
			if(FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.Staff.personalCoachLevel > 0)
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
			// The coach level is not read on this path; the update kind alone decides, and each
			// matching update calls Unlock again.
			if(staffElement == FootballManagement.PlayerData.PlayerStaffElement.PersonalCoach)
			{
				CheckStaff();
			}
		}

		#endregion
	}
}
