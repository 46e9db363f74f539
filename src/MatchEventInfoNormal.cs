/*
 * Regular league match event: running it clears any pending friendly, online friendly and
 * challenge match. Its lock state is the reverse of the cup event's.
 */
using UnityEngine;
using FootballManagement;

public class MatchEventInfoNormal : MatchEventInfo
{
    public static MatchEventInfoNormal Create()
    {
        return (ScriptableObject.CreateInstance<MatchEventInfoNormal>());
    }

    public override void Init()
    {
        
    }

    public override void ExecuteAction()
    {
        FriendlyMatchGeneration.DeactivateFriendlyMatch();
        OnlineFriendlyMatchGeneration.DeactivateOnlineFriendlyMatch();
        ChallengeGeneration.DeactivateChallengeMatch();
    }

    public override bool IsLocked()
    {
        CompetitionData leagueCondition = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.CurrentLeague;
        // Locked only when the current league is a cup; with no league it is unlocked.
        return (leagueCondition != null && (leagueCondition.MacroType == CompetitionMacroType.NationsCup || leagueCondition.MacroType == CompetitionMacroType.ClubsCup));
    }
}
