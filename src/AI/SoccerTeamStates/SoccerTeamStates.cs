/*
 * Declares the four team-level FSM states: Attacking, Defending, PrepareForKickOff and
 * SoccerGlobalState. Each one takes its ID from the hash of its own name string, computed once in
 * a static initializer. The static ID and the instance StateID return the same value, which is how
 * SoccerTeam.IsAttacking and the FSM's lookups match states. The overrides that take an Entity
 * cast it to SoccerTeam and call typed overloads. Only PrepareForKickOff.Exit does any work: on
 * leaving kick-off preparation, it puts the goalkeeper into CoverGoal and every field player into
 * ReturnToHome.
 */
using System;
using UnityEngine;
using Random = System.Random;

namespace AI.SoccerTeamStates
{
    public class Attacking : EntityState
    {
        private static string stateName = "Attacking";
        /// <summary>
        /// Static field initializers run in textual order, so stateName is already set when this
        /// hash is taken.
        /// </summary>
        private static int id = stateName.GetHashCode ();

        public static int ID { get { return id; } }

        override public int StateID  {get { return id; } }

        public static EntityState Create ()
        {
            return ScriptableObject.CreateInstance<Attacking> ();
        }

        #region implemented abstract members of EntityState

        public override void Enter (Entity entity)
        {
            // The cast throws InvalidCastException if this state is ever attached to an entity
            // that isn't a SoccerTeam.
            Enter ((SoccerTeam)entity);
        }

        public override void Execute (Entity entity)
        {
            Execute ((SoccerTeam)entity);
        }

        public override void Exit (Entity entity)
        {
            Exit ((SoccerTeam)entity);
        }

        #endregion
                
        public void Enter (SoccerTeam entity)
        {
        }

        public void Execute (SoccerTeam entity)
        {
        }

        public void Exit (SoccerTeam entity)
        {
        }

        /// <summary>
        /// This overload takes a SoccerTeam and so doesn't override EntityState.OnMessage;
        /// Entity.HandleMessage calls the base version.
        /// </summary>
        public void OnMessage (SoccerTeam entity, EntityMessage iMessage)
        {
        }
    }

    public class Defending : EntityState
    {
        private static string stateName = "Defending";
        /// <summary>
        /// Same pattern as Attacking: the hash of "Defending" serves as both the static ID and
        /// StateID.
        /// </summary>
        private static int id = stateName.GetHashCode ();

        public static int ID { get { return id; } }

        override public int StateID  {get { return id; } }

        public static EntityState Create ()
        {
            return ScriptableObject.CreateInstance<Defending> ();
        }

        #region implemented abstract members of EntityState

        public override void Enter (Entity entity)
        {
            Enter ((SoccerTeam)entity);
        }

        public override void Execute (Entity entity)
        {
            Execute ((SoccerTeam)entity);
        }

        public override void Exit (Entity entity)
        {
            Exit ((SoccerTeam)entity);
        }

        #endregion
                
        public void Enter (SoccerTeam entity)
        {
        }

        public void Execute (SoccerTeam entity)
        {
        }

        public void Exit (SoccerTeam entity)
        {
        }

        public void OnMessage (SoccerTeam entity, EntityMessage iMessage)
        {
        }
    }

    public class PrepareForKickOff : EntityState
    {
        private static string stateName = "PrepareForKickOff";
        /// <summary>
        /// PrepareForKickOff is the state SoccerTeam.InitPlayers changes to and the InitState in
        /// SoccerTeamConf.
        /// </summary>
        private static int id = stateName.GetHashCode ();

        public static int ID { get { return id; } }

        override public int StateID  {get { return id; } }

        public static EntityState Create ()
        {
            return ScriptableObject.CreateInstance<PrepareForKickOff> ();
        }

        #region implemented abstract members of EntityState

        public override void Enter (Entity entity)
        {
            Enter ((SoccerTeam)entity);
        }

        public override void Execute (Entity entity)
        {
            Execute ((SoccerTeam)entity);
        }

        public override void Exit (Entity entity)
        {
            Exit ((SoccerTeam)entity);
        }

        #endregion
                
        public void Enter (SoccerTeam entity)
        {
        }

        public void Execute (SoccerTeam entity)
        {
        }

        /// <summary>
        /// Runs when the team leaves kick-off preparation, so SoccerTeam.Init must have built the
        /// goalkeeper and players before the first change away from this state.
        /// </summary>
        public void Exit (SoccerTeam entity)
        {
            // The goalkeeper goes into CoverGoal before the field players are sent back to their
            // home positions.
            entity.Goalkeeper.ChangeState (GoalKeeperStates.CoverGoal.ID);
            for (int i=0; i<entity.Players.Length; i++) {
                entity.Players [i].ChangeState (PlayerFieldStates.ReturnToHome.ID);
            }
        }

        public void OnMessage (SoccerTeam entity, EntityMessage iMessage)
        {
        }
    }

    public class SoccerGlobalState : EntityState
    {
        private static string stateName = "SoccerGlobalState";
        /// <summary>
        /// Used as the FSM's global state, so Entity.HandleMessage gives it every message before
        /// the current state sees it.
        /// </summary>
        private static int id = stateName.GetHashCode ();

        public static int ID { get { return id; } }

        override public int StateID  {get { return id; } }

        public static EntityState Create ()
        {
            return ScriptableObject.CreateInstance<SoccerGlobalState> ();
        }

        #region implemented abstract members of EntityState

        public override void Enter (Entity entity)
        {
            Enter ((SoccerTeam)entity);
        }

        public override void Execute (Entity entity)
        {
            Execute ((SoccerTeam)entity);
        }

        public override void Exit (Entity entity)
        {
            Exit ((SoccerTeam)entity);
        }

        #endregion
                
        public void Enter (SoccerTeam entity)
        {
        }

        public void Execute (SoccerTeam entity)
        {
        }

        public void Exit (SoccerTeam entity)
        {
        }

        public void OnMessage (SoccerTeam entity, EntityMessage iMessage)
        {
        }
    }
}
