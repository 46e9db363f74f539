/*
 * Fits this object's box area to a group of cones. AdjustArea finds the smallest and largest local
 * X and Z over the cones, centres this transform between them at a height of 0.1, and scales it to
 * that rectangle less one cone diameter.
 */
using UnityEngine;

public class ConesAreaManager : MonoBehaviour 
{
    [SerializeField]
    private BoxCollider areaCollider;

	/// <summary>
	/// The array needs at least one cone, because the bounds start from cones[0]. Example: cones at
	/// local x -2 and 3 and z 0 and 4 give a scale of (4.6, 0.1, 3.6) and a position of (0.5, 0.1,
	/// 2).
	/// </summary>
	public void AdjustArea(GameObject[] cones)
    {
        //Get local boundaries
        float minX, maxX, minZ, maxZ;
        
        //Init boundaries
        minX = cones[0].transform.localPosition.x;
        maxX = cones[0].transform.localPosition.x;        
        minZ = cones[0].transform.localPosition.z;
        maxZ = cones[0].transform.localPosition.z;

        for (int i = 0; i < cones.Length; i++)
        {
            float x = cones[i].transform.localPosition.x;
            float z = cones[i].transform.localPosition.z;
            if (minX > x)
            {
                minX = x;
            }
            if (maxX < x)
            {
                maxX = x;
            }
            if (maxZ < z)
            {
                maxZ = z;
            }
            if (minZ > z)
            {
                minZ = z;
            }
        }

        // Twice a cone radius of 0.2 is taken off each span, which moves every edge 0.2 in from
        // the outermost cone centres.
        float coneRadius = (0.2f * 2);        

        Vector3 size = new Vector3(Mathf.Abs(minX - maxX) - coneRadius, 0.1f, Mathf.Abs(maxZ - minZ) - coneRadius);
        
        transform.localPosition = new Vector3((minX + maxX) / 2, 0.1f, (maxZ + minZ) / 2);
        transform.localScale = size;
        // The collider keeps a unit footprint, so its real extent comes from the transform scale
        // set just above.
        areaCollider.size = new Vector3(1, 0.001f, 1);
	}
}
