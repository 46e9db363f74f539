/*
 * Unlocks the power-shot achievement once the main player has trained the POWER_FEAT skill. Link
 * stores the descriptor and one shared controller in static fields. It hooks skill-training events
 * on the current main player and, through MainPlayerChanged, on each new one. It also checks the
 * current training level, so an already trained skill unlocks at link time.
 */
using UnityEngine;

namespace Achievements {
    public class ObtainPowerShot : AchievementController {

        public ObtainPowerShot() : base() { }

        public override void Bind() {
        }

        public override void Unbind() {
        }

        private static IAchievementDescriptor achievement;
        private static IAchievementController controller;

        /// <summary>
        /// Must run before any hooked event fires, because every handler reads the static
        /// descriptor and controller set here.
        /// </summary>
        public static void Link () {
            achievement = AchievementConnector.Instance.GetAchievement ("ACHIEVEMENT_ID_OBTAIN_POWER_SHOT");
            controller = AchievementConnector.Instance.NewController<ObtainPowerShot> (0);

            FootballManagement.ManagementDataManager.GetInstance().OnMainPlayerChange += MainPlayerChanged;
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnTrainedSkill += TrainedSkill;

			// A training level of 1 or more counts as trained. A level of 0 waits for a later
			// TrainedSkill event with PowerFeat.
			if (FootballManagement.ManagementDataManager.GetInstance ().MainPlayer.Data.SkillsTrainLevel [(int)Utils.SkillType.POWER_FEAT] > 0)
				CheckSkill ();
		}

        static void MainPlayerChanged() 
		{
			FootballManagement.ManagementDataManager.GetInstance().MainPlayer.OnTrainedSkill += TrainedSkill;
		}

		static void CheckSkill()
		{
			var mgr = new AchievementManager (achievement, controller);
			mgr.Start ();
			controller.Unlock ();
			mgr.Stop ();
		}

		static void TrainedSkill (FootballManagement.PlayerData.PlayerFootballSkill skill, int trainingLevel) 
		{
			if (skill == FootballManagement.PlayerData.PlayerFootballSkill.PowerFeat)
				CheckSkill ();
		}
    }
}
