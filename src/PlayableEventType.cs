/// <summary>
/// Animation event masks that gameplay commands subscribe to on the playing field; each is the
/// set of AI.AnimationEventFilter bits the event must carry.
/// </summary>
public enum PlayableEventType : uint
{
    /// <summary>
    /// The human player reaches the ball point of its action: the foot meets the ball.
    /// </summary>
    TouchBall = AI.AnimationEventFilter.HumanPlayer | AI.AnimationEventFilter.OnTarget,
}
