/*
 * Unlocks the focus achievement when the ControlFeat skill is trained to level 5. Link stores the
 * descriptor and controller and subscribes TrainedSkill to training and to player changes. It also
 * checks the stored train levels once at startup.
 */
using FootballManagement;
using Utils;

namespace Achievements
{
    public class CompleteFocus : AchievementController
    {
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        public CompleteFocus()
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
            achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_COMPLETE_FOCUS");
            controller = AchievementConnector.Instance.NewController<CompleteFocus>();

            ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
            ManagementDataManager.GetInstance().MainPlayer.OnTrainedSkill += TrainedSkill;

            // The startup test reads index 6 of SkillsTrainLevel and needs exactly 5. Later events
            // are matched by the ControlFeat enum value instead.
            if (ManagementDataManager.GetInstance().MainPlayer.Data.SkillsTrainLevel[6] == 5)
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
            // Both conditions must hold. A ControlFeat event at level 4, or another skill reaching
            // 5, does not unlock.
            if (skill == PlayerData.PlayerFootballSkill.ControlFeat && trainingLevel == 5)
            {
                CheckSkill();
            }
        }
    }
}
