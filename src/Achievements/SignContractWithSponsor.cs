/*
 * Unlocks an achievement whenever the main player's data reports an added sponsor. Link stores the
 * descriptor and controller, then subscribes SponsorAddedUpdate on the main player's Data object
 * and MainPlayerChanged to player changes.
 */
using FootballManagement;

namespace Achievements
{
	public class SignContractWithSponsor : AchievementController
	{
		private static IAchievementDescriptor achievement;
		private static IAchievementController controller;

		#region implementation of AchievementController

		public SignContractWithSponsor ()
		{
			
		}

		public override void Bind ()
		{
			
		}

		public override void Unbind ()
		{
			
		}

		#endregion

		#region linking

		public static void Link ()
        {
            achievement = AchievementConnector.Instance.GetAchievement ("CgkI2dWK4pYSEAIQIQ");
            controller = AchievementConnector.Instance.NewController<SignContractWithSponsor> ();

            // The sponsor event sits on the player's Data object rather than on the player itself.
            ManagementDataManager.GetInstance ().MainPlayer.Data.OnSponsorAddedUpdate += SponsorAddedUpdate;
			ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;
		}

		static void MainPlayerChanged ()
		{
			// Subscribes on the new main player's Data, since the earlier subscription stays on
			// the previous data object.
			ManagementDataManager.GetInstance ().MainPlayer.Data.OnSponsorAddedUpdate += SponsorAddedUpdate;
		
		}

		/// <summary>
		/// No condition is checked: every call unlocks, whatever sponsor id is passed.
		/// </summary>
		static void SponsorAddedUpdate (int sponsorId)
		{
			AchievementManager manager = new AchievementManager(achievement, controller);
			manager.Start();
			controller.Unlock();
			manager.Stop();
		}

		#endregion
	}
}
