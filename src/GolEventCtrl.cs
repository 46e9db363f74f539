/// <summary>
/// Animation event bits that players OR into an event's AnimMask, named after the moment of the
/// action they mark; they are the bits of AI.AnimationEventFilter.
/// </summary>
public static class GolEventCtrl
{
	/// <summary>An animation of the queue reaches its target time (the contact with the ball).</summary>
	public const uint ANIM_BIT_KEEPER_TO_RUN = AI.AnimationEventFilter.OnTarget;
	/// <summary>An animation of the queue starts (a new path segment).</summary>
	public const uint ANIM_BIT_KEEPER_TO_IDLE = AI.AnimationEventFilter.StartAnimation;
	/// <summary>The player reaches the ball point of its simulated action.</summary>
	public const uint ANIM_BIT_EVENT_CREATE_BALL_ACTION_M0 = AI.AnimationEventFilter.OnTarget;
	/// <summary>The player leads the current action.</summary>
	public const uint ANIM_BIT_ACTION_LEADER = AI.AnimationEventFilter.LeadingActor;
}
