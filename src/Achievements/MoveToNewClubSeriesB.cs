/*
 * Unlocks an achievement when the main player gets a contract, auto-signed or signed, with a
 * club-type team whose current league level is above 1. Link stores the descriptor and controller
 * and hooks contract updates. The handler tests the contractor carried by the event, not the
 * player's current club.
 */
using UnityEngine;
using System;

namespace Achievements
{
	/// <summary>
	/// Move to a new Club whose current league is below the top division.
	/// </summary>
	public class MoveToNewClubSeriesB : AchievementController
	{
		#region ATTRIBUTES

		private static IAchievementDescriptor achievement;
		private static IAchievementController controller;

		#endregion

		#region CONSTRUCTOR

		public MoveToNewClubSeriesB ()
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
			achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_MOVE_TO_NEW_CLUB_FROM_SERIE_B");
			controller = AchievementConnector.Instance.NewController<MoveToNewClubSeriesB>(0f);
			
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnContractUpdate += ContractUpdate;
			FootballManagement.ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
		}

		private static void MainPlayerChanged ()
		{
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnContractUpdate += ContractUpdate;
		}

		private static void ContractUpdate(FootballManagement.PlayerData.ContractChangeType changeType, FootballManagement.PlayerContract contract)
		{
			// Both a contract added already signed and a signing are checked.
			if(changeType == FootballManagement.PlayerData.ContractChangeType.NewAutoSigned || changeType == FootballManagement.PlayerData.ContractChangeType.Signed)
			{
				FootballManagement.Team club = contract.Contractor;
				// && evaluates left to right, so CurrentLeague is only read for club-type teams. A
				// level of 2 or deeper passes, and level 1 fails.
				if(club.Data.Type == FootballManagement.TeamType.Club && club.CurrentLeague.Level > 1)
				{
					// Every qualifying signing calls Unlock again, and nothing here records that
					// it already happened.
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
