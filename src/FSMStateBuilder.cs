/*
 * Maps state ids to factory delegates and makes states from them. NewState uses the registered
 * factory when the id has one and falls back to an FSMUnmanagedState otherwise.
 */
using System.Collections.Generic;

public class FSMStateBuilder
{
    public delegate FSMState StateCreatorDelegate();
    
    private Dictionary<string, StateCreatorDelegate> creatorRegistry = new Dictionary<string, StateCreatorDelegate>();

    public FSMStateBuilder()
    {}

    /// <summary>
    /// Calling this with an unregistered id throws KeyNotFoundException from the dictionary lookup;
    /// it returns null only when a null delegate was registered.
    /// </summary>
    public FSMState NewManagedState(string stateId)
    {
        StateCreatorDelegate creator = GetCreatorDelegate(stateId);
        if(creator != null)
        {
            // The created state takes its id from its own constructor, not from stateId.
            return creator.Invoke();
        }
        
        return null;
    }
    
    public FSMState NewUnmanagedState(string stateId)
    {
        return new FSMUnmanagedState(stateId);
    }

    public FSMState NewState(string stateId)
    {
        if(CreatorDelegateExists(stateId))
        {
            return NewManagedState(stateId);
        }
        
        return NewUnmanagedState(stateId);
    }

    public void AddRegistryEntry(string stateID, StateCreatorDelegate stateCreatorDelegate)
    {
        creatorRegistry.Add(stateID, stateCreatorDelegate);
    }

    private StateCreatorDelegate GetCreatorDelegate(string stateID)
    {
        return creatorRegistry[stateID];
    }

    private bool CreatorDelegateExists(string stateID)
    {
        if(! creatorRegistry.ContainsKey(stateID))
        {
            return false;
        }
        
        return true;
    }
}
