/// <summary>
/// Flags of a simulator actor (ActorData.Flags) beside the PlayerFlags bits: a sub-actor that
/// ActorBuilder had to build itself, because the list it was given has none with its uid, is
/// marked pooled.
/// </summary>
public enum EActorFlag
{
	ACTOR_FLAG_POOLED = 0x100
}
