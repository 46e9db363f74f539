/*
 * Multiplayer event with only a factory; all behaviour comes from the base class.
 */
using FootballManagement;
using UnityEngine;

public class MatchEventInfoMultiplayer : MatchEventInfo
{
    public static MatchEventInfoMultiplayer Create()
    {
        return (ScriptableObject.CreateInstance<MatchEventInfoMultiplayer>());
    }
}
