using UnityEngine;
using System.Collections.Generic;

using GameplayCamera;
using CameraBehavior;

/// <summary>
/// Base camera command: gathers the ball, player, characters and training elements and hands them
/// to the camera manager for cameraMode.
/// </summary>
public class SetCameraModeCommand : BaseCommand
{

    public string cameraMode = "ActionView";
    public bool setEffects = true;
    /// <summary>
    /// Passed to SetCameraMode; subclasses set it before calling the base Execute_pv.
    /// </summary>
    protected int behaviorIndex = 0;

    public static SetCameraModeCommand Create()
    {
        return ScriptableObject.CreateInstance<SetCameraModeCommand>();
    }

    /// <summary>
    /// Appends to destList, so several calls build one combined list in call order.
    /// </summary>
    void GetTransforms( List<GameObject> srcList, ref List<Transform> destList)
    {
        for (int i = 0; i < srcList.Count; i++)
        {
            destList.Add(srcList[i].transform);
        }
    }

    /// <summary>
    /// Goalkeepers carry their own tags, so they are added to each side separately; a missing
    /// keeper is skipped.
    /// </summary>
    protected void GetActiveCharactersTransform(ref List<Transform> mates, ref List<Transform> opponents)
    {
        List<GameObject> activeMates = MatchResourcesManager.Instance.GetActiveObjectsByTag("Teammate");

        GameObject goalkeeper = MatchResourcesManager.Instance.GetActiveObjectByTag("GoalkeeperTeammate");
        if (goalkeeper != null)
        {
            activeMates.Add(goalkeeper);
        }
        GetTransforms( activeMates, ref mates);
        // Only the transforms are kept after the objects are released back to the manager.
        MatchResourcesManager.Instance.ReleaseObject(activeMates.ToArray());

        List<GameObject> activeOpponents = MatchResourcesManager.Instance.GetActiveObjectsByTag("Opponent");

        goalkeeper = MatchResourcesManager.Instance.GetActiveObjectByTag("Goalkeeper");
        if (goalkeeper != null)
        {
            activeOpponents.Add(goalkeeper);
        }
        GetTransforms( activeOpponents, ref opponents);
        MatchResourcesManager.Instance.ReleaseObject(activeOpponents.ToArray());
    }

