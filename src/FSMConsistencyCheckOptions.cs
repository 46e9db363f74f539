/// <summary>
/// Consistency-check options valued 1, 2 and 4, so they combine bitwise.
/// </summary>
public enum FSMConsistencyCheckOptions
{
    STATES_COUNT = 1,
    EMPTY_TRANSITIONS = 2,
    INVALID_TRANSITIONS = 4,
}
