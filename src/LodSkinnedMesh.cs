/*
 * Swaps the mesh of a skinned renderer by the camera's squared distance, normalized for field of
 * view. It scans lodSquareDistance in order and takes the first level whose limit exceeds that
 * distance. Awake disables the component, so LateUpdate runs only once something enables it. After
 * each change it waits at least 10 frames and reacts only when the normalized squared distance has
 * moved by more than 4. OnDeinit restores the first mesh.
 */
using UnityEngine;

public class LodSkinnedMesh : LodComponent
{
    private float objectScale;

    private const float sqrDistanceThreeshold = 4.0f;
    public Mesh[] lodMeshes;
    public float[] lodSquareDistance;
    private SkinnedMeshRenderer skinnedMeshRenderer;
    private float lastSqrDistance = float.MaxValue;
    private int framesWait = 10;
    private int lastLodChangeFrame;

    void Awake()
    {
        lastLodChangeFrame = Time.frameCount;
        skinnedMeshRenderer = GetComponent<SkinnedMeshRenderer>();
        enabled = false;
    }

    void LateUpdate()
    {
        if (Time.frameCount - lastLodChangeFrame < framesWait)
        {
            return;
        }

        float halfFieldOfView = (0.5f * mainCamera.fieldOfView * Mathf.Deg2Rad);
        // For a 60 degree field of view, tan(30°) is about 0.577, so objectScale is about 0.866,
        // and a camera 10 units away gives 100 / 0.75, about 133.
        objectScale = 1.0f / ( 2.0f * Mathf.Tan (halfFieldOfView));
        float sqrDistance = (transform.position - mainCamera.transform.position).sqrMagnitude/(objectScale*objectScale);

        if (Mathf.Abs (sqrDistance - lastSqrDistance) > sqrDistanceThreeshold)
        {
            for (int i = 0; i < lodSquareDistance.Length; ++i)
            {
                //in this case we force a reset on the mesh to allow destroying it if it doesn´t exist anymore
                skinnedMeshRenderer.sharedMesh = null;
                if (sqrDistance < lodSquareDistance[i])
                {
                    SetMesh (i);
                    lastSqrDistance = sqrDistance;
                    lastLodChangeFrame = Time.frameCount;
                    break;
                }
            }
        }
    }

    protected override void OnDeinit()
    {
        if (skinnedMeshRenderer != null)
        {
            skinnedMeshRenderer.sharedMesh = lodMeshes [0];
        }
    }

    private void SetMesh(int lodId)
    {
        skinnedMeshRenderer.sharedMesh = lodMeshes[lodId];
    }
}
