/*
 * Holds a response's actor and outcome; Reset clears only OutcomeId to -1, and ActorId keeps its
 * value.
 */
using UnityEngine;

namespace MatchSimulator
{
public class BaseResponseData {
	
	public int 	 ActorId;
	public int   OutcomeId;
	
	public BaseResponseData() { }
	
	public virtual void Reset() {
		OutcomeId   = -1;
	}
	
}
}
