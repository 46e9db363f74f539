/*
 * Switches the gameplay camera into a named mode for the current action. On a failed shot it ends
 * at once. Otherwise it collects transforms for the ball, player, stadium, active teammates,
 * opponents and training props, and builds a GameplayCameraManagerParam through the virtual
 * GetParam. It hands that, its behavior index and its completion callback to the camera manager.
 * Subclasses change the result by overriding GetParam, by setting behaviorIndex, or by wrapping
 * Execute_pv. Pooled objects are released right after lookup, and only their transforms are kept.
 */
using UnityEngine;
using System.Collections.Generic;

using GameplayCamera;
using CameraBehavior;

public class SetCameraModeCommand : BaseCommand
{

    /// <summary>
    /// The mode name is passed to the camera manager as is; its hash code also selects the scene
    /// effects.
    /// </summary>
    public string cameraMode = "ActionView";
    /// <summary>
    /// When false, the scene effects are left untouched.
    /// </summary>
    public bool setEffects = true;
    /// <summary>
    /// Passed unchanged to SetCameraMode. It stays 0 here; only subclasses set it.
    /// </summary>
    protected int behaviorIndex = 0;

    public static SetCameraModeCommand Create()
    {
        return ScriptableObject.CreateInstance<SetCameraModeCommand>();
    }

    /// <summary>
    /// Appends to destList and never clears it, so several calls build one combined list; destList
    /// must not be null.
    /// </summary>
    void GetTransforms( List<GameObject> srcList, ref List<Transform> destList)
    {
        for (int i = 0; i < srcList.Count; i++)
        {
            destList.Add(srcList[i].transform);
        }
    }

    /// <summary>
    /// Each list gets its team's active field players first, then that team's goalkeeper when one
    /// is active.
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
        // The GameObjects go back to the manager here, but the transforms copied above stay in
        // mates.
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
    /// Collects the transforms of active objects under fourteen prop tags into one list, then
    /// releases every looked-up object.
    /// </summary>
    protected void GetActiveElementsTransform(ref List<Transform> elements)
    {
        List<GameObject> enduranceBoards = MatchResourcesManager.Instance.GetActiveObjectsByTag("EnduranceGameBoard");
        List<GameObject> poles = MatchResourcesManager.Instance.GetActiveObjectsByTag("Pole");
        List<GameObject> silhouettes = MatchResourcesManager.Instance.GetActiveObjectsByTag("Silhouette");
        List<GameObject> smallCones = MatchResourcesManager.Instance.GetActiveObjectsByTag("SmallCone");
        List<GameObject> bigCones = MatchResourcesManager.Instance.GetActiveObjectsByTag("BigCone");
        List<GameObject> silhouetteTargets = MatchResourcesManager.Instance.GetActiveObjectsByTag("SilhouetteTarget");
        List<GameObject> coneAreas = MatchResourcesManager.Instance.GetActiveObjectsByTag("ConeArea");
        List<GameObject> successAreas = MatchResourcesManager.Instance.GetActiveObjectsByTag("SuccessArea");
        List<GameObject> bounceAreas = MatchResourcesManager.Instance.GetActiveObjectsByTag("BounceArea");
        List<GameObject> ninepins = MatchResourcesManager.Instance.GetActiveObjectsByTag("Ninepin");
        List<GameObject> trainingBoxes = MatchResourcesManager.Instance.GetActiveObjectsByTag("TrainingBox");
        List<GameObject> trainingMetalBoxes = MatchResourcesManager.Instance.GetActiveObjectsByTag("TrainingMetalBox");
        List<GameObject> trainingColumns = MatchResourcesManager.Instance.GetActiveObjectsByTag("TrainingColumn");
        List<GameObject> trainingMetalColumns = MatchResourcesManager.Instance.GetActiveObjectsByTag("TrainingMetalColumn");

        // The order tags are appended in sets the order of elements, which is not the order used
        // for the lookups or the releases.
        GetTransforms(enduranceBoards, ref elements);
        GetTransforms(poles, ref elements);
        GetTransforms(silhouettes, ref elements);
        GetTransforms(smallCones, ref elements);
        GetTransforms(bigCones, ref elements);
        GetTransforms(ninepins, ref elements);
        GetTransforms(trainingBoxes, ref elements);   
        GetTransforms(silhouetteTargets, ref elements);
        GetTransforms(coneAreas, ref elements);
        GetTransforms(successAreas, ref elements);
        GetTransforms(bounceAreas, ref elements);
        GetTransforms(trainingMetalBoxes, ref elements);
        GetTransforms(trainingColumns, ref elements);
        GetTransforms(trainingMetalColumns, ref elements);

        MatchResourcesManager.Instance.ReleaseObject(enduranceBoards.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(poles.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(silhouettes.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(smallCones.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(bigCones.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(ninepins.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(silhouetteTargets.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(coneAreas.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(successAreas.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(bounceAreas.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(trainingBoxes.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(trainingMetalBoxes.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(trainingColumns.ToArray());
        MatchResourcesManager.Instance.ReleaseObject(trainingMetalColumns.ToArray());
    }

    /// <summary>
    /// The command ends only when the camera manager calls commandEndCallback, not inside this
    /// method.
    /// </summary>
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
        // The player object is released at once; only its transform is used from here on.
        MatchResourcesManager.Instance.ReleaseObject(player.gameObject);

        GetActiveCharactersTransform(ref mates, ref opponents);
        GetActiveElementsTransform(ref elements);

        GameObject localStadium = MatchResourcesManager.Instance.GetObjectByID("Stadium");
        Stadium stadium = localStadium.GetComponent<Stadium>();

        MatchResourcesManager.Instance.ReleaseObject(stadium.gameObject);
        MatchResourcesManager.Instance.ReleaseObject(localBall);

        // Virtual hook: subclasses add or change fields such as direction or goalMouthPos.
        GameplayCameraManagerParam cameraManagerParam = GetParam(localBall, stadium, param, mates, opponents, player, elements);

        // The completion callback goes to the manager, so the command finishes when the camera
        // mode transition reports it.
        gameplayCameraManager.SetCameraMode(param.schemaType, cameraMode, commandEndCallback, cameraManagerParam, behaviorIndex);

        if (setEffects)
        {
            SceneEffectsComponent sceneEffects = GameplayComponents.Instance.GetObjectComponent<SceneEffectsComponent>(StaticConf.GameComponentsID.SceneEffects);
            // The effect preset is keyed by the hash of the same mode name given to the camera.
            sceneEffects.Selected.SetParamsForEffects(cameraMode.GetHashCode());
        }
    }

    /// <summary>
    /// Only the stadium info for the player's side is set; the other side stays null, and
    /// subclasses rely on that to find the goal.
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
/// Input bundle for GameplayCameraManager.SetCameraMode. goalMouthPos is set only by the kick view
/// override and otherwise stays Vector3.zero.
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
