/*
 * Addresses a request by actor, phase id and phase uid; Reset sets all three to -1, while a new
 * instance starts at 0.
 */
using UnityEngine;

namespace MatchSimulator
{
public class BaseRequestData  {
	
	public int ActorId;
	public int PhaseId;
	public int PhaseUid;
	
	public BaseRequestData() { }
	
	public virtual void Reset() {
		ActorId     = -1;
		PhaseId     = -1;
		PhaseUid    = -1;
	}
}
}
