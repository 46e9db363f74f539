/*
 * A ticket quest that requires a minimum number of assists at or beyond a given distance. Live
 * match events count toward it through CheckEventReceived. The final result is read from the
 * assist distances of the main player's last ended match. The quest also acts as a one-item quest
 * collection: GetCount returns 1 and GetQuest returns the quest itself, whatever index is passed.
 */
using FootballManagement;
using TicketQuest;
using UnityEngine;
using UIMenu;
using System;

public class QuestAssisDistance : TicketQuestBase, ITicketQuest
{
    private float assistDistance;
    private int numAssistDistance;
    private int numTicketReward;

    public QuestAssisDistance(float length, int minAssist, int reward, string questIcon)
    {
        assistDistance = length;
        numAssistDistance = minAssist;
        numTicketReward = reward;
        titleKey = questIcon;
    }

    /// <summary>
    /// Builds the quest with an empty titleKey.
    /// </summary>
    public QuestAssisDistance(float nAsssistDistance, int numAssist, int nTicketReward) : this(nAsssistDistance, numAssist, nTicketReward, string.Empty)
    { }


    public override string GetShortQuestTitle()
    {
        // The localized short title is joined with the distance and a trailing "m", and the whole
        // string is then passed to GetText again as a key; for a 20 m quest that key ends in "
        // 20m".
        return LanguageLabelManager.Instance().GetText(LanguageLabelManager.Instance().GetText("TicketQuestAssistDistanceShortTitle") + " " + assistDistance + "m");
    }

    public int GetQuestGoal()
    {
        return numAssistDistance;
    }

    public override bool CheckEventReceived(ActionMonitor.EventStats eventInfo)
    {
        // A live event counts only if it is an assist whose ShootDistance reaches the threshold;
        // an equal distance counts.
        return eventInfo.TriggerEvent == GameEvent.Assist && eventInfo.ShootDistance >= assistDistance;
    }

    public bool CheckQuestResult()
    {
        int correctAssist = GetCorrectAssist();
        return correctAssist >= numAssistDistance;
    }

    /// <summary>
    /// Counts the last match's assists at or beyond the threshold; with distances [12, 25, 30] and
    /// a 20 m threshold the result is 2.
    /// </summary>
    int GetCorrectAssist()
    {
        var manager = ManagementDataManager.GetInstance();
        var consequences = manager.MainPlayer.LastEndedMatchConsequences;
        float[] assistList = consequences.performance.assistDistances;
        int correctePerformance = 0;
        for (int i = 0; i < assistList.Length; i++)
        {
            if (assistList[i] >= assistDistance)
            {
                correctePerformance++;
            }
        }

        return correctePerformance;
    }

    public int GetTicketReward()
    {
        return numTicketReward;
    }

    public string GetQuestDescription()
    {
        string description = LanguageLabelManager.Instance().GetText("TicketQuestAssistDistance");
        description = description.Replace("<ticketQuestNum>", numAssistDistance.ToString());
        description = description.Replace("<ticketQuestAssistDistance>", assistDistance.ToString());
        return description;
    }

    public override string GetQuestDescriptionFailure()
    {
        // Shows how many assists are still missing; with a goal of 3 and 1 assist reached this
        // gives "2 " followed by the short title.
        return (numAssistDistance - GetCorrectAssist()).ToString() + " " + GetShortQuestTitle();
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
