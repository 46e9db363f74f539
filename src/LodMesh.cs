/*
 * Picks a mesh from lodMeshes by a camera-distance measure corrected for field of view. Awake
 * leaves the component disabled until it is enabled from outside, and LateUpdate re-checks at most
 * once every framesWait frames after a change.
 */
using System.CodeDom;
using UnityEngine;
public class LodMesh : LodComponent
{
    private const float sqrDistanceThreeshold = 4f;

    //ordenados de distancia menor a distancia mayor
    public Mesh[] lodMeshes;
    public float[] lodSquareDistance;
    private MeshFilter meshFilter;
    private float lastSqrDistance = float.MaxValue;
    private float objectScale = 0;
    private int lastLodChangeFrame;
    private int framesWait = 10;

    void Awake()
    {
        lastLodChangeFrame = Time.frameCount;
        meshFilter = base.GetComponent<MeshFilter>();
        this.enabled = false;
    }

    void LateUpdate()
    {
        if(Time.frameCount-lastLodChangeFrame < framesWait)
            return;
        //Fake LOD
        float viewAngle = 0.01745329f * (mainCamera.fieldOfView / 2);
        // With a 60 degree field of view, tan(30°) is about 0.577, so objectScale is about 0.866
        // and a raw square distance of 30 becomes about 40.
        objectScale = 1.0f / (2*Mathf.Tan(viewAngle));
        //optimizacion
        float sqrDistance = (base.transform.position - mainCamera.transform.position).sqrMagnitude / (objectScale * objectScale);
        // Levels are re-chosen only after the measure moves more than 4 from the last stored
        // value, and that value updates only when a level matches.
        if( Mathf.Abs(sqrDistance - lastSqrDistance) > sqrDistanceThreeshold )
        {
            for (int i = 0; i < lodSquareDistance.Length; i++)
            {
                meshFilter.mesh = null;
                if (sqrDistance < lodSquareDistance[i])
                {
                    SetMesh(i);
                    lastSqrDistance = sqrDistance;
                    lastLodChangeFrame = Time.frameCount;
                    break;
                }          
            }
        }
    }



    protected override void OnDeinit()
    {
        meshFilter.sharedMesh = lodMeshes[0];

    }


    private void SetMesh(int lodId)
    {
        meshFilter.sharedMesh = lodMeshes[lodId];
        
    }

}
