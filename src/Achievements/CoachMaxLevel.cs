/*
 * Unlocks the coach achievement when the personal coach level reaches 10. Link stores the
 * descriptor and controller and subscribes StaffUpdate to staff changes and to player changes. It
 * then runs CheckStaff once, so a coach already at that level counts without waiting for an event.
 */
using FootballManagement;

namespace Achievements
{
    public class CoachMaxLevel : AchievementController
    {
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        public CoachMaxLevel()
        {
        }

        public override void Bind()
        {

        }

        public override void Unbind()
        {

        }

        public static void Link()
        {
            achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_COACH_MAX_LEVEL");
            controller = AchievementConnector.Instance.NewController<CoachMaxLevel>();

            ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
            ManagementDataManager.GetInstance().MainPlayer.OnStaffUpdate += StaffUpdate;

            CheckStaff();
        }

        private static void MainPlayerChanged()
        {
            ManagementDataManager.GetInstance().MainPlayer.OnStaffUpdate += StaffUpdate;
        }

        private static void CheckStaff()
        {
            var staff = ManagementDataManager.GetInstance().MainPlayer.Data.Staff;
            // Uses >=, so levels above 10 also unlock. A level of 9 stays locked, while 10 or 11
            // unlocks.
            if (staff.personalCoachLevel >= 10)
            {
                AchievementManager _mgr = new AchievementManager(achievement, controller);
                _mgr.Start();
                controller.Unlock();
                _mgr.Stop();
            }
        }

        static void StaffUpdate(PlayerData.PlayerStaffElement staffElement)
        {
            // Changes to other staff roles are ignored, so only a personal coach update triggers a
            // recheck of the stored level.
            if (staffElement == PlayerData.PlayerStaffElement.PersonalCoach)
            {
                CheckStaff();
            }
        }
    }
}