    /// <summary>
    /// Collects every active training prop under one list; the camera gets them in the order of the
    /// GetTransforms calls below, not the order they were fetched.
    /// </summary>
    protected void GetActiveElementsTransform(ref List<Transform> elements)
    {
        List<GameObject> activeElements = MatchResourcesManager.Instance.GetActiveObjectsByTag("EnduranceGameBoard");
        List<GameObject> activeElements1 = MatchResourcesManager.Instance.GetActiveObjectsByTag("Pole");
        List<GameObject> activeElements2 = MatchResourcesManager.Instance.GetActiveObjectsByTag("Silhouette");
        List<GameObject> activeElements3 = MatchResourcesManager.Instance.GetActiveObjectsByTag("SmallCone");
        List<GameObject> activeElements4 = MatchResourcesManager.Instance.GetActiveObjectsByTag("BigCone");
        List<GameObject> activeElements5 = MatchResourcesManager.Instance.GetActiveObjectsByTag("SilhouetteTarget");
        List<GameObject> activeElements6 = MatchResourcesManager.Instance.GetActiveObjectsByTag("ConeArea");
        List<GameObject> activeElements7 = MatchResourcesManager.Instance.GetActiveObjectsByTag("SuccessArea");
        List<GameObject> activeElements8 = MatchResourcesManager.Instance.GetActiveObjectsByTag("BounceArea");
        List<GameObject> activeElements9 = MatchResourcesManager.Instance.GetActiveObjectsByTag("Ninepin");
        List<GameObject> activeElements10 = MatchResourcesManager.Instance.GetActiveObjectsByTag("TrainingBox");
        List<GameObject> activeElements11 = MatchResourcesManager.Instance.GetActiveObjectsByTag("TrainingMetalBox");
        List<GameObject> activeElements12 = MatchResourcesManager.Instance.GetActiveObjectsByTag("TrainingColumn");
        List<GameObject> activeElements13 = MatchResourcesManager.Instance.GetActiveObjectsByTag("TrainingMetalColumn");

        GetTransforms(activeElements, ref elements);
        GetTransforms(activeElements1, ref elements);
        GetTransforms(activeElements2, ref elements);
        GetTransforms(activeElements3, ref elements);
        GetTransforms(activeElements4, ref elements);
        GetTransforms(activeElements9, ref elements);
        GetTransforms(activeElements10, ref elements);   
        GetTransforms(activeElements5, ref elements);
        GetTransforms(activeElements6, ref elements);
        GetTransforms(activeElements7, ref elements);
        GetTransforms(activeElements8, ref elements);
        GetTransforms(activeElements11, ref elements);
        GetTransforms(activeElements12, ref elements);
        GetTransforms(activeElements13, ref elements);

        MatchResourcesManager.Instance.ReleaseObject(activeElements.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(activeElements1.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(activeElements2.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(activeElements3.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(activeElements4.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(activeElements9.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(activeElements5.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(activeElements6.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(activeElements7.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(activeElements8.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(activeElements10.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(activeElements11.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(activeElements12.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(activeElements13.ToArray());
    }

    protected override void Execute_pv()
    {
        ShootParam param = (ShootParam)parameters;

        // On a failed shot the command ends at once and no camera mode is set.
        if (param.minigameCompleted == ShootStatus.ShootFail)
        {
            commandEndCallback();
            return;
        }


        GameplayCameraManager gameplayCameraManager = GameplayComponents.Instance.GetObjectComponent<GameplayCameraManager>(StaticConf.GameComponentsID.CameraManager);
        GameObject localBall = MatchResourcesManager.Instance.GetObjectByID("Ball");

        List<Transform> mates = new List<Transform>();
        List<Transform> opponents = new List<Transform>();
        List<Transform> elements = new List<Transform>();

        GameObject localPlayer = MatchResourcesManager.Instance.GetObjectByID("Player");
        Transform player = localPlayer.transform;
        // Released at once; only its transform is kept for the camera.
        MatchResourcesManager.Instance.ReleaseObject(player.gameObject);

        GetActiveCharactersTransform(ref mates, ref opponents);
        GetActiveElementsTransform(ref elements);

        GameObject localStadium = MatchResourcesManager.Instance.GetObjectByID("Stadium");
        Stadium stadium = localStadium.GetComponent<Stadium>();

        // Released before GetParam reads it; the code relies on the objects remaining usable after
        // release.
        MatchResourcesManager.Instance.ReleaseObject(stadium.gameObject);
        MatchResourcesManager.Instance.ReleaseObject(localBall);

        GameplayCameraManagerParam cameraManagerParam = GetParam(localBall, stadium, param, mates, opponents, player, elements);

        // commandEndCallback is handed to the camera manager, so this command ends when the camera
        // mode reports it is done.
        gameplayCameraManager.SetCameraMode(param.schemaType, cameraMode, commandEndCallback, cameraManagerParam, behaviorIndex);

        if (setEffects)
        {
            SceneEffectsComponent sceneEffects = GameplayComponents.Instance.GetObjectComponent<SceneEffectsComponent>(StaticConf.GameComponentsID.SceneEffects);
            // Effects are keyed by the hash of the camera mode name.
            sceneEffects.Selected.SetParamsForEffects(cameraMode.GetHashCode());
        }
    }

    /// <summary>
    /// Only the side the player attacks is filled; the other stays null, and overrides pick
    /// whichever is set.
    /// </summary>
    protected virtual GameplayCameraManagerParam GetParam(GameObject iBall, Stadium iStadium, ShootParam iShootParam, List<Transform> iMates, List<Transform> iOpponents, Transform iPlayer, List<Transform> iElements)
    {
        return new GameplayCameraManagerParam() 
        { 
            ball = iBall.transform,
            north = iStadium.side == Stadium.PlayerSide.North ? iStadium.StadiumNorth : null,
            south = iStadium.side == Stadium.PlayerSide.South ? iStadium.StadiumSouth : null,
            direction = iShootParam.direction, 
            mates = iMates, 
            opponents = iOpponents, 
            player = iPlayer, 
            elements = iElements
        };
    }

    protected override void Interrupt_pv()
    {
        base.Interrupt_pv();
    }
}

/// <summary>
/// Data handed to the camera manager; north or south is null depending on the player side.
/// </summary>
public class GameplayCameraManagerParam
{ 
    public Transform ball;
    public Transform player;
    public Stadium.Info north;
    public Stadium.Info south;
    public Vector3 direction;
    public List<Transform> mates;
    public List<Transform> opponents;
    public List<Transform> elements;
    public Vector3 goalMouthPos;
}
