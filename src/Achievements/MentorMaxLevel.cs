/*
 * Unlocks an achievement when the main player's mentor level is 10 or more. Link stores the
 * descriptor and controller, hooks staff updates, and checks once straight away. After that, only
 * updates naming the mentor lead to a check, which reads the current staff data.
 */
using UnityEngine;

namespace Achievements
{
	/// <summary>
	/// Mentor Max Level.
	/// </summary>
	public class MentorMaxLevel : AchievementController
	{
		#region ATTRIBUTES

		private static IAchievementDescriptor achievement;
		private static IAchievementController controller;

		#endregion

		#region CONSTRUCTOR

		public MentorMaxLevel ()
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
			achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_MENTOR_MAX");
			controller = AchievementConnector.Instance.NewController<MentorMaxLevel>(0f);
			
			FootballManagement.ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnStaffUpdate += StaffUpdate;
			// Covers a mentor level reached before Link ran, since no staff update would arrive
			// for it.
			CheckStaff();
		}

		private static void MainPlayerChanged ()
		{
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnStaffUpdate += StaffUpdate;
		}

		private static void CheckStaff()
		{
			PlayerStaffData staff = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.Staff;
			// Unlike the hiring achievement, the level is tested here, so 9 fails and 10 or any
			// higher level passes.
			if(staff.mentorLevel >= 10)
			{
				AchievementManager manager = new AchievementManager(achievement, controller);
				manager.Start();
				controller.Unlock();
				manager.Stop();
			}
		}

		private static void StaffUpdate(FootballManagement.PlayerData.PlayerStaffElement staffElement)
		{
			if(staffElement == FootballManagement.PlayerData.PlayerStaffElement.Mentor)
			{
				CheckStaff();
			}
		}

		#endregion
	}
}
