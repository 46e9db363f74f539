using UnityEngine;

/// <summary>
/// Wait for training input command.
/// </summary>
public class WaitForTrainingInputCommand : WaitForInputCommand
{
		///<summary>
		///Gets the new instance.
		///</summary>
        public static WaitForTrainingInputCommand Create()
        {
            return WaitForTrainingInputCommand.CreateInstance<WaitForTrainingInputCommand>();
        }

		/// <summary>
		/// Execute the specified parameters and use this in local context.
		/// </summary>
        protected override void Execute_pv()
        {
            // Retries after the first skip the wait for a touch and continue at once.
            if (ScheduledEnhancedTraining.Instance.CurrentEnhancedData.retry > 1)
            {
                commandEndCallback();
            }
            else
            {
                base.Execute_pv();
            }
        }
}
