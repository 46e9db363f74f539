/*
 * A ticket quest that is met when the main player's last ended match has at least the required
 * number of assists. Any assist event counts toward it live. It reports itself as a one-item quest
 * collection.
 */
using FootballManagement;
using TicketQuest;
using UnityEngine;
using UIMenu;
using System;

public class QuestAssist : TicketQuestBase, ITicketQuest
{
    private int numAssist;
    private int numTicketReward;

    public QuestAssist(int minAssist, int reward, string questIcon)
    {
        numAssist = minAssist;
        numTicketReward = reward;
        titleKey = questIcon;
    }

    public QuestAssist(int nAssist, int nTicketReward) : this(nAssist, nTicketReward, string.Empty)
    { }

    public override bool CheckEventReceived(ActionMonitor.EventStats eventInfo)
    {
        // Every assist counts, whatever its distance.
        return eventInfo.TriggerEvent == GameEvent.Assist;
    }

    public override string GetShortQuestTitle()
    {
        // The localized short title is itself passed to GetText again as a key.
        return LanguageLabelManager.Instance().GetText(LanguageLabelManager.Instance().GetText("TicketQuestAssistShortTitle"));
    }

    public int GetQuestGoal()
    {
        return numAssist;
    }

    public bool CheckQuestResult()
    {
        int assist = GetAssist();
        return assist >= numAssist;
    }

    public int GetAssist()
    {
        var consequences = ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences;
        // Reads the assist total from the last ended match, not a live count, so it only means
        // something after a match has ended.
        return consequences.performance.numAssists;
    }

    public int GetTicketReward()
    {
        return numTicketReward;
    }

    public string GetQuestDescription()
    {
        string description = LanguageLabelManager.Instance().GetText("TicketQuestAssist");
        description = description.Replace("<ticketQuestNum>", numAssist.ToString());
        return description;
    }

    public override string GetQuestDescriptionFailure()
    {
        // Shows the number of assists still missing; with a goal of 4 and 1 assist scored this
        // gives "3 " followed by the short title.
        return (numAssist - GetAssist()).ToString() + " " + GetShortQuestTitle();
    }

    public ITicketQuest GetQuest(int index)
    {
        return this;
    }

    public int GetCount()
    {
        return 1;
    }
}
