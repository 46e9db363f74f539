/*
 * Base for every state: it keeps the state's id, the string hash of that id, and the outgoing
 * transitions keyed by target hash, plus four virtual hooks that FSMSystem calls around a
 * transition. FSMUnmanagedState is the variant with empty hooks, used for ids that have no
 * registered factory.
 */
using System;
using System.Collections.Generic;

public abstract class FSMState
{
    public readonly string stateID;
    public readonly int hash;

    private bool initialized;
    
    /// <summary>
    /// Keeps insertion order, so the first transition added is the one FSMSystem.NextState follows.
    /// </summary>
    private List<int> linkedState;
    
    private Dictionary<int, FSMTransitionType> transitionsType;

    public FSMState(string stateID)
    {
        linkedState = new List<int>();
        transitionsType = new Dictionary<int, FSMTransitionType>();
        
        this.stateID = stateID;
        hash = stateID.GetHashCode();
    }

    public void Init()
    {
        initialized = true;
    }

    public bool IsInitialized()
    { return initialized; }
    
    public void AddTransition(FSMState toState, FSMTransitionType transitionType)
    {
        AddTransition(toState.hash, transitionType);
    }

    public void AddTransition(int stateIDHash, FSMTransitionType transitionType)
    {
        linkedState.Add(stateIDHash);

        // Adding the same target twice throws here, after the list already holds the second copy.
        transitionsType.Add(stateIDHash, transitionType);
    }
    
    public void Deltransition(FSMState toState)
    {
        Deltransition(toState.hash);
    }
    
    public void Deltransition(int stateIDHash)
    {
        linkedState.Remove(stateIDHash);

        transitionsType.Remove(stateIDHash);
    }

    /// <summary>
    /// Returns INVALID for an unlinked target, which FSMSystem treats as a refused transition.
    /// </summary>
    public FSMTransitionType IsTransitionPossible(FSMState toState)
    {
        if(linkedState.Contains(toState.hash))
        {
            return transitionsType[toState.hash];
        }

        return FSMTransitionType.INVALID;
    }

    public int GetTransitionCount()
    { return linkedState.Count; }

    /// <summary>
    /// Returns a copy, so callers cannot change the state's transitions through it.
    /// </summary>
    public int[] GetAllLinkedStates()
    {
        int[] states = new int[linkedState.Count];
        
        linkedState.CopyTo(states);
        
        return states;
    }

    public virtual void OnEnteringState() { }
    
    public virtual void OnLeavingState() { }

    public virtual void OnEnteredState() { }

    public virtual void OnLeavedState() { }
}

/** STATE WITHOUT RULES **/

public class FSMUnmanagedState : FSMState
{    
    public FSMUnmanagedState(string stateID)
        : base(stateID)
    {}
    
    public override void OnEnteringState()
    {}

    public override void OnLeavingState()
    {}
}
