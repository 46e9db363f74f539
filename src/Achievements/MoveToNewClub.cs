using UnityEngine;
using System;

namespace Achievements
{
	/// <summary>
	/// Move to a new Club
	/// </summary>
	public class MoveToNewClub : AchievementController
	{
		#region ATTRIBUTES

		private static IAchievementDescriptor achievement;
		private static IAchievementController controller;

		#endregion

		#region CONSTRUCTOR

		public MoveToNewClub ()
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
			// The id string must match the one the connector knows.
			achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_MOVE_TO_NEW_CLUB");
			controller = AchievementConnector.Instance.NewController<MoveToNewClub>(0f);
			
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnContractUpdate += ContractUpdate;
			FootballManagement.ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
		}

		private static void MainPlayerChanged ()
		{
			// Contract events are attached again for each new main player.
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnContractUpdate += ContractUpdate;
		}

		private static void ContractUpdate(FootballManagement.PlayerData.ContractChangeType changeType, FootballManagement.PlayerContract contract)
		{
			// Both a contract added already signed and a signing count. Relation-only changes
			// are ignored.
			if(changeType == FootballManagement.PlayerData.ContractChangeType.NewAutoSigned || changeType == FootballManagement.PlayerData.ContractChangeType.Signed)
			{
				// The contractor is expected to be a Team: Contractor casts it, and the result is used directly.
				FootballManagement.Team club = contract.Contractor;
				// Only teams of type Club unlock; other team types never do.
				if(club.Data.Type == FootballManagement.TeamType.Club)
				{
					AchievementManager manager = new AchievementManager(achievement, controller);
					manager.Start();
					controller.Unlock();
					manager.Stop();
				}
			}
		}

		#endregion
	}
}
