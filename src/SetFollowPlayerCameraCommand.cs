/*
 * Activates the follow-player QTE camera behavior directly on the behavior manager. It targets the
 * first active opponent, uses the main camera, and ends the command at once.
 */
using UnityEngine;
using GameplayCamera;
using CameraBehavior;
using System.Collections.Generic;

public class SetFollowPlayerCameraCommand : BaseCommand
{
    /// <summary>
    /// The behavior is identified by the hash of its name, computed for each instance.
    /// </summary>
    int followPlayerCameraQTEId = "FollowPlayerCameraQTETackle".GetHashCode();
    
    public static SetFollowPlayerCameraCommand Create()
    {
        return ScriptableObject.CreateInstance<SetFollowPlayerCameraCommand>();
    }

    protected override void Execute_pv()
    {
        Camera sceneCamera = Camera.main;

        GameplayCameraManager gameplayCameraManager = GameplayComponents.Instance.GetObjectComponent<GameplayCameraManager>(StaticConf.GameComponentsID.CameraManager);

        FollowPlayerCameraQTE.FollowPlayerQTEInputTargets followPlayerInputsTargets = new FollowPlayerCameraQTE.FollowPlayerQTEInputTargets();

        List<GameObject> opponents = MatchResourcesManager.Instance.GetActiveObjectsByTag("Opponent");
        MatchResourcesManager.Instance.ReleaseObject(opponents.ToArray());

        // Requires at least one active opponent; its transform becomes the followed target.
        followPlayerInputsTargets.player = opponents[0].transform;

        // Goes around SetCameraMode, so no completion callback or scene effects are involved.
        gameplayCameraManager.CameraBehaviorManager.behaviorManager.SetActiveBehavior(followPlayerCameraQTEId, sceneCamera, null, followPlayerInputsTargets);

        commandEndCallback();
    }
}
