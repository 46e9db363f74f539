using UnityEngine;
using Utils;

/// <summary>
/// Training managed object post shoot.
/// </summary>
public class TrainingManagedObjectPostShoot : BaseCommand
{
		///<summary>
		///Gets the new instance.
		///</summary>
        public static TrainingManagedObjectPostShoot Create()
        {
            return TrainingManagedObjectPostShoot.CreateInstance<TrainingManagedObjectPostShoot>();
        }

		/// <summary>
		/// Execute the specified parameters and use this in local context.
		/// </summary>
        protected override void Execute_pv()
        {
            // The watcher is looked up again on every run, and it is only switched on for the two
            // vision skill types.
            HitAreaWatcher hitWatcher = GameplayComponents.Instance.GetObjectComponent<TrainingWatchers>(StaticConf.GameComponentsID.TrainingWatcher).trainingWatcherComponents.hitAreaWatcher;
            if(hitWatcher!=null)
            {
                if (ScheduledEnhancedTraining.Instance.CurrentData.type == SkillType.VISION || ScheduledEnhancedTraining.Instance.CurrentData.type == SkillType.VISION_FEAT)
                {
                    hitWatcher.enabled = true;
                }
            }
            // The command ends in every case, whether or not the watcher was found or enabled.
            commandEndCallback();
        }

        protected override void Interrupt_pv()
        {
              base.Interrupt_pv();
        }
}
