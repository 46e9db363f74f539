/*
 * A ticket quest for a minimum number of passes. The result adds the assists of the main player's
 * last ended match to the passes played in it. Live events count when the ball is received, either
 * stopped or not. It reports itself as a one-item quest collection.
 */
using FootballManagement;
using TicketQuest;
using UnityEngine;
using UIMenu;
using System;

public class QuestPass : TicketQuestBase, ITicketQuest
{
    private int numPass;
    private int numTicketReward;

    public QuestPass(int minPasses, int reward, string questIcon)
    {
        numPass = minPasses;
        numTicketReward = reward;
        titleKey = questIcon;
    }

    public QuestPass(int nPass, int nTicketReward) : this(nPass, nTicketReward, string.Empty)
    { }

    public bool CheckQuestResult()
    {
        int pass = GetPass();
        return pass >= numPass;
    }

    public override string GetShortQuestTitle()
    {
        // The localized short title is looked up again as a key before it is returned.
        return LanguageLabelManager.Instance().GetText(LanguageLabelManager.Instance().GetText("TicketQuestPassesShortTitle"));
    }

    public override bool CheckEventReceived(ActionMonitor.EventStats eventInfo)
    {
        // Both the Receive and the ReceiveStop events count, so either kind of reception moves the
        // quest forward.
        return eventInfo.TriggerEvent == GameEvent.ReceiveStop || eventInfo.TriggerEvent == GameEvent.Receive ;
    }

    public int GetQuestGoal()
    {
        return numPass;
    }

    public int GetPass()
    {
        var consequences = ManagementDataManager.GetInstance().MainPlayer.LastEndedMatchConsequences;
        // Assists are added to the passes played; with 10 passes and 2 assists the quest sees 12
        // against its goal.
        return consequences.performance.playedPasses + consequences.performance.numAssists;
    }

    public int GetTicketReward()
    {
        return numTicketReward;
    }

    public string GetQuestDescription()
    {
        string description = LanguageLabelManager.Instance().GetText("TicketQuestPasses");
        description = description.Replace("<ticketQuestNum>", numPass.ToString());
        return description;
    }

    public override string GetQuestDescriptionFailure()
    {
        // With a goal of 15 and a total of 12 this shows "3 " followed by the short title.
        return (numPass - GetPass()).ToString() + " " + GetShortQuestTitle();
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
