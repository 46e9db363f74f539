/*
 * A ticket quest that is met when the main player's last ended match has at least the required
 * number of goals. Live goal events count toward it through CheckEventReceived. GetCount and
 * GetQuest present it as a one-item quest collection.
 */
using FootballManagement;
using TicketQuest;
using UnityEngine;
using UIMenu;
using System;

public class QuestGoal : TicketQuestBase, ITicketQuest
{
    private int numGoal;
    private int numTicketReward;

    public QuestGoal(int minGoals, int reward, string questIcon)
    {
        numGoal = minGoals;
        numTicketReward = reward;
        titleKey = questIcon;
    }

    public QuestGoal(int nGoal, int nTicketReward) : this(nGoal, nTicketReward, string.Empty)
    { }

    public override string GetShortQuestTitle()
    {
        // The localized short title is looked up again as a key before it is returned.
        return LanguageLabelManager.Instance().GetText(LanguageLabelManager.Instance().GetText("TicketQuestGoalShortTitle"));
    }

    public int GetQuestGoal()
    {
        return numGoal;
    }

    public override bool CheckEventReceived(ActionMonitor.EventStats eventInfo)
    {
        // Only goal events count live; the final check reads the match totals.
        return eventInfo.TriggerEvent == GameEvent.Goal;
    }

    public bool CheckQuestResult()
    {
        int goal = GetGoal();
        return goal >= numGoal;
    }

    public int GetGoal()
    {
        var consequences = ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences;
        // Reads the goal count recorded for the last ended match.
        return consequences.performance.numGoals;
    }

    public int GetTicketReward()
    {
        return numTicketReward;
    }

    public string GetQuestDescription()
    {
        string description = LanguageLabelManager.Instance().GetText("TicketQuestGoal");
        description = description.Replace("<ticketQuestNum>", numGoal.ToString());
        return description;
    }

    public override string GetQuestDescriptionFailure()
    {
        // Shows the number of goals still missing; with a goal of 2 and no goals scored this gives
        // "2 " followed by the short title.
        return (numGoal - GetGoal()).ToString() + " " + GetShortQuestTitle();
    }

    public int GetCount()
    {
        return 1;
    }

    public ITicketQuest GetQuest(int index)
    {
        return this;
    }
}
