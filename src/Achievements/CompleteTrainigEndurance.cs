/*
 * Unlocks the endurance training achievement when the Endurance skill is trained to level 10. Link
 * stores the descriptor and controller and subscribes TrainedSkill to training and to player
 * changes. It also checks the stored train levels once at startup.
 */
using FootballManagement;
using Utils;

namespace Achievements
{
    public class CompleteTrainigEndurance : AchievementController
    {
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        public CompleteTrainigEndurance()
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
            achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_TRAINING_ENDURANCE");
            controller = AchievementConnector.Instance.NewController<CompleteTrainigEndurance>();

            ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
            ManagementDataManager.GetInstance().MainPlayer.OnTrainedSkill += TrainedSkill;

            // The startup test reads index 3 of SkillsTrainLevel and needs exactly 10. Later
            // events are matched by the Endurance enum value instead.
            if (ManagementDataManager.GetInstance().MainPlayer.Data.SkillsTrainLevel[3] == 10)
            {
                CheckSkill();
            }
        }

        private static void MainPlayerChanged()
        {
            ManagementDataManager.GetInstance().MainPlayer.OnTrainedSkill += TrainedSkill;
        }

        private static void CheckSkill()
        {
            AchievementManager _mgr = new AchievementManager(achievement, controller);
            _mgr.Start();
            controller.Unlock();
            _mgr.Stop();
        }

        static void TrainedSkill(PlayerData.PlayerFootballSkill skill, int trainingLevel)
        {
            // Both conditions must hold. An Endurance event at level 9, or another skill reaching
            // 10, does not unlock.
            if (skill == PlayerData.PlayerFootballSkill.Endurance && trainingLevel == 10)
            {
                CheckSkill();
            }
        }
    }
}
