/*
 * Extends EnhancedTrainingInfo with the numBounce integer field.
 */
using UnityEngine;

public class VisionInfo : EnhancedTrainingInfo
{
    public int numBounce;
}
