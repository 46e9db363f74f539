/*
 * Sets the camera mode only when a power-up has been selected; with none it ends immediately.
 */
using UnityEngine;
using GameplayCamera;

public class SetCameraPowerUpModeCommand : SetCameraModeCommand
{

    protected override void Execute_pv()
    {
        // parameters must hold a ShootParam, since the as cast gives null otherwise.
        ShootParam shootParam = this.parameters as ShootParam;

        if (shootParam.powerUpSelected != ShootPowerUp.None)
        {
            base.Execute_pv();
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
