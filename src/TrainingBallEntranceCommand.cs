using UnityEngine;
/// <summary>
/// Training ball entrance command.
/// </summary>
public class TrainingBallEntranceCommand : BallEntranceCommand
{
		///<summary>
		///Gets the new instance.
		///</summary>
        public static TrainingBallEntranceCommand Create()
        {
            return TrainingBallEntranceCommand.CreateInstance<TrainingBallEntranceCommand>();
        }
	
		/// <summary>
		/// Execute the specified parameters and use this in local context.
		/// </summary>
        protected override void Execute_pv()
        {
            // Only control-type training runs the minigame here. Every other type ends the command
            // at once, so later commands in the chain still run.
            if(ScheduledEnhancedTraining.Instance.IsControlType())
            {
                // The cast assumes the parameters given to this command are a ShootParam. Any
                // other parameter type throws here.
                ShootParam param = (ShootParam)parameters;
                SetupMinigame(param.minigameDifficulty);
                
                MinigameManager mm = GameplayComponents.Instance.GetObjectComponent<MinigameManager>(StaticConf.GameComponentsID.MinigameManager);
                mm.PerformMinigame(ScheduledEnhancedTraining.Instance.GetControlMinigame());
                
                ShowUI();
            }
            else
            {
                commandEndCallback();
            }
        }

        protected override void Interrupt_pv()
        {
            base.Interrupt_pv();
        }
}
