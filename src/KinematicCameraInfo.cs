/*
 * Picks a kinematic camera for an action at random by weight and gathers the scene targets that
 * camera needs. Init gives each camera info its flag and an id derived from its name.
 * AddCameraInfo then files the info under its flag with a cumulative weight. GetCameraInfo draws
 * one camera for a flag and asks it to build its target set, which ActivateCamera hands to the
 * camera manager. Camera info classes expose non-virtual entry points that call overridable hooks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AI;
using GameplayCamera;

/// <summary>
/// These add no members; each name gives a distinct asset type with the base behaviour.
/// </summary>
public class KinematicBallGoalMateShootFloor270Info : KinematicCameraInfo
{
}

public class KinematicBallGoalMateShootFloor45Info : KinematicCameraInfo
{
}

public class KinematicBallGoalMateShootFloor90Info : KinematicCameraInfo
{
}

public class KinematicBallGoalMateShootHighInfo : KinematicCameraInfo
{
}

public class KinematicBallGoalMateShootInfo : KinematicCameraInfo
{
}

[Serializable]
public class KinematicCameraContainer
{
    private struct CameraIdAndProbability
    {
        public int cameraId;
        public float probability;
    }

    /// <summary>
    /// Maps a camera flag to its cameras with running probability totals. Only camerasInfo is
    /// serialized by Unity, so this table is filled only by AddCameraInfo.
    /// </summary>
    private Dictionary<int, List<CameraIdAndProbability>> camerasContainer;
    [SerializeField]
    private List<KinematicCameraInfo> camerasInfo;
    public KinematicCameraContainer()
    {
        camerasContainer = new Dictionary<int, List<CameraIdAndProbability>>();
        camerasInfo = new List<KinematicCameraInfo>();
    }

    /// <summary>
    /// Init must run on cameraInfo first, or the info is filed under flag -1 with id 0. Weights
    /// accumulate: adding 0.3 and then 0.7 under one flag stores 0.3 and 1.0.
    /// </summary>
    public void AddCameraInfo(KinematicCameraInfo cameraInfo, float probability)
    {
        if (!camerasContainer.ContainsKey(cameraInfo.CAMERA_FLAG))
        {
            List<CameraIdAndProbability> cameraIdAndProbability = new List<CameraIdAndProbability>();
            camerasContainer.Add(cameraInfo.CAMERA_FLAG, cameraIdAndProbability);
        }

        List<CameraIdAndProbability> cameraIdWrapper = camerasContainer[cameraInfo.CAMERA_FLAG];

        float lastProb = 0;
        if (cameraIdWrapper.Count > 0)
        {
            lastProb = cameraIdWrapper[cameraIdWrapper.Count - 1].probability;
        }

        CameraIdAndProbability cameraIdAndProb;
        cameraIdAndProb.cameraId = cameraInfo.CAMERA_ID;
        cameraIdAndProb.probability = lastProb + probability;

        cameraIdWrapper.Add(cameraIdAndProb);

        camerasInfo.Add(cameraInfo);
    }

    public void ClearAll()
    {
        camerasContainer.Clear();
        camerasInfo.Clear();
    }

    /// <summary>
    /// Throws KeyNotFoundException for a flag with no cameras. A roll of 0.45 against totals 0.3
    /// and 1.0 picks the second camera. If the totals end below 1 and the roll exceeds them, the
    /// outputs stay null, 0 and null.
    /// </summary>
    public void GetCameraInfo(int cameraFlag, AnimationEventInfo info, out KinematicCameraInfo kinCameraInfo, out int cameraId, out KinematicCameraInfo.KinematicActionCameraInputTargets kinematicActionCameraInputTargets)
    {
        cameraId = 0;
        kinematicActionCameraInputTargets = null;
        List<CameraIdAndProbability> camAux = camerasContainer[cameraFlag];
        float prob = UnityEngine.Random.Range(0f, 1f);

        for (int i = 0; i < camAux.Count; i++)
        {
            if (camAux[i].probability >= prob)
            {
                kinCameraInfo = null;
                // Takes the first info with a matching id; infos with equal names share an id.
                for (int j = 0; j < camerasInfo.Count; j++)
                {
                    if (camerasInfo[j].CAMERA_ID == camAux[i].cameraId)
                    {
                        kinCameraInfo = camerasInfo[j];
                        break;
                    }
                }

                cameraId = camAux[i].cameraId;

                kinematicActionCameraInputTargets = kinCameraInfo.ConfigureCameraTarget(info);

                return;
            }
        }
        kinCameraInfo = null;
    }

    public void ActivateCamera(GameplayCameraManager cameraManager, float delay, int cameraId, KinematicCameraInfo.KinematicActionCameraInputTargets kinematicActionCameraInputTargets, Camera mainCamera)
    {
        cameraManager.CameraBehaviorManager.behaviorManager.SetActiveBehavior(cameraId, mainCamera, null, kinematicActionCameraInputTargets);
    }

}

public class KinematicCameraInfo : ScriptableObject
{
    public class KinematicActionCameraInputTargets
    {
        public Transform playerTarget;
        public Transform goal;
        public Vector3 actionPosition;
        public Transform ball;
        public Vector3 shootDirection;
        public Vector3 ground;

        ~KinematicActionCameraInputTargets()
        {
            playerTarget = null;
            goal = null;
            ball = null;
        }
    }

    [SerializeField]
    private string cameraName;

    /// <summary>
    /// Set from the hash of cameraName in Init, so equal names give equal ids within a run; the
    /// value is 0 until Init.
    /// </summary>
    private int cameraId;

    public float delay;

    [SerializeField]
    private bool setEffects = true;

    [SerializeField]
    private string settingEffectView;

    private bool initialized = false;
    protected KinematicActionCameraInputTargets cameraTargets;

    /// <summary>
    /// Stays -1 until Init assigns the flag.
    /// </summary>
    private int cameraFlag = -1;

    public int CAMERA_ID
    {
        get { return cameraId; }
    }
    public int CAMERA_FLAG
    {
        get { return cameraFlag; }
    }

    public void Init(int currentCameraFlag)
    {
        cameraId = cameraName.GetHashCode();
        cameraFlag = currentCameraFlag;

        initialized = true;
    }

    /// <summary>
    /// Builds a new target set on each call and keeps it in cameraTargets for subclasses.
    /// actionPosition and shootDirection stay zero when the actor has no simulated action. The goal
    /// is the south goal unless the stadium side is North.
    /// </summary>
    public virtual KinematicActionCameraInputTargets ConfigureCameraTarget(AnimationEventInfo info)
    {
        cameraTargets = new KinematicActionCameraInputTargets();

        cameraTargets.playerTarget = info.Actor.transform;
        cameraTargets.ball = info.Actor.Ball.transform;

        if (info.Actor.ActionFromSimulation != null)
        {
            cameraTargets.actionPosition = info.Actor.ActionFromSimulation.interceptPoint;
            cameraTargets.shootDirection = info.Actor.ActionFromSimulation.actionDirection;
        }

        Stadium stadiumMonoBehaviour = MatchResourcesManager.Instance.GetObjectByID("Stadium").GetComponent<Stadium>();

        cameraTargets.goal = stadiumMonoBehaviour.StadiumSouth.goalCenter;

        if (stadiumMonoBehaviour.side == Stadium.PlayerSide.North)
        {
            cameraTargets.goal = stadiumMonoBehaviour.StadiumNorth.goalCenter;
        }

        cameraTargets.ground = stadiumMonoBehaviour.ground.position;

        // Every stadium read happens before the object is released.
        MatchResourcesManager.Instance.ReleaseObject(stadiumMonoBehaviour.gameObject);

        return cameraTargets;
    }

    public void OnActivate()
    {
        OnActivatePv();
    }

    public virtual void OnActivatePv()
    {

    }

    public void OnDeactivate()
    {
        OnDeactivatePv();
    }

    public virtual void OnDeactivatePv()
    {

    }

    /// <summary>
    /// Scene effects, when enabled, are applied before the subclass hook runs.
    /// </summary>
    public void OnStartAction(AnimationEventInfo info)
    {
        if (setEffects)
            SetCameraEffects();

        OnStartActionPV(info);
    }

    public virtual void OnStartActionPV(AnimationEventInfo info)
    {

    }

    public void OnTargetAction(AnimationEventInfo info)
    {
        OnTargetActionPV(info);
    }

    public virtual void OnTargetActionPV(AnimationEventInfo info)
    {

    }

    public virtual void Update()
    {

    }

    /// <summary>
    /// Does nothing unless post effects are on. Requires a GameObject with a SceneEffectsComponent
    /// registered under the SceneEffects id, and passes the hash of settingEffectView.
    /// </summary>
    protected void SetCameraEffects()
    {
        if (PerformanceManager.PostEffects)
        {
            SceneEffectsComponent sceneEffectsComponent = GameplayComponents.Instance.GetObjectComponent<SceneEffectsComponent>(StaticConf.GameComponentsID.SceneEffects);
            sceneEffectsComponent.Selected.SetParamsForEffects(settingEffectView.GetHashCode());
        }
    }

}
