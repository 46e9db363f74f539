/*
 * Serializable movement settings: animation, stoppability, turn actions, speeds and the next
 * behavior index, which defaults to -1.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]

public class TurnAction
{
	public float degrees;
	public string animationName;
	public int footSide;
	public bool changeFoot;
}


[System.Serializable]
public class MovementBehavior {
	public string movementAnimation;
	public bool movementAnimationStoppable;
	public List<TurnAction> turnActions=new List<TurnAction>();
	public float speed=1;
	public float idleSpeed=1;
	public int nextBehavior=-1;
}
