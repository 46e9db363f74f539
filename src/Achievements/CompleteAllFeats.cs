/*
 * Unlocks the all-feats achievement when three feat skills each have exactly 5 earned levels. Link
 * stores the descriptor and controller and subscribes TrainedSkill to training and to player
 * changes. It then checks once, so feats already completed before linking still count.
 */
using FootballManagement;
using Utils;

namespace Achievements
{
    public class CompleteAllFeats : AchievementController
    {
        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        public CompleteAllFeats()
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
            achievement = AchievementConnector.Instance.GetAchievement("ACHIEVEMENT_ID_COMPLETE_ALL_FEATS");
            controller = AchievementConnector.Instance.NewController<CompleteAllFeats>();

            ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
            ManagementDataManager.GetInstance().MainPlayer.OnTrainedSkill += TrainedSkill;


            CheckSkill();
        }

        private static void MainPlayerChanged()
        {
            ManagementDataManager.GetInstance().MainPlayer.OnTrainedSkill += TrainedSkill;
        }

        private static void CheckSkill()
        {
            // Each of the three counts must equal exactly 5. If any one of them has 4, the whole
            // test fails and nothing unlocks.
            if (Training.GetEarnedLevels(SkillType.CONTROL_FEAT) == 5 &&
                Training.GetEarnedLevels(SkillType.TECHNIQUE_FEAT) == 5 &&
                Training.GetEarnedLevels(SkillType.POWER_FEAT) == 5)
            {
                AchievementManager _mgr = new AchievementManager(achievement, controller);
                _mgr.Start();
                controller.Unlock();
                _mgr.Stop();
            }
        }

        /// <summary>
        /// The skill and level passed in are ignored, and all three feats are rechecked, so any
        /// training event can complete the achievement.
        /// </summary>
        static void TrainedSkill(PlayerData.PlayerFootballSkill skill, int trainingLevel)
        {
            CheckSkill();
        }
    }
}
