/*
 * Unlocks an achievement when a signed contract of the main player with a club reaches a fan
 * relation of 100 or more. Link stores the descriptor and controller, then hooks contract updates.
 * Unlike the cap-based variant, the test reads only the contract carried by the event and requires
 * a macro type of Club rather than a team type.
 */
using UnityEngine;

namespace Achievements
{
	/// <summary>
	/// Up the relation with the fans up to value 100.
	/// </summary>
	public class FansRelationship : AchievementController
	{
		#region ATTRIBUTES

		private static IAchievementDescriptor achievement;
		private static IAchievementController controller;

		#endregion

		#region CONSTRUCTOR

		public FansRelationship ()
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
			achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_FANS_RELATIONSHIP");
			controller = AchievementConnector.Instance.NewController<FansRelationship>(0f);
			
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnContractUpdate += ContractUpdate;
			FootballManagement.ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
		}

		private static void MainPlayerChanged ()
		{
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnContractUpdate += ContractUpdate;
		}

		private static void ContractUpdate(FootballManagement.PlayerData.ContractChangeType changeType, FootballManagement.PlayerContract contract)
		{
			if(changeType == FootballManagement.PlayerData.ContractChangeType.RelationChanged)
			{
				if(contract.Data.phase == FootballManagement.ContractPhase.Signed)
				{
					// Contractor casts the contractor to Team, and the result is used without a null test.
					// The contractor is expected to be a Team.
					FootballManagement.Team club = contract.Contractor;
					if(club.Data.MacroType == FootballManagement.TeamMacroType.Club)
					{
						// Because this is >=, a relation of 100 unlocks and 99 does not. Unlock is
						// called on every qualifying relation change, and no flag here records an
						// earlier unlock.
						if(contract.Data.auxiliaryRelation2 >= 100)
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
