/*
 * Sets the camera for an intercept QTE. It uses behavior 1 when the intercept was missed and 0
 * otherwise. When post effects are enabled, it applies the intercept view effects. The command
 * ends when the camera manager calls back.
 */
using UnityEngine;
using GameplayCamera;


public class SetInterceptQTECameraCommand : BaseCommand
{
    /// <summary>
    /// Its hash is given to the camera manager as the schema type in place of a ShootParam value.
    /// </summary>
    const string intercept = "Intercept";

    public string cameraMode = "ActionView";
    public string cameraModeMiss = "ActionView";
    public string interceptQTEView = "InterceptQTEView";

    private InterceptQTEParam interceptParam;
    
    public static SetInterceptQTECameraCommand Create()
    {
        return ScriptableObject.CreateInstance<SetInterceptQTECameraCommand>();
    }

    protected override void Execute_pv()
    {
        // parameters must hold an InterceptQTEParam; SetCamera reads its status and passes it
        // whole to the camera manager.
        interceptParam = parameters as InterceptQTEParam;

        SetCamera();
    }

    void SetCamera()
    {
        GameplayCameraManager gameplayCameraManager = GameplayComponents.Instance.GetObjectComponent<GameplayCameraManager>(StaticConf.GameComponentsID.CameraManager);
         SceneEffectsComponent sceneEffects = GameplayComponents.Instance.GetObjectComponent<SceneEffectsComponent>(StaticConf.GameComponentsID.SceneEffects);

        GameObject localStadium = MatchResourcesManager.Instance.GetObjectByID("Stadium");
        Stadium stadium = localStadium.GetComponent<Stadium>();
        MatchResourcesManager.Instance.ReleaseObject(stadium.gameObject);

        // Missed gives 1; every other status gives 0.
        int behaviorIndex = interceptParam.status == InterceptQTEStatus.Missed ? 1 : 0;

        gameplayCameraManager.SetCameraMode(intercept.GetHashCode(), cameraMode, commandEndCallback, interceptParam, behaviorIndex);

        if ( PerformanceManager.PostEffects )
        {
            // Effects are keyed by interceptQTEView, not by the camera mode given above.
            sceneEffects.Selected.SetParamsForEffects(interceptQTEView.GetHashCode());
        }
    }

}
