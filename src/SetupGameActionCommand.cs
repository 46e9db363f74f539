/*
 * Starts a game action by enabling real-time position checks on the ball, then ends at once.
 */
using UnityEngine;

public class SetupGameActionCommand : BaseCommand
{
    public static SetupGameActionCommand Create()
    {
        return ScriptableObject.CreateInstance<SetupGameActionCommand>();
    }

    protected override void Execute_pv()
    {
        EnablePositionController();
        commandEndCallback(); 
    }

    protected override void Interrupt_pv()
    {
        base.Interrupt_pv();
    }

    /// <summary>
    /// Virtual so subclasses can change how checking is enabled. The ball's transform is handed
    /// over before the ball object is released.
    /// </summary>
    protected virtual void EnablePositionController()
    {
        PositionAndVelocityController posVelController = GameplayComponents.Instance.GetObjectComponent<PositionAndVelocityController>(StaticConf.GameComponentsID.PositionAndVelocityController);
        GameObject ball = MatchResourcesManager.Instance.GetObjectByID("Ball");
        posVelController.EnableRealtimeCheck(ball.transform);

        MatchResourcesManager.Instance.ReleaseObject(ball);
    }
}
