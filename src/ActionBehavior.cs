/// <summary>
/// Defines the different ways the transition of actions can be handled.
/// </summary>
public enum ActionBehavior
{
    /// <summary>
    /// The order of these members gives their integer values. Reordering changes any stored or
    /// serialized value.
    /// </summary>
    DYNAMIC,    //< The action change (if exists) the state, the next action is btained after calling sm.NextState(actionGroup+1)
    STATIC,     //< The action change the state, but then automatically restart the state. Notice that this means that we do not have a calling sm.NextState()
    IMMEDIATE,   //< The action change the state and the action is not performed, next action must be generated and followed by a call to sm.NextState(actionGroup)
    CUT_DYNAMIC //< The last dynamic state loops a number of times decided by the actor
}
