/*
 * Groups ticket quests and presents them as one quest. It passes on each query and combines the
 * answers: titles and descriptions are joined, goals and rewards are added up, and the group
 * passes only if every member passes.
 */
using System.Collections.Generic;
using FootballManagement;
using UIMenu;

public class TicketQuestComposite : ITicketQuest
{
    private List<ITicketQuest> components;

    public TicketQuestComposite()
    {
        components = new List<ITicketQuest>();
    }

    public void AddQuest(ITicketQuest quest)
    {
        components.Add(quest);
    }

    public void RemoveQuest(ITicketQuest quest)
    {
        components.Remove(quest);
    }

    public string GetShortQuestTitle()
    {
        string questTitle = string.Empty;
        for (int i = 0; i < components.Count; i++)
        {
            // Titles are joined with no separator between them.
            questTitle += components[i].GetShortQuestTitle();
        }

        return questTitle;
    }

    /// <summary>
    /// Does the same as GetQuest; an index outside the list throws.
    /// </summary>
    public ITicketQuest GetQuests(int index)
    {
        return components[index];
    }

    public int GetCount()
    {
        return components.Count;
    }

    //FROM ITicketQuest
    public ITicketQuest GetQuest(int index)
    {
        return components[index];
    }

    public bool CheckQuestResult()
    {
        // An empty composite counts as complete. Because && stops at the first false, the later
        // components are not checked after one fails.
        bool complete = true;
        for (int i = 0; i < components.Count; i++)
        {
            complete = complete && components[i].CheckQuestResult();
        }

        return complete;
    }

    public int GetTicketReward()
    {
        int ticketReward = 0;
        for (int i = 0; i < components.Count; i++)
        {
            // With members worth 2 and 3 tickets, the combined reward is 5.
            ticketReward += components[i].GetTicketReward();
        }

        return ticketReward;
    }

    public int GetQuestGoal()
    {
        int goal = 0;
        for (int i = 0; i < components.Count; i++)
        {
            // The goals are added up even when they count different things; goals of 3 and 10 give
            // 13.
            goal += components[i].GetQuestGoal();
        }

        return goal;
    }

    public string GetQuestDescription()
    {
        string description = string.Empty;
        for (int i = 0; i < components.Count; i++)
        {
            // Each member gives one line starting with "-" and ending with a newline.
            description = description + "-" + components[i].GetQuestDescription() + "\n";
        }

        return description;
    }

    public string GetQuestDescriptionFailure()
    {
        string description = string.Empty;
        for (int i = 0; i < components.Count; i++)
        {
            // Only failing members are listed, so when everything passes the result is empty.
            if (components[i].CheckQuestResult() == false)
                description = description + "-" + components[i].GetQuestDescriptionFailure() + "\n";
        }

        return description;
    }


    /// <summary>
    /// The finalizer empties the list and releases its reference.
    /// </summary>
    ~TicketQuestComposite()
    {
        components.Clear();
        components = null;
    }
}
