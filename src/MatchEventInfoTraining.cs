/*
 * Training event with only a factory; everything else is inherited unchanged.
 */
using UnityEngine;
using FootballManagement;

public class MatchEventInfoTraining : MatchEventInfo
{
    public static MatchEventInfoTraining Create()
    {
        return (ScriptableObject.CreateInstance<MatchEventInfoTraining>());
    }
}
