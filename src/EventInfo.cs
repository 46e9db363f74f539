/// <summary>
/// Payload of an animation, AI or ball event. AnimMask carries the event's filter bits
/// (AI.AnimationEventFilter), which EventSupervisor matches against each subscriber's mask.
/// </summary>
public class EventInfo
{
	public uint AnimMask;
}
