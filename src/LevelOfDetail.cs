/*
 * Swaps a skinned mesh and its shader by camera distance. Update runs on one frame out of every
 * frameSkip + 1 and measures the distance from ShadingCenter's current camera to the renderer's
 * root bone. It then picks a level from lods, and the mesh and shader change only when that level
 * differs from the last one applied.
 */
using UnityEngine;

public class LevelOfDetail : MonoBehaviour {

    [System.Serializable]
    public class LODLevel
    {
        public float distance;
        public Mesh mesh;
        public Shader shader;
    };

    public bool forceLodLevel;
    public int lodLevelToForce;
    public LODLevel[] lods;
    public int frameSkip;
    private int frameSkipCounter;
    private SkinnedMeshRenderer skinnedMeshRenderer;
    private Transform rootJoint;
    private int currentLODLevel;

    // Use this for initialization
    void Start() {
        skinnedMeshRenderer = transform.gameObject.GetComponent("SkinnedMeshRenderer") as SkinnedMeshRenderer;
        rootJoint = skinnedMeshRenderer.rootBone;
    }

    // Update is called once per frame
    void Update() {
        // The counter starts at 0, so with frameSkip 2 the check runs on frames 0, 3, 6 and so on.
        if (frameSkipCounter != 0)
        {
            frameSkipCounter--;
            return;
        }
        frameSkipCounter = frameSkip;
        if (ShadingCenter.Instance.currentCamera == null)
        {
            this.enabled = false;
            return;
        }
        float currentDistance = Vector3.Magnitude(ShadingCenter.Instance.currentCamera.position - rootJoint.position);

        int levelOfDetail = 0;
        // Scans from the far end and takes the first level whose distance is below the current
        // one, so lods must ascend by distance. With distances 0, 10 and 20 at 15 units away,
        // index 2 fails and index 1 wins. If nothing matches, level 0 is used.
        for (int i = lods.Length - 1; i >= 0; --i)
        {
            //Mesh switching workaround :: Must be one single mesh
            if(i > 3) continue;


            if (lods[i].distance < currentDistance)
            {
                levelOfDetail = i;
                break;
            }
        }

        if (currentLODLevel != levelOfDetail)
        {
            if (lods[levelOfDetail].shader != null)
            {
                transform.renderer.material.shader = lods[levelOfDetail].shader;
            }
            if (lods[levelOfDetail].mesh != null)
            {
                skinnedMeshRenderer.enabled = true;
                skinnedMeshRenderer.sharedMesh = lods[levelOfDetail].mesh;
            }
            else
            {
                skinnedMeshRenderer.enabled = false;
            }
            currentLODLevel = levelOfDetail;
        }

    }
}
