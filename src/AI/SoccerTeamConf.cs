/*
 * Builds the default configuration for a soccer team's FSM and a set of placeholder player
 * objects. Each read of Conf returns a new EntityConf whose states come from factories in
 * EntityStateRegister, with SoccerGlobalState as the global state and PrepareForKickOff as the
 * first state. Each read of Players creates five new capsule primitives in the scene.
 */
using System.Collections.Generic;

namespace AI
{
    public static class SoccerTeamConf 
    {
        private static EntityConf conf;
        private static List<UnityEngine.GameObject> players;

        /// <summary>
        /// A getter that allocates: every access invokes the registered factories again, so no two
        /// callers share state objects.
        /// </summary>
        public static EntityConf Conf { get { return new EntityConf() {
            fsmConf = new FSMEntityConf () {
                GlobalState = EntityStateRegister.GetCreateByID (SoccerTeamStates.SoccerGlobalState.ID).Invoke (),
                InitState = EntityStateRegister.GetCreateByID (SoccerTeamStates.PrepareForKickOff.ID).Invoke (),
                States = new EntityState [] 
                {
                    EntityStateRegister.GetCreateByID (SoccerTeamStates.SoccerGlobalState.ID).Invoke (),
                    EntityStateRegister.GetCreateByID (SoccerTeamStates.PrepareForKickOff.ID).Invoke (),
                    EntityStateRegister.GetCreateByID (SoccerTeamStates.Attacking.ID).Invoke (),
                    EntityStateRegister.GetCreateByID (SoccerTeamStates.Defending.ID).Invoke ()
                }
            }
        }; } }

        public static UnityEngine.GameObject[] Players {
            get { 
                players = new List<UnityEngine.GameObject> ();
                // Each read adds five more capsules to the scene and replaces the static list, so
                // callers should read this once and keep the array.
                for (int i = 0; i < 5; i++) {
                    players.Add (UnityEngine.GameObject.CreatePrimitive (UnityEngine.PrimitiveType.Capsule));
                }
                return players.ToArray ();
            }
        }
    }
}
