/*
 * Stores the bounds for the difficulty-scaled wait time and the share of the minigame that plays
 * in slow motion.
 */
using UnityEngine;

public class InterceptDirectorSetting : ScriptableObject
{
    [SerializeField]
    private float minWaitTime;
    [SerializeField]
    private float maxWaitTime;
    /// <summary>
    /// A value of 0.5 slows the last half of the window.
    /// </summary>
    [SerializeField]
    [Range(0,1)]
    private float displaceForTimeScale = 0.5f;

    public float MaxWaitTime
    {
        get { return maxWaitTime; }
    }
    public float DisplaceForTimeScale
    {
        get { return displaceForTimeScale; }
    }
    public float MinWaitTime
    {
        get { return minWaitTime; }
    }
}
