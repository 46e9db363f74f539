/*
 * Goalkeeper setup factory: every property getter builds new objects on each access, so callers
 * never share dictionaries, statistics or state instances.
 */
using System.Collections.Generic;

namespace AI
{
	public static class GoalkeeperPlayerConf
	{
		public static Dictionary<int,Strategy> PlayerStrategy
		{
			get
			{
				Dictionary<int,Strategy> result = new Dictionary<int, Strategy>();
				// Keys are team state IDs; Dictionary.Add throws on a duplicate, so the three IDs
				// must differ.
				result.Add (SoccerTeamStates.Defending.ID, new AI.PlayerStrategy.Defense());
				result.Add (SoccerTeamStates.Attacking.ID, new AI.PlayerStrategy.Attack());
				result.Add (SoccerTeamStates.PrepareForKickOff.ID, new NoStrategy());
				return result;
			}
		}
		
		public static PlayerStatistics PlayerStat
		{
			get
			{
				return new PlayerStatistics()
				{
					Height = 1.8f,
					SqrBlockRunnigBallThreshold = 1000f,
					DiveLenght = 4f,
				};
			}
		}
		
		
		public static EntityConf Conf
		{
			get
			{
				// Each Invoke creates a fresh state object, so the global and initial states are
				// instances separate from the KeeperGlobalState and ReturnToGoal entries in
				// States.
				return new EntityConf()
				{
					fsmConf = new FSMEntityConf()
					{
						GlobalState = EntityStateRegister.GetCreateByID(GoalKeeperStates.KeeperGlobalState.ID).Invoke(),
						InitState = EntityStateRegister.GetCreateByID(GoalKeeperStates.ReturnToGoal.ID).Invoke(),
						States = new EntityState[]
						{
							EntityStateRegister.GetCreateByID(GoalKeeperStates.CoverGoal.ID).Invoke(),
							EntityStateRegister.GetCreateByID(GoalKeeperStates.PutBallBackInPlay.ID).Invoke(),
							EntityStateRegister.GetCreateByID(GoalKeeperStates.TendGoal.ID).Invoke(),
							EntityStateRegister.GetCreateByID(GoalKeeperStates.ReturnToGoal.ID).Invoke(),
							EntityStateRegister.GetCreateByID(GoalKeeperStates.KeeperGlobalState.ID).Invoke(),
							EntityStateRegister.GetCreateByID(GoalKeeperStates.Dive.ID).Invoke(),
							EntityStateRegister.GetCreateByID(GoalKeeperStates.RepelKeeper.ID).Invoke(),
                            EntityStateRegister.GetCreateByID(GoalKeeperStates.InterceptBall.ID).Invoke()
						}
					}
				};
			}
		}
	}
}
