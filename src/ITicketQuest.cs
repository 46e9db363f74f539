/// <summary>
/// Interface for ticket quests.
/// </summary>
public interface ITicketQuest
{
    /// <summary>
    /// Check is ticket quest is complete/successful.
    /// </summary>
    /// <returns><c>true</c> if quest was successful; otherwise, <c>false</c>.</returns>
    bool CheckQuestResult();
    /// <summary>
    /// Gets the ticket reward.
    /// </summary>
    /// <returns>The ticket reward in credits.</returns>
    int GetTicketReward();
    /// <summary>
    /// Gets the quest description.
    /// </summary>
    /// <returns>The description as a string.</returns>
    string GetQuestDescription();
    /// <summary>
    /// Gets the quest failure description.
    /// </summary>
    /// <returns>The failure description as a string.</returns>
    string GetQuestDescriptionFailure();
    /// <summary>
    /// Gets the short quest title.
    /// </summary>
    /// <returns>The title as a string.</returns>
    string GetShortQuestTitle();
    /// <summary>
    /// Gets the quest goal.
    /// </summary>
    /// <returns>The goal in ingeter.</returns>
    int GetQuestGoal();
    /// <summary>
    /// Gets a child quest count.
    /// </summary>
    /// <remarks>If no child quests, should return zero.</remarks>
    /// <returns>The quest count.</returns>
    int GetCount();
    /// <summary>
    /// Gets the quest child quest based on index.
    /// </summary>
    /// <returns>The child quest.</returns>
    /// <param name="index">Index.</param>
    ITicketQuest GetQuest(int index);
}
