/*
 * Friendly match event: running it has the match player generate and schedule a friendly for the
 * main player using friendlyMatchType, which defaults to Club. It stays locked while the player's
 * friendly matches are disabled.
 */
using FootballManagement;
using UnityEngine;

public class MatchEventInfoFriendlyMatch : MatchEventInfo
{
    public FriendlyMatchGeneration.FriendlyMatchAdversaryPriority friendlyMatchType = FriendlyMatchGeneration.FriendlyMatchAdversaryPriority.Club;

    public static MatchEventInfoFriendlyMatch Create()
    {
        return (ScriptableObject.CreateInstance<MatchEventInfoFriendlyMatch>());
    }

    public override void ExecuteAction ()
    {
        MatchPlayer.GetInstance().GenerateAndScheduleFriendlyMatch(ManagementDataManager.GetInstance().MainPlayer, friendlyMatchType);
    }

    public override bool IsLocked ()
    {
        return !FootballManagement.ManagementDataManager.GetInstance().MainPlayer.FriendlyMatchIsEnabled();
    }
}
