/*
 * Carries a notification as an int code plus an untyped parameter; TeamBehaviourNotify also
 * exposes that parameter as an Actor.
 */
using UnityEngine;

namespace MatchSimulator
{
public class ActorBehaviourNotify 
{
	private int        code;
	private object     param;
	
	public ActorBehaviourNotify(int notifyCode, object notifyParam)
	{
		code  = notifyCode;
		param = notifyParam;
	}
	
	public int Code
	{
		get { return code; }
	}
	
	public object Param
	{
		get { return param; }
	}
	
	~ActorBehaviourNotify()
	{
		param = null;		
	}
}

public class TeamBehaviourNotify : ActorBehaviourNotify
{
	private Actor     chosenActor;
	
	public TeamBehaviourNotify(int notifyCode, object notifyParam) : base( notifyCode, notifyParam )
	{
		// The explicit cast throws InvalidCastException for a non-null parameter that is not an
		// Actor; a null parameter gives a null ChosenActor.
		chosenActor = (Actor)notifyParam;
	}
	
	public Actor ChosenActor
	{
		get { return chosenActor; }
	}
	
	~TeamBehaviourNotify()
	{
		chosenActor = null;		
	}
	
	
}
}
