/*
 * Special event whose IsLocked always returns true, whatever the serialized flag says.
 */
using UnityEngine;
using FootballManagement;

public class MatchEventInfoSpecial : MatchEventInfo
{
    public static MatchEventInfoSpecial Create()
    {
        return (ScriptableObject.CreateInstance<MatchEventInfoSpecial>());
    }

    public override bool IsLocked()
    {
        return true;
    }
}
