/*
 * Cup event: playing it switches off any pending friendly, online friendly or challenge match, and
 * it is unlocked only while the current league is a cup.
 */
using FootballManagement;
using UnityEngine;

public class MatchEventInfoCup : MatchEventInfo
{
    public static MatchEventInfoCup Create()
    {
        return (ScriptableObject.CreateInstance<MatchEventInfoCup>());
    }

    public override void Init()
    {
        
    }

    public override void ExecuteAction ()
    {
        FriendlyMatchGeneration.DeactivateFriendlyMatch();
        OnlineFriendlyMatchGeneration.DeactivateOnlineFriendlyMatch();
        ChallengeGeneration.DeactivateChallengeMatch();
    }

    public override bool IsLocked()
    {
        CompetitionData leagueCondition = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.CurrentLeague;

		// With no league it is unlocked. For example, a ClubsCup league gives false and a non-cup
		// league gives true.
		return (leagueCondition != null && (leagueCondition.MacroType != CompetitionMacroType.NationsCup && leagueCondition.MacroType != CompetitionMacroType.ClubsCup));
    }
}
