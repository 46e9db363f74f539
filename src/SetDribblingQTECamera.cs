/*
 * Puts the camera into the dribbling QTE view. It follows a transform found under the player and
 * also passes the player, the QTE ball and the first active opponent. It selects the matching
 * scene effects. The command finishes when the camera manager calls the completion callback.
 */
using UnityEngine;
using GameplayCamera;

using System.Collections.Generic;

public class SetDribblingQTECamera : BaseCommand
{
    public string cameraMode = "DribblingQTEView";

    /// <summary>
    /// Must be assigned before execution; its parenttransformCameraID names the child of the player
    /// that the camera targets.
    /// </summary>
    public DribblingQTEParam dribblingParam;

    /// <summary>
    /// Creates this command.
    /// </summary>
    public static SetDribblingQTECamera Create()
    {
        return ScriptableObject.CreateInstance<SetDribblingQTECamera>();
    }

    protected override void Execute_pv()
    {
        SetupCamera();
    }

    void SetupCamera()
    {
        //taking resources
        GameObject player = MatchResourcesManager.Instance.GetObjectByID("Player");
        // Released straight away; only its transform is used afterwards.
        MatchResourcesManager.Instance.ReleaseObject(player);

        GameObject ball = MatchResourcesManager.Instance.GetObjectByID("BallTackleQTE"); 
        MatchResourcesManager.Instance.ReleaseObject(ball);

        // At least one active opponent is required, because index 0 is read below.
        List<GameObject> opponents = MatchResourcesManager.Instance.GetActiveObjectsByTag("Opponent");
        MatchResourcesManager.Instance.ReleaseObject(opponents.ToArray());


        // Finds the named transform under the player hierarchy and uses it as the camera target.
        Transform parentCameraTransform = Utils.Tools.FindTransform(player.transform, dribblingParam.parenttransformCameraID);

        //preparing and calling cameraManager
        GameplayCameraManager gameplayCameraManager = GameplayComponents.Instance.GetObjectComponent<GameplayCameraManager>(StaticConf.GameComponentsID.CameraManager);

        CameraBehavior.CameraDribblingParams behaviorParams = new CameraBehavior.CameraDribblingParams
        {
            itarget = parentCameraTransform,
            iplayer = player.transform,
            iball = ball.transform,
            iopponent = opponents[0].transform
        };

        // parameters must hold a ShootParam for the schema type; the command ends through the
        // callback given here.
        gameplayCameraManager.SetCameraMode((parameters as ShootParam).schemaType, cameraMode, commandEndCallback, behaviorParams, 0);
    
        SceneEffectsComponent sceneEffects = GameplayComponents.Instance.GetObjectComponent<SceneEffectsComponent>(StaticConf.GameComponentsID.SceneEffects);
        // Effects are always applied here, keyed by the hash of the mode name.
        sceneEffects.Selected.SetParamsForEffects(cameraMode.GetHashCode());
    }

    void SetStaticCamera()
    {
    }
}
