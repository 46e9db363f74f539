using UnityEngine;
using GameplayCamera;

using System.Collections.Generic;

public partial class SetTackleQTECameraCommand : BaseCommand
{
    public string cameraMode = "ActionView";

    public TackleQTEParam tackleParam;

    public Vector2 frwDistanceFromPlayer = new Vector2(1.5f, 2.5f);
    public Vector2 radious = new Vector2(1.0f, 2.0f);
    public Vector2 degreeAngle = new Vector2(65.0f, 120.0f);
    public Vector2 minHeight = new Vector2(0.4f, 0.6f);

    public float minDistance = 1.5f;

    private static GameObject dummyCamera;
    
    public static SetTackleQTECameraCommand Create()
    {
        return ScriptableObject.CreateInstance<SetTackleQTECameraCommand>();
    }

    /// <summary>
    /// Only a won or fouled tackle gets a camera shot; other results end at once.
    /// </summary>
    protected override void Execute_pv()
    {
        if (tackleParam.status == TackleQTEStatus.Intercepted || tackleParam.status == TackleQTEStatus.Foul)
        {
            SetStaticCamera();
        }
        else
        {
            commandEndCallback();
        }
    }

    /// <summary>
    /// Places a static camera at a random spot around the first opponent, each value drawn between
    /// its field's x and y.
    /// </summary>
    void SetStaticCamera()
    {
        List<GameObject> opponents = MatchResourcesManager.Instance.GetActiveObjectsByTag("Opponent");
        MatchResourcesManager.Instance.ReleaseObject(opponents.ToArray());

        Vector3 newPosition = new Vector3();
        Vector3 newRotation = new Vector3();

        // E.g. forward distance in 1.5 to 2.5, radius 1 to 2, angle 65 to 120 degrees, height 0.4
        // to 0.6 with the defaults.
        CalculateStaticCamera(opponents[0].transform, UnityEngine.Random.Range(frwDistanceFromPlayer.x, frwDistanceFromPlayer.y), UnityEngine.Random.Range(radious.x, radious.y), UnityEngine.Random.Range(degreeAngle.x, degreeAngle.y), UnityEngine.Random.Range(minHeight.x, minHeight.y), out newPosition, out newRotation);

        GameObject ball = MatchResourcesManager.Instance.GetObjectByID("BallTackleQTE");
        MatchResourcesManager.Instance.ReleaseObject(ball);

        GameplayCameraManager gameplayCameraManager = GameplayComponents.Instance.GetObjectComponent<GameplayCameraManager>(StaticConf.GameComponentsID.CameraManager);

        CameraBehavior.CameraStaticPositionParam behaviorParams = 
            new CameraBehavior.CameraStaticPositionParam 
            { 
                newPosition = newPosition, 
                newRotation = newRotation,
                newTarget = ball.GetComponentInChildren<MeshFilter>().transform,
                newMinDistance = minDistance
            };

        // Casts parameters to ShootParam; another parameter type makes this throw.
        gameplayCameraManager.SetCameraMode((parameters as ShootParam).schemaType, cameraMode, commandEndCallback, behaviorParams, 0 );   
        
        if ( PerformanceManager.PostEffects )
        {
            SceneEffectsComponent sceneEffects = GameplayComponents.Instance.GetObjectComponent<SceneEffectsComponent>(StaticConf.GameComponentsID.SceneEffects);
            sceneEffects.Selected.SetParamsForEffects(StaticConf.EffecsID.tackleQTEPostEffectsID);
        }
    }

    void CreateDummyCamera()
    {
        if (dummyCamera == null)
        {
            dummyCamera = new GameObject();
        }
    }
}
