/*
 * Runs a finite state machine for one entity, with a current state and a global state that are
 * both executed on every Update and both receive every message. Init copies the starting states
 * and the pool of reachable states from an FSMEntityConf, and must run before Update,
 * HandleMessage or ChangeState, because those dereference the current and global states.
 * ChangeState swaps the current state by ID, calling Exit on the old state and Enter on the new
 * one; the global state never changes after Init.
 */
using UnityEngine;
using System.Collections.Generic;

namespace AI
{
    [System.Serializable]
    public class FSMEntity
    {
        /// <summary>
        /// Pool of states reachable through ChangeState, keyed by StateID; filled only by Init.
        /// </summary>
        Dictionary<int, EntityState> states;

        /// <summary>
        /// Serialized so the active state shows up in the Unity inspector.
        /// </summary>
        [SerializeField]
        EntityState currentState;
        EntityState globalState;

        public EntityState CurrentState
        {
            get { return currentState; }
        }

        public EntityState GlobalState
        {
            get { return globalState; }
        }

        public FSMEntity()
        {
            states = new Dictionary<int, EntityState>();
        }

        /// <summary>
        /// The current state handles the message first, then the global state.
        /// </summary>
        public void HandleMessage(Entity entity, EntityMessage iMessage)
        {
            currentState.OnMessage(entity, iMessage);
            globalState.OnMessage(entity, iMessage);
        }

        public void Init(FSMEntityConf iConf)
        {
            // Set initial information of entity
            this.globalState = iConf.GlobalState;
            this.currentState = iConf.InitState;

            // Add states to dictionary of states of the current entity
            for (int i = 0; i < iConf.States.Length; ++i)
            {
                // Dictionary.Add throws if two configured states share a StateID. The initial and
                // global states are not added here, so changing to the initial state's ID only
                // works if it is also in States.
                states.Add(iConf.States[i].StateID, iConf.States[i]);
            }
        }

        public void ChangeState(Entity entity, int iStateID)
        {
            // Asking for the state that is already current does nothing, so Exit and Enter never
            // run on it twice in a row.
            if (currentState.StateID != iStateID)
            {
                // Exit runs before the lookup, so an unknown ID throws KeyNotFoundException after
                // Exit has been called but with currentState unchanged.
                currentState.Exit(entity);

                currentState = GetStateByID(iStateID);

                currentState.Enter(entity);
            }
        }

        /// <summary>
        /// Joins every pooled state's name with a newline after each, e.g. two states give
        /// "A\nB\n"; an empty pool gives an empty string.
        /// </summary>
        private string allStateNameDebug()
        {
            string stateNames = string.Empty;
            foreach(EntityState eState in states.Values)
            {
                stateNames += eState.name + "\n";
            }
            return stateNames;
        }

        public EntityState GetStateByID(int id)
        {
            return states[id];
        }

        /// <summary>
        /// Per-frame tick: the current state executes before the global state.
        /// </summary>
        public void Update(Entity entity)
        {
            currentState.Execute(entity);
            globalState.Execute(entity);
        }
    }
}
