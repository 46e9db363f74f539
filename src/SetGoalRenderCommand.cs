/*
 * Turns the stadium goals on or off through GoalMaintainer according to a serialized flag, then
 * ends.
 */
using UnityEngine;

public class SetGoalRenderCommand : BaseCommand
{
    /// <summary>
    /// The on or off value passed to SetGoalsEnabled.
    /// </summary>
    [SerializeField]
    bool renderer;

    public static SetGoalRenderCommand Create()
    {
        return ScriptableObject.CreateInstance<SetGoalRenderCommand>();
    }

    protected override void Execute_pv()
    {
        GameObject stadium = MatchResourcesManager.Instance.GetObjectByID("Stadium");

        GoalMaintainer goalMaintainer = stadium.GetComponent<GoalMaintainer>();
        // A stadium without GoalMaintainer is left unchanged, but the command still releases it
        // and ends.
        if (goalMaintainer != null)
        {
            goalMaintainer.SetGoalsEnabled(renderer);
        }

        MatchResourcesManager.Instance.ReleaseObject(stadium);

        commandEndCallback();
    }
}
