/// <summary>
/// Transition kinds; INVALID is zero and therefore the default value.
/// </summary>
public enum FSMTransitionType
{
    INVALID,
    COMPLETE,
    NOENTERING,
    NOLEAVING
}
