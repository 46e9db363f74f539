/*
 * Unlocks an achievement when the main player's personal trainer level reaches 40. Link stores the
 * descriptor and controller, subscribes MainPlayerChanged and StaffUpdate, then runs CheckStaff
 * once so a level already reached counts at once. After that, StaffUpdate runs the same check
 * whenever the personal trainer changes.
 */
using FootballManagement;

namespace Achievements
{
    public class TrainerMaxLevel : AchievementController
    {
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        #region implementation of AchievementController

        public TrainerMaxLevel ()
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
            achievement = AchievementConnector.Instance.GetAchievement ("CgkI2dWK4pYSEAIQSA");
            controller = AchievementConnector.Instance.NewController<TrainerMaxLevel> ();

            ManagementDataManager.GetInstance ().OnMainPlayerChange += MainPlayerChanged;
            ManagementDataManager.GetInstance ().MainPlayer.OnStaffUpdate += StaffUpdate;
            // Checking at link time lets a trainer already at level 40 or above unlock without
            // waiting for a staff update.
            CheckStaff ();
        }

        static void MainPlayerChanged ()
        {
            // Attaches the staff handler to the new main player object; the earlier subscription
            // stays on the previous one.
            ManagementDataManager.GetInstance ().MainPlayer.OnStaffUpdate += StaffUpdate;
        }

        /// <summary>
        /// Shared by Link and StaffUpdate; reads the current staff data and unlocks at level 40 or
        /// above, so 40 passes and 39 does not.
        /// </summary>
        static void CheckStaff ()
        {
            PlayerStaffData data = ManagementDataManager.GetInstance ().MainPlayer.Data.Staff;
            if (data.personalTrainerLevel >= 40)
            {
				AchievementManager manager = new AchievementManager(achievement, controller);
				manager.Start();
				controller.Unlock();
				manager.Stop();
            }
        }

        static void StaffUpdate (PlayerData.PlayerStaffElement staffElement)
        {
            // Updates to any other staff element skip the level check.
            if (staffElement == PlayerData.PlayerStaffElement.PersonalTrainer)
            {
                CheckStaff ();
            }
        }

        #endregion
    }
}
