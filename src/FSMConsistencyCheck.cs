/*
 * Validates a built state list against a bitmask of checks. Bit 1 requires at least one state, bit
 * 2 requires every state to have a transition, and bit 4 requires every transition target to be a
 * managed state. The checks run in that order, and the first failure logs a Unity warning and
 * returns false.
 */
using System.Collections.Generic;
using UnityEngine;

public class FSMConsistencyCheck : IFSMConsistencyCheck
{
    private int options;

    public FSMConsistencyCheck(int optionsMask)
    {
        options = optionsMask;
    }

    public FSMConsistencyCheck()
    {
        // The default mask is 7, which turns on all three checks; a mask of 5, for example, would
        // skip the empty-state check.
        options =   2 
                    | 4
                    | 1;
    }

    public bool ConsistencyCheck(ref List<FSMState> states)
    {
        if((options & 1) > 0)
        {
            if(! CheckStatesCount(states.Count))
            {
                return false;
            }
        }

        if((options & 2) > 0)
        {
            if(! CheckForEmptyStates(ref states))
            {
                return false;
            }
        }

        if((options & 4) > 0)
        {
            if(! CheckForInvalidTransitionTarget(ref states))
            {
                return false;
            }
        }

        return true;
    }

    private bool CheckStatesCount(int count)
    {
        if(count <= 0)
        {
            Debug.LogWarning("FSMSystem: CheckConsistency -> no states added");
            return false;
        }

        return true;
    }

    private bool CheckForEmptyStates(ref List<FSMState> states)
    {
        foreach(FSMState aState in states)
        {
            if(aState.GetTransitionCount() <= 0)
            {
                Debug.LogWarning("FSMSystem: CheckConsistency -> " + aState.stateID + " has no transition");
                return false;
            }
        }

        return true;
    }

    private bool CheckForInvalidTransitionTarget(ref List<FSMState> states)
    {
        foreach(FSMState aState in states)
        {
            // Targets are compared by hash, the same string hash FSMState takes from its id, so a
            // target name from the config matches only a state built with that exact id.
            int[] linkedStates = aState.GetAllLinkedStates();
            
            foreach(int linkedState in linkedStates)
            {
                if(! StateExists(ref states, linkedState))
                {
                    Debug.LogWarning( "FSMSystem: CheckConsistency -> state " + aState.stateID + " contains link to unmanaged state: " + linkedState);
                    return false;
                }
            }
        }

        return true;
    }

    private bool StateExists(ref List<FSMState> states, int stateHash)
    {
        for(int i=0; i<states.Count; i++)
        {
            if(stateHash == states[i].hash)
            {
                return true;
            }
        }

        return false;
    }
}
