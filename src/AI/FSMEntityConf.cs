/*
 * Holds the setup for an FSMEntity: the global state, the initial state and the list of states
 * that can be switched to. FSMEntity.Init reads these three values once.
 */
using System.Collections.Generic;

namespace AI
{
    public class FSMEntityConf
    {
        private EntityState globalState;
        private EntityState initState;
        private List<EntityState> states = new List<EntityState> ();
       
        public FSMEntityConf()
        {
            states = new List<EntityState>();
        }

        /// <summary>
        /// Leaves all fields at their defaults: an empty state list and no initial or global state.
        /// </summary>
        public FSMEntityConf(Dictionary<string, object> objectFromJSON)
        {

        }

        public EntityState InitState
        {
            get { return initState; }
            set { initState = value; }
        }

        public EntityState GlobalState
        {
            get { return globalState; }
            set { globalState = value; }
        }

        public EntityState[] States
        {
            // Returns a new array copy on each read, so changing the array does not change the
            // configuration.
            get { return states.ToArray(); }
            set 
            { 
                // Replaces the whole list rather than appending; a null value throws from AddRange
                // after the list has already been cleared.
                states.Clear();
                states.AddRange(value); 
            }
        }
    }
 }
