/*
 * Holds the managed states and the current one, performs transitions between them, and tells
 * observers the hash of each state it enters. A transition runs under a lock. A ChangeState call
 * made while locked, such as one from inside a state hook, is queued; each finished or refused
 * attempt then dequeues one request and retries it, so queued requests run in order. Init must run
 * before ChangeState or NextState, since until then there is no current state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public sealed class FSMSystem : IObservable<int>
{
    private List<FSMState> states;
    
    private FSMState currentState;

    /** OBSERVER PATTERN **/
    private List<IObserver<int>> observers;
    private class Unsubscriber : IDisposable
    {
        private List<IObserver<int>> _observers;
        private IObserver<int> _observer;

        public Unsubscriber(List<IObserver<int>> observers, IObserver<int> observer)
        {
            this._observers = observers;
            this._observer = observer;
        }

        /// <summary>
        /// Removing only when present means repeated Dispose calls do nothing.
        /// </summary>
        public void Dispose()
        {
            if (_observer != null && _observers.Contains(_observer))
            { 
                _observers.Remove(_observer);
            }
        }
    }

    private bool initialized = false;

    /// <summary>
    /// Holds ChangeState requests made while a transition is in progress; each id appears at most
    /// once, since duplicates are refused.
    /// </summary>
    private Queue<string> transitionQueue = new Queue<string>(1);
    private bool locked = false;

    public FSMSystem()
    {
        states = new List<FSMState>();

        observers = new List<IObserver<int>>();
    }

    /// <summary>
    /// The initial state must exist. It receives OnEnteringState and a notification but no
    /// OnEnteredState, unlike states reached through ChangeState.
    /// </summary>
    public void Init(string initialState, IFSMConsistencyCheck consistencyCheck)
    {
        InitAllStates();
        
        Lock();

        {
            initialized = true;
            currentState = GetStateByStateID(initialState);
            currentState.OnEnteringState();
            NotifyNewState();
        }

        Unlock();
        
        // Runs any request queued by the initial state's entering hook or by observers.
        ProcessQueue();
    }

    private void InitAllStates()
    {
        for(int i=0; i<states.Count; ++i)
        {
            states[i].Init();
        }
    }
    
    public bool IsInitialized()
    { return initialized; }

    public void AddState(FSMState state)
    {
        states.Add(state);
    }
    
    public void DelState(FSMState state)
    {
        states.Remove(state);
    }
    
    /**
     * @optionalParams DEPRECATED! -> use AddState(FSMState)
     */
    public void AddState(string stateID, string[] transitions)
    {
        // Still adds the state, as an FSMUnmanagedState with every transition COMPLETE and no
        // prefix parsing.
        Debug.LogError("METODO DEPRECATO! Usare FSMStateBuilder.NewUnmanagedState() e FSMState.AddTransition(hash, type) e FSMSystem.AddState(state)");
        FSMState newState = new FSMUnmanagedState(stateID);
        for(int i=0; i<transitions.Length; ++i)
        {
            FSMTransitionType type = FSMTransitionType.COMPLETE;
            int toStateHash = transitions[i].GetHashCode();
            newState.AddTransition(toStateHash, type);
        }
        
        AddState(newState);
    }

    private bool Lock()
    {
        if(!locked)
        {
            locked = true;
            return true;
        }

        return false;
    }

    private bool Unlock()
    {
        if(locked)
        {
            locked = false;
            return true;
        }

        return false;
    }

    public void ChangeState(string stateID)
    {
        // During a transition's hooks, currentState may already be the target, so a request for it
        // is dropped rather than queued.
        if(currentState.stateID == stateID)
        {
            if(!locked)
            { ProcessQueue(); }
            return;
        }
        
        if(transitionQueue.Contains(stateID))
        { 
            UnityEngine.Debug.LogWarning("FSMSystem: state " + stateID + " already enqueued!");
            return;
        }
        
        // Fails while another transition holds the lock, and the request is then queued. For
        // example, B requested from A's OnEnteredState runs once A's transition unlocks.
        if(Lock())
        {
            // Unknown ids and unlinked targets are dropped without a log, but the lock is still
            // released and the queue still drained.
            if(! StateExists(stateID))
            { Unlock(); ProcessQueue(); return; }
            
            FSMState toState   = GetStateByStateID(stateID);
            if(toState == null)
            { Unlock(); ProcessQueue(); return; }
            
            FSMTransitionType type = currentState.IsTransitionPossible(toState);
            if(type == FSMTransitionType.INVALID)
            {
                Unlock();
                ProcessQueue();
                return;
            }
            
            // NOLEAVING skips the old state's leaving hooks and NOENTERING skips the new state's
            // entering hooks; observers are notified for every type.
            if(type != FSMTransitionType.NOLEAVING)
            {
                currentState.OnLeavingState();
                currentState.OnLeavedState();
            }
            currentState = toState;
            
            if(type != FSMTransitionType.NOENTERING)
            {
                currentState.OnEnteringState();
            }
            NotifyNewState();
            if(type != FSMTransitionType.NOENTERING)
            {
                currentState.OnEnteredState();
            }
        
            Unlock();

            ProcessQueue();
        }
        else
        {
            transitionQueue.Enqueue(stateID);
            return;
        }
    }

    /// <summary>
    /// Handles one entry; the rest are drained by the ChangeState it calls, which ends by calling
    /// this again.
    /// </summary>
    private void ProcessQueue()
    {
        if(transitionQueue.Count > 0)
        {
            string stateID = transitionQueue.Dequeue();
            ChangeState(stateID);
        }
    }

    /// <summary>
    /// Follows the first transition in config order. A state with no transitions makes the [0]
    /// lookup throw, and an unmanaged target leaves the state unchanged.
    /// </summary>
    public void NextState()
    {
        int[] linkedStatesHash = currentState.GetAllLinkedStates();
        FSMState nextState = GetStateByStateHash(linkedStatesHash[0]);
        
        if(nextState == null)
        { return; }

        ChangeState(nextState.stateID);
    }

    public bool StateExists(string stateID)
    {
        for(int i=0; i<states.Count; i++)
        {
            if(stateID == states[i].stateID)
            {
                return true;
            }
        }
        
        return false;
    }

    public bool StateExists(int stateHash)
    {
        for(int i=0; i<states.Count; ++i)
        {
            if(stateHash == states[i].hash)
            {
                return true;
            }
        }

        return false;
    }

    public FSMState GetStateByStateID(string stateID)
    {
        for(int i=0; i<states.Count; i++)
        {
            if(stateID == states[i].stateID)
            {
                return states[i];
            }
        }

        return null;
    }

    public FSMState GetStateByStateHash(int stateHash)
    {
        for(int i=0; i<states.Count; ++i)
        {
            if(stateHash == states[i].hash)
            {
                return states[i];
            }
        }
        
        return null;
    }

    public int GetCurrentStateHash()
    {
        return currentState.hash;
    }

    public FSMState GetCurrentState()
    {
        return currentState;
    }

    /// <summary>
    /// Observers are called in subscription order with the new current state's hash.
    /// </summary>
    private void NotifyNewState()
    {
        for(int i=0; i<observers.Count; ++i)
        {
            observers[i].OnNext(currentState.hash);
        }
    }

    private void NotifyErrorState()
    {
        Exception error = new Exception("recovery state bau bau");
        
        for (int i = 0; i < observers.Count; ++i)
        {
            observers[i].OnError(error);
        }
    }

    /// <summary>
    /// Duplicates are detected by hash code and rejected with a null return instead of an
    /// unsubscriber.
    /// </summary>
    public IDisposable Subscribe(IObserver<int> observer)
    {
        //check if observer already exists
        for(int i=0; i<observers.Count; ++i)
        {
            if(observers[i].GetHashCode() == observer.GetHashCode())
            {
                return null;
            }
        }
        
        observers.Add(observer);
        
        return new Unsubscriber(observers, observer);
    }
}
