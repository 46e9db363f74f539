/*
 * Whether the director is waiting for an actor; NoWaitingActor is zero.
 */
namespace MatchSimulator
{
    public enum DirectorInternalStatus
    {   
        NoWaitingActor = 0,
        WaitingActor
    }
}
