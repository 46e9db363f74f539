/*
 * Points training data whose needed-points value reads as zero whenever the serialized number is
 * negative; the getter also stores that zero back into the field.
 */
using UnityEngine;

public class PointsInfo : EnhancedTrainingInfo
{
    [SerializeField]
    private int neededPoints;

    public int NeededPoints
    {
        get
        {
            if (neededPoints < 0)
            {
                neededPoints = 0;
            }

            return neededPoints;
        }
    }

}
