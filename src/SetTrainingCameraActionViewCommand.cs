/*
 * In control-type enhanced training, skips the camera change once the retry count is above 1;
 * otherwise it sets the camera mode as usual.
 */
using UnityEngine;


public class SetTrainingCameraActionViewCommand : SetCameraModeCommand
{

    public static SetTrainingCameraActionViewCommand Create()
    {
        return ScriptableObject.CreateInstance<SetTrainingCameraActionViewCommand>();
    }

    
    protected override void Execute_pv()
    {
        if (ScheduledEnhancedTraining.Instance.IsControlType())
        {
            // A retry of 1 still runs the base; a retry of 2 or more ends at once, keeping the
            // current camera.
            if (ScheduledEnhancedTraining.Instance.CurrentEnhancedData.retry > 1)
            {
                commandEndCallback();
                return;
            }
        }

        base.Execute_pv();
    }


    protected override void Interrupt_pv()
    {
        base.Interrupt_pv();
    }
}
