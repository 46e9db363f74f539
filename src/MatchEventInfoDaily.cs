/*
 * Daily challenge event: IsLocked always returns true, ForceHideMode resets the lock mode to HIDE,
 * and ExecuteAction generates a new challenge for the main player.
 */
using UnityEngine;

public class MatchEventInfoDaily : MatchEventInfo
{

    public static MatchEventInfoDaily Create()
    {
        return (ScriptableObject.CreateInstance<MatchEventInfoDaily>());
    }

    public override void ForceHideMode()
    {
        lockMode = LOCK_MODE.HIDE;
    }

    public override void ExecuteAction()
    {
        FootballManagement.ManagementDataManager.GetInstance().MainPlayer.GenerateChallenge();
    }

    public override bool IsLocked()
    {
        return true;
    }
}
