/*
 * After a tackle QTE that ends Intercepted or Foul, places a static camera at a random spot around
 * the first active opponent, aimed at the QTE ball. Any other result ends the command at once. The
 * position is drawn from the ranges in the Vector2 fields and turned into Euler angles using a
 * shared hidden GameObject.
 */
using UnityEngine;
using GameplayCamera;

using System.Collections.Generic;

public partial class SetTackleQTECameraCommand : BaseCommand
{
    public string cameraMode = "ActionView";

    public TackleQTEParam tackleParam;

    /// <summary>
    /// Each Vector2 is a min and max range, x to y, sampled with Random.Range.
    /// </summary>
    public Vector2 frwDistanceFromPlayer = new Vector2(1.5f, 2.5f);
    public Vector2 radious = new Vector2(1.0f, 2.0f);
    public Vector2 degreeAngle = new Vector2(65.0f, 120.0f);
    public Vector2 minHeight = new Vector2(0.4f, 0.6f);

    /// <summary>
    /// Passed to the static camera as its minimum distance.
    /// </summary>
    public float minDistance = 1.5f;

    /// <summary>
    /// Static, so one object is shared by every instance; it is created on first use and only used
    /// to compute a LookAt rotation.
    /// </summary>
    private static GameObject dummyCamera;
    
    public static SetTackleQTECameraCommand Create()
    {
        return ScriptableObject.CreateInstance<SetTackleQTECameraCommand>();
    }

    protected override void Execute_pv()
    {
        // Only Intercepted and Foul get the static camera; every other status ends straight away.
        if (tackleParam.status == TackleQTEStatus.Intercepted || tackleParam.status == TackleQTEStatus.Foul)
        {
            SetStaticCamera();
        }
        else
        {
            commandEndCallback();
        }
    }

    void SetStaticCamera()
    {
        List<GameObject> opponents = MatchResourcesManager.Instance.GetActiveObjectsByTag("Opponent");
        MatchResourcesManager.Instance.ReleaseObject(opponents.ToArray());

        Vector3 newPosition = new Vector3();
        Vector3 newRotation = new Vector3();

        // Requires an active opponent. Each value is drawn afresh on every run from its range, for
        // example a radius between 1 and 2.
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

        // The schema type comes from parameters as a ShootParam, separate from tackleParam.
        gameplayCameraManager.SetCameraMode((parameters as ShootParam).schemaType, cameraMode, commandEndCallback, behaviorParams, 0 );   
        
        if ( PerformanceManager.PostEffects )
        {
            SceneEffectsComponent sceneEffects = GameplayComponents.Instance.GetObjectComponent<SceneEffectsComponent>(StaticConf.GameComponentsID.SceneEffects);
            sceneEffects.Selected.SetParamsForEffects(StaticConf.EffecsID.tackleQTEPostEffectsID);
        }
    }

    /// <summary>
    /// The camera stands on a circle of the given radius around a point frwDistance ahead of the
    /// target, degreeAngle degrees round from the target's forward, height above the target, and
    /// looks at that point. The rotation is given as Euler angles.
    /// </summary>
    void CalculateStaticCamera(Transform target, float frwDistance, float radius, float degreeAngle, float height, out Vector3 position, out Vector3 rotation)
    {
        CreateDummyCamera();

        Vector3 forward = target.forward;
        // The flattened forward keeps the look point at the target's height, whatever the target's
        // tilt.
        forward.y = 0.0f;
        forward.Normalize();
        Vector3 lookAtPoint = target.position + forward * frwDistance;

        // Example: a target at the origin facing +z, frwDistance 2, radius 1 and 90 degrees give a
        // look point of (0,0,2) and a position of (1,0,2).
        position = lookAtPoint + Quaternion.AngleAxis(degreeAngle, Vector3.up) * forward * radius;
        // Height replaces y after the rotation, so the radius acts only horizontally; a height of
        // 0.5 turns the example into (1,0.5,2).
        position.y = target.position.y + height;

        dummyCamera.transform.position = position;
        dummyCamera.transform.LookAt(lookAtPoint);
        rotation = dummyCamera.transform.eulerAngles;
    }

    void CreateDummyCamera()
    {
        if (dummyCamera == null)
        {
            dummyCamera = new GameObject();
        }
    }
}
