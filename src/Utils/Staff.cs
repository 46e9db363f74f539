/*
 * Defines the staff types and reads or raises their rank on the main player's staff data. Only
 * PersonalCoach and PersonalTrainer have rank fields.
 */
using UnityEngine;
using FootballManagement;

namespace Utils {
	public static class Staff
	{
		[System.Serializable]
		public enum StaffType {
			/// <summary>
			/// Values run from 0 in declaration order, so Mentor is 4.
			/// </summary>
			PersonalCoach = 0,
			Physiotherapist,
			PersonalTrainer,
			Agent,
			Mentor
		};
		
		public static void IncreaseRank( Staff.StaffType iType)
		{
			FootballManagement.Player main_player   = ManagementDataManager.GetInstance().MainPlayer;
			PlayerStaffData data_staff              = main_player.Data.Staff;
			
			// Types other than PersonalCoach and PersonalTrainer fall through with no change.
			switch (iType)
			{
			case Staff.StaffType.PersonalCoach:
				data_staff.personalCoachRank += 1;
				break;
			case Staff.StaffType.PersonalTrainer:
				data_staff.personalTrainerRank += 1;
				break;
			}
			// ApplyData is called for every type, even when the switch changed nothing.
			main_player.Data.ApplyData( data_staff );
		}
		
		public static int GetRank ( Staff.StaffType iType)
		{
			FootballManagement.Player main_player   = ManagementDataManager.GetInstance().MainPlayer;
			PlayerStaffData data_staff              = main_player.Data.Staff;
			var result = 0;
			// Physiotherapist, Agent and Mentor all return 0; Mentor's case gives the same result
			// as no match.
			switch (iType)
			{
			case Staff.StaffType.PersonalCoach:
				result = data_staff.personalCoachRank;
				break;
			case Staff.StaffType.PersonalTrainer:
				result = data_staff.personalTrainerRank;
				break;
			case Staff.StaffType.Mentor:
				result = 0;
				break;
			}
			return result;
		}
	}
}
