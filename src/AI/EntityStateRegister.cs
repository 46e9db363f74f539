/*
 * Maps integer state IDs to factory delegates for every state used by field players,
 * human-controlled players, teams and goalkeepers, so a state can be built from its ID alone. The
 * static constructor fills the table once, on first use of the class, by pairing each state
 * class's ID with its Create method. After that, AddEntry can extend the table and GetCreateByID
 * looks a factory up. The table is a single static dictionary shared by all callers, so every ID
 * must be unique across all state groups.
 */
using System;
using System.Collections.Generic;

namespace AI
{
    public static class EntityStateRegister
    {
        /// <summary>
        /// Keyed by state ID; each value is a factory, not a state instance, so calling it gives
        /// whatever that state's Create returns.
        /// </summary>
        private static Dictionary<int, Func<EntityState>> register;
        
        static EntityStateRegister()
        {
            // Created before any AddEntry call, because AddEntry writes straight into it.
            register = new Dictionary<int, Func<EntityState>>();

            // Dictionary.Add throws on a duplicate key, so two state classes sharing an ID would
            // make this static constructor fail and leave the class unusable.
            AddEntry(PlayerFieldStates.PlayerGlobalState.ID, PlayerFieldStates.PlayerGlobalState.Create);
            AddEntry(PlayerFieldStates.ChaseBall.ID, PlayerFieldStates.ChaseBall.Create);
            AddEntry(PlayerFieldStates.ChaseInterceptPoint.ID, PlayerFieldStates.ChaseInterceptPoint.Create);
            AddEntry(PlayerFieldStates.Waiting.ID, PlayerFieldStates.Waiting.Create);
            AddEntry(PlayerFieldStates.ReturnToHome.ID, PlayerFieldStates.ReturnToHome.Create);
            AddEntry(PlayerFieldStates.ReceiveBall.ID, PlayerFieldStates.ReceiveBall.Create);
            AddEntry(PlayerFieldStates.KickBall.ID, PlayerFieldStates.KickBall.Create);
            AddEntry(PlayerFieldStates.Dribble.ID, PlayerFieldStates.Dribble.Create);
            AddEntry(PlayerFieldStates.SupportAttacker.ID, PlayerFieldStates.SupportAttacker.Create);
            AddEntry(PlayerFieldStates.Header.ID, PlayerFieldStates.Header.Create);
            AddEntry(PlayerFieldStates.RepelFieldPlayer.ID, PlayerFieldStates.RepelFieldPlayer.Create);
            
            AddEntry(HumanPlayerStates.HumanGlobalState.ID, HumanPlayerStates.HumanGlobalState.Create);
            AddEntry(HumanPlayerStates.HumanPlayerAnimation.ID, HumanPlayerStates.HumanPlayerAnimation.Create);
            AddEntry(HumanPlayerStates.HumanPlayerChaseBall.ID, HumanPlayerStates.HumanPlayerChaseBall.Create);
            AddEntry(HumanPlayerStates.HumanPlayerKickBall.ID, HumanPlayerStates.HumanPlayerKickBall.Create);
            
            AddEntry(SoccerTeamStates.SoccerGlobalState.ID, SoccerTeamStates.SoccerGlobalState.Create);
            AddEntry(SoccerTeamStates.PrepareForKickOff.ID, SoccerTeamStates.PrepareForKickOff.Create);
            AddEntry(SoccerTeamStates.Attacking.ID, SoccerTeamStates.Attacking.Create);
            AddEntry(SoccerTeamStates.Defending.ID, SoccerTeamStates.Defending.Create);

            AddEntry(GoalKeeperStates.CoverGoal.ID, GoalKeeperStates.CoverGoal.Create);
            AddEntry(GoalKeeperStates.KeeperGlobalState.ID, GoalKeeperStates.KeeperGlobalState.Create);
            AddEntry(GoalKeeperStates.PutBallBackInPlay.ID, GoalKeeperStates.PutBallBackInPlay.Create);
            AddEntry(GoalKeeperStates.ReturnToGoal.ID, GoalKeeperStates.ReturnToGoal.Create);
            AddEntry(GoalKeeperStates.TendGoal.ID, GoalKeeperStates.TendGoal.Create);
            AddEntry(GoalKeeperStates.Dive.ID, GoalKeeperStates.Dive.Create);
            AddEntry(GoalKeeperStates.RepelKeeper.ID, GoalKeeperStates.RepelKeeper.Create);
            AddEntry(GoalKeeperStates.InterceptBall.ID, GoalKeeperStates.InterceptBall.Create);
        }
        
        /// <summary>
        /// Any code can add more states after the static constructor has run; reusing an existing
        /// ID throws ArgumentException instead of replacing the entry.
        /// </summary>
        public static void AddEntry(int iStateID, Func<EntityState> iCreateFunc)
        {
            register.Add(iStateID, iCreateFunc);
        }

        /// <summary>
        /// Returns the factory, not a state; an ID that was never registered throws
        /// KeyNotFoundException.
        /// </summary>
        public static Func<EntityState> GetCreateByID(int iStateID)
        {
            return register[iStateID];
        }
    }
}
