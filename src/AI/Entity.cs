/*
 * Defines the base for FSM-driven game entities and the small types that configure them and carry
 * messages between them. Init builds a finite-state machine from an EntityConf and registers the
 * entity with EntityManager. After that, Unity's FixedUpdate ticks the machine and HandleMessage
 * passes each message to the global state and then the current state. Identity, equality and
 * ordering all come from a hash of EntityName, so two entities with the same name count as the
 * same entity.
 */
using UnityEngine;

namespace AI
{
    using System;
    using IDisposable = System.IDisposable;

    public abstract class Entity : MonoBehaviour, IDisposable, IComparable<Entity>, IEquatable<Entity>
    {
        [SerializeField] private FSMEntity fsm;
        public string EntityName ;

        #region Interfaces 

        /// <summary>
        /// Derived from the name on every read, so renaming an entity changes its ID. Equality,
        /// ordering, hashing and SendMessageToTeamMates all key on this value, and a null
        /// EntityName throws here.
        /// </summary>
        public int ID {get{ return EntityName.GetHashCode ();}}

        #endregion

        #region Monobehaiour 

        private void Awake ()
        {
            // Starting disabled keeps Unity from calling FixedUpdate, and so from ticking the FSM,
            // until a subclass sets enabled back to true (SoccerTeam.Play does this).
            enabled = false;
            AwakeImplementation ();
        }

        protected virtual void AwakeImplementation ()
        {
        }

        public abstract void Dispose ();

        #endregion 

        /// <summary>
        /// The FSM is built before the entity is registered, so a message routed through
        /// EntityManager right after registration reaches a machine that already has its states.
        /// </summary>
        public void Init (EntityConf iConf)
        {
            fsm = new FSMEntity ();         
            fsm.Init (iConf.FSMConf);
            EntityManager.RegisterEntity (this);
        }

        public int CurrentStateID { get { return fsm.CurrentState.StateID;}}

        #region messages stuffs
        public void HandleMessage (EntityMessage iEntityMessage)
        {
            // The global state handles every message first, whatever the current state is, and
            // then the current state sees the same message.
            fsm.GlobalState.OnMessage (this, iEntityMessage );
            fsm.CurrentState.OnMessage (this, iEntityMessage );
        }
        #endregion

        public void ChangeState (int iStateID)
        {
            fsm.ChangeState (this, iStateID);
        }

        private void FixedUpdate ()
        {
            // The FSM ticks before the subclass hook, so UpdateImplementation sees any state
            // change made in this physics step.
            fsm.Update (this);
            UpdateImplementation ();
        }

        protected abstract void UpdateImplementation ();

        public T GetEntityState <T>(int iID) where T : EntityState
        {
            // The `as` cast yields null if no state has that ID or if the state is of a different
            // type than T.
            return fsm.GetStateByID (iID)as T;
        }

        #region Comparisons

        public int CompareTo(Entity other)
        {
            // A null other gives 1, so null entries sort before every entity; otherwise the order
            // follows the name hashes, not the names.
            return other == null ? 1 : ID.CompareTo (other.ID);
        }

        public override bool Equals (object o)
        {
            // A null or non-Entity argument is never equal.
            Entity other = o as Entity;
            return other != null && Equals( other );
        }

        public bool Equals (Entity other)
        {
            return ID.Equals (other.ID) ;
        }

        public override int GetHashCode ()
        {
            // ID is already an int, and an int's hash is itself, so this returns the name hash
            // unchanged.
            return ID.GetHashCode ();
        }

        #endregion

        protected abstract void OnDestroy ();

        protected virtual void OnTriggerEnterEvent (Collider collisionInfo)
        {
        }

        protected virtual void OnCollisionEnterEvent (Collider collisionInfo)
        {
        }
    }
    
    public class EntityConf 
    {
        public FSMEntityConf fsmConf;

        public FSMEntityConf FSMConf {
            get { return fsmConf;}
            set { fsmConf = value; }
        }

        public EntityConf ()
        {
        }

        /// <summary>
        /// Reads only the "fsmConf" key. If the key is missing, the Dictionary indexer throws; if
        /// the value isn't a string-object dictionary, null is passed to FSMEntityConf.
        /// </summary>
        public EntityConf (System.Collections.Generic.Dictionary<string, object> objectFromJSON)
        {
            fsmConf = new FSMEntityConf (objectFromJSON ["fsmConf"] as System.Collections.Generic.Dictionary<string,object>);
        }
    }

    public class EntityMessage
    {
        private Entity sender;
        private ExtraInfo info;

        public Entity Sender { get { return sender; } }

        public ExtraInfo Info { get { return info; } }

        /// <summary>
        /// Binds the sender and its payload once; the getters expose no setters, so a message can't
        /// be changed after it is sent.
        /// </summary>
        public EntityMessage (Entity iSender, ExtraInfo iInfo)
        {
            sender = iSender;
            info = iInfo;
        }
    }

    public class ExtraInfo 
    {
        public int State;
    }

    public class EntityStateConf 
    {
        public EntityStateConf (System.Collections.Generic.Dictionary<string, object> objectFromJSON)
        {
             
        }
    }

    [Serializable]
    public abstract class EntityState : UnityEngine.ScriptableObject
    {
        [UnityEngine.SerializeField] 
        public abstract int StateID {get;}

        public abstract void Enter (Entity entity);

        public abstract void Execute (Entity entity);

        public abstract void Exit (Entity entity);

        public static EntityState Create ()
        {
            // The generic argument is the abstract EntityState type itself, while each concrete
            // state shown has its own Create that builds its own subclass.
            return UnityEngine.ScriptableObject.CreateInstance<EntityState> ();
        }

        public virtual void OnMessage (Entity entity, EntityMessage iMessage)
        {

        }
    }
}
