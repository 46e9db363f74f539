/*
 * Unlocks an achievement once the main player is signed to a club-type team, has a fan relation of
 * exactly 100 on that club contract, and has at least 100 caps in the club's latest run of
 * consecutive yearly statistics. Link must run after the main player exists, because it
 * dereferences MainPlayer at once. It stores the descriptor and controller in static fields and
 * hooks contract and match events. Both handlers funnel into CheckConditions, which reads the
 * player's current state rather than the event arguments.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Achievements
{
	/// <summary>
	/// Become the fans idol (relationship 100) and play at least 100 matches for the same Club.
	/// </summary>
	public class FansIdolAndPlay100MatchesInSameClub : AchievementController
	{
		#region ATTRIBUTES

		private static IAchievementDescriptor achievement;
		private static IAchievementController controller;

		#endregion

		#region CONSTRUCTOR

		public FansIdolAndPlay100MatchesInSameClub ()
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
			achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_FANS_IDOL_AND_PLAY_100_MATCHES_IN_SAME_CLUB");
			controller = AchievementConnector.Instance.NewController<FansIdolAndPlay100MatchesInSameClub>(0f);
			
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnContractUpdate += ContractUpdate;
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch += HandleOnCompletedMatch;
			// Both the contract and match handlers are attached again when the main player changes.
			FootballManagement.ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
		}

		private static void MainPlayerChanged ()
		{
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnContractUpdate += ContractUpdate;
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnCompletedMatch += HandleOnCompletedMatch;
		}

		private static void ContractUpdate(FootballManagement.PlayerData.ContractChangeType changeType, FootballManagement.PlayerContract contract)
		{
			// Only a relation change on a signed contract leads to a check, and the contract
			// argument itself is not passed on.
			if(changeType == FootballManagement.PlayerData.ContractChangeType.RelationChanged)
			{
				if(contract.Data.phase == FootballManagement.ContractPhase.Signed)
				{
					CheckConditions();
				}
			}
		}

		/// <summary>
		/// Any completed match triggers a recheck, and the simulation type and match are ignored.
		/// </summary>
		private static void HandleOnCompletedMatch (FootballManagement.MatchSimulationType simulationType, FootballManagement.Match match)
		{
			CheckConditions();
		}

		private static void CheckConditions()
		{
			FootballManagement.Team signedClub = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Club;
			if(signedClub != null)
			{
				if(signedClub.Data.Type == FootballManagement.TeamType.Club)
				{
					// This is equality, not >=, so a relation above 100 would not pass here.
					if(FootballManagement.ManagementDataManager.GetInstance().MainPlayer.SignedClubContract.Data.auxiliaryRelation2 == 100)
					{
						List<FootballManagement.PlayerInTeamYearStatistics> stats = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.Data.GetClubLatestConsecutiveYearStatisticsByTeamId(signedClub.Data.CompleteId);
						int caps = 0;
						// Sums caps across the returned years. For example, 40 + 35 + 30 = 105
						// passes the test below, while 40 + 35 + 24 = 99 does not, and an empty
						// list leaves 0.
						for(int i = 0; i < stats.Count; i++)
						{
							caps += stats[i].caps;
						}
						
						if(caps >= 100)
						{
							AchievementManager manager = new AchievementManager(achievement, controller);
							manager.Start();
							controller.Unlock();
							manager.Stop();
						}
					}
				}
			}
		}

		#endregion
	}
}
