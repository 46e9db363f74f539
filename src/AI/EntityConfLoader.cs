/*
 * Supplies the setup for a human-controlled player and defines its four state classes.
 * HumanPlayerConf's getters build fresh objects on every read: a strategy table keyed by team
 * state ID, a fixed statistics block, and a state-machine config. Each state in that config is
 * made by looking up a factory in EntityStateRegister by the state's ID and calling it at once.
 * Every state casts the generic Entity to HumanPlayer and forwards to typed Enter, Execute, Exit
 * and OnMessage overloads. Each typed OnMessage switches the player to the state carried in the
 * message. HumanPlayerKickBall is the only state whose Enter does any work.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AI
{
public static class HumanPlayerConf
{
    /// <summary>
    /// Keys are team state IDs. If this table reaches Player.Init as PlayerData.iPlayerStrategy,
    /// Player.CurrentStrategy indexes it by the team's current state ID, so a team state with no
    /// entry makes that lookup throw KeyNotFoundException. Each read allocates a new table and new
    /// strategy objects, so two reads never share strategy instances.
    /// </summary>
    public static Dictionary<int, Strategy> PlayerStrategy
    {
        get
        {
            var oStrategy = new Dictionary<int, Strategy>();

            oStrategy.Add(SoccerTeamStates.Defending.ID, new AI.PlayerStrategy.Defense());
            oStrategy.Add(SoccerTeamStates.Attacking.ID, new AI.PlayerStrategy.Attack());
            // Kick-off preparation maps to NoStrategy rather than being left out, so the strategy
            // lookup still finds an entry while the team is in that state.
            oStrategy.Add(SoccerTeamStates.PrepareForKickOff.ID, new NoStrategy());

            return oStrategy;

        }
    }
    
    /// <summary>
    /// Returns a new statistics object on each read. When it reaches Player.Init as iPlayerStat,
    /// MaxSpeed is copied into the steering component's Speed, so 10 here becomes the player's
    /// steering speed.
    /// </summary>
    public static PlayerStatistics PlayerStat
    {
        get
        {
            return new PlayerStatistics()
                   {
                       MaxSpeed = 10,
                       Height = 1.8f,
                       SqrBlockRunnigBallThreshold = 400,
                       DiveLenght = 4
                   };
        }
    }

    /// <summary>
    /// Each GetCreateByID call returns a factory, and the trailing () invokes it immediately, so
    /// every read of Conf creates new state objects. InitState names HumanPlayerAnimation as the
    /// starting state. The States array lists the three states that sit beside the global state.
    /// </summary>
    public static EntityConf Conf
    {
        get
        {
            return new EntityConf()
                   {
                       fsmConf = new FSMEntityConf()
                                 {
                                     GlobalState =
                                         EntityStateRegister.GetCreateByID(HumanPlayerStates.HumanGlobalState.ID)(),
                                     InitState =
                                         EntityStateRegister.GetCreateByID(HumanPlayerStates.HumanPlayerAnimation.ID)(),
                                     States = new EntityState[]
                                              {
                                                  EntityStateRegister.GetCreateByID(HumanPlayerStates.HumanPlayerAnimation.ID)(),
                                                  EntityStateRegister.GetCreateByID(HumanPlayerStates.HumanPlayerChaseBall.ID)(),
                                                  EntityStateRegister.GetCreateByID(HumanPlayerStates.HumanPlayerKickBall.ID)()
                                              }

                                 }
                   };
        }
    }
}
}
namespace AI.HumanPlayerStates
{    
    /// <summary>
    /// Its enter, execute and exit steps are empty, so its only effect is that any message switches
    /// the player to the state ID the message carries.
    /// </summary>
    public class HumanGlobalState : EntityState
        {
            

            private static string stateName = "HumanGlobalState";
            /// <summary>
            /// The ID is the hash code of the state name. Registry lookups and ChangeState calls
            /// use this number, so two state classes with the same name string would share an ID.
            /// </summary>
            private static int id = stateName.GetHashCode();
            public static int ID { get { return id; } }
            /// <summary>
            /// Returns the same static value as ID, so a state instance can be compared against the
            /// class's ID.
            /// </summary>
            public override int StateID { get { return id; } }           

            /// <summary>
            /// States are ScriptableObjects, so they must be created with
            /// ScriptableObject.CreateInstance rather than new.
            /// </summary>
            public static EntityState Create()
            {
                return ScriptableObject.CreateInstance<HumanGlobalState>();
            }

            public override void Enter(Entity entity)
            {
                // The cast throws InvalidCastException if this state is ever run on an entity that
                // is not a HumanPlayer. The same holds for every Entity overload in these states.
                Enter((HumanPlayer)entity);
            }

            public override void Execute(Entity entity)
            {
                Execute((HumanPlayer)entity);
            }

            public override void Exit(Entity entity)
            {
                Exit((HumanPlayer)entity);
            }

            public void Enter(HumanPlayer entity)
            {

            }

            public void Execute(HumanPlayer entity)
            {

            }

            public void Exit(HumanPlayer entity)
            {

            }

            public override void OnMessage(Entity entity, EntityMessage iMessage)
            {
                OnMessage((HumanPlayer)entity, iMessage);
            }

            public void OnMessage(HumanPlayer entity,EntityMessage iMessage)
            {                
                // The message type is not checked: whatever state ID is in Info.State is handed to
                // ChangeState as it is.
                entity.ChangeState(iMessage.Info.State);
            }
        }

    /// <summary>
    /// Starting state named in Conf. Its handlers are empty, and its OnMessage switches to whatever
    /// state the message names.
    /// </summary>
    public class HumanPlayerAnimation : EntityState
    {   

        private static string stateName = "HumanPlayerAnimation";
        private static int id = stateName.GetHashCode();
        public static int ID { get { return id; } }
        public override int StateID { get { return id; } }

        public static EntityState Create()
        {
            return ScriptableObject.CreateInstance<HumanPlayerAnimation>();
        }

        public override void Enter(Entity entity)
        {
            Enter((HumanPlayer)entity);
        }

        public override void Execute(Entity entity)
        {
            Execute((HumanPlayer)entity);
        }

        public override void Exit(Entity entity)
        {
            Exit((HumanPlayer)entity);
        }

        public void Enter(HumanPlayer entity)
        {
            
        }
        
        public void Execute(HumanPlayer entity)
        {
            
        }

        public void Exit(HumanPlayer entity)
        {
            
        }

        public override void OnMessage(Entity entity, EntityMessage iMessage)
        {
            OnMessage((HumanPlayer)entity, iMessage);
        }

        public void OnMessage(HumanPlayer entity, EntityMessage iMessage)
        {
            entity.ChangeState(iMessage.Info.State);
        }
    }

    /// <summary>
    /// Its enter, execute and exit steps are empty. The player leaves this state only through a
    /// ChangeState call, such as the one in OnMessage.
    /// </summary>
    public class HumanPlayerChaseBall : EntityState
    {
        private static string stateName = "HumanPlayerChaseBall";
        private static int id = stateName.GetHashCode();
        public static int ID { get { return id; } }
        public override int StateID { get { return id; } }

        public static EntityState Create()
        {
            return ScriptableObject.CreateInstance<HumanPlayerChaseBall>();
        }

        public override void Enter(Entity entity)
        {
            Enter((HumanPlayer)entity);
        }

        public override void Execute(Entity entity)
        {
            Execute((HumanPlayer)entity);
        }

        public override void Exit(Entity entity)
        {
            Exit((HumanPlayer)entity);
        }

        public void Enter(HumanPlayer entity)
        {
            
        }

        private void CheckForBall(HumanPlayer entity)
        {
            
        }

        public void Execute(HumanPlayer entity)
        {
            
        }

        public void Exit(HumanPlayer entity)
        {
            
        }

        public override void OnMessage(Entity entity, EntityMessage iMessage)
        {
            OnMessage((HumanPlayer)entity, iMessage);
        }

        public void OnMessage(HumanPlayer entity, EntityMessage iMessage)
        {
            entity.ChangeState(iMessage.Info.State);
        }
    }

    public class HumanPlayerKickBall : EntityState
    {
        

        private static string stateName = "HumanPlayerKickBall";
        private static int id = stateName.GetHashCode();
        public static int ID { get { return id; } }
        public override int StateID { get { return id; } }
        
        public static EntityState Create()
        {
            return ScriptableObject.CreateInstance<HumanPlayerKickBall>();
        }

        public override void Enter(Entity entity)
        {
            Enter((HumanPlayer)entity); 
        }

        public override void Execute(Entity entity)
        {
            Execute((HumanPlayer)entity);
        }

        public override void Exit(Entity entity)
        {
            Exit((HumanPlayer)entity);
        }

        /// <summary>
        /// Steering is stopped before the strategy's kick tactics run. The strategy is chosen by
        /// the team's current state, so with HumanPlayerConf's table a kick during kick-off
        /// preparation goes to NoStrategy.
        /// </summary>
        public void Enter(HumanPlayer entity)
        {
            entity.Steering.Stop();
            entity.CurrentStrategy.KickTactics(entity);
			StadiumAmbienceManager.Instance.PlayEventSound("kick");
            // The opposing goalkeeper is switched to InterceptBall only while this player's team
            // is attacking. In any other team state the keeper's state is left as it is.
            if ( entity.MyTeam.CurrentStateID == SoccerTeamStates.Attacking.ID )
                entity.MyTeam.Opponent.Goalkeeper.ChangeState(GoalKeeperStates.InterceptBall.ID);
        }

        public void Execute(HumanPlayer entity)
        {
            
        }

        public void Exit(HumanPlayer entity)
        {
            
        }

        public override void OnMessage(Entity entity, EntityMessage iMessage)
        {
            OnMessage((HumanPlayer)entity, iMessage);
        }

        public void OnMessage(HumanPlayer entity, EntityMessage iMessage)
        {
            entity.ChangeState(iMessage.Info.State);
        }
    }
}
