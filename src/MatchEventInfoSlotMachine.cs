/*
 * Slot machine event with a factory; IsLocked always returns true and ignores isLock.
 */
using FootballManagement;
using UnityEngine;

public class MatchEventInfoSlotMachine : MatchEventInfo
{
    
    public static MatchEventInfoSlotMachine Create()
    {
        return (ScriptableObject.CreateInstance<MatchEventInfoSlotMachine>());
    }


    public override bool IsLocked()
    {
        return true;
    }
}
