/*
 * Prepares the intercept QTE data. It sets the status to Started and stores the player, the ball
 * and the first two active opponents in the InterceptQTEParam held in parameters. It then releases
 * those objects and ends.
 */
using UnityEngine;
using GameplayCamera;

using System.Collections.Generic;

public class SetupInterceptQTEParam : BaseCommand
{
    public static SetupInterceptQTEParam Create()
    {
        return ScriptableObject.CreateInstance<SetupInterceptQTEParam>();
    }

    protected override void Execute_pv()
    {
        InterceptQTEParam param = parameters as InterceptQTEParam;

        // Resets the status, so a param reused from an earlier QTE starts fresh.
        param.status = InterceptQTEStatus.Started;

        List<GameObject> opponents = MatchResourcesManager.Instance.GetActiveObjectsByTag("Opponent");
        GameObject player = MatchResourcesManager.Instance.GetObjectByID("Player");
        GameObject ball = MatchResourcesManager.Instance.GetObjectByID("Ball");

        // At least two active opponents are required. The first one returned is treated as the
        // ball carrier and the second as the receiver.
        param.opponentWithBall = opponents[0];
        param.opponentReceiver = opponents[1];
        param.player = player;
        param.ball = ball;

        // The param keeps references to these objects after they are released back to the manager.
        MatchResourcesManager.Instance.ReleaseObject(ball);
        MatchResourcesManager.Instance.ReleaseObject(player);
        MatchResourcesManager.Instance.ReleaseObject(opponents.ToArray());

        commandEndCallback();
    }

    protected override void Interrupt_pv()
    {
        base.Interrupt_pv();
    }
}
