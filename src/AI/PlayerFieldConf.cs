using System.Collections.Generic;

namespace AI
{
	/// <summary>
	/// Configuration of the computer's field players. Each property builds fresh objects on every
	/// read, so players never share strategy, stats or state instances.
	/// </summary>
	public static class PlayerFieldConf
	{
		public static Dictionary<int,Strategy> PlayerStrategy
		{
			get
			{
				Dictionary<int,Strategy> result = new Dictionary<int, Strategy>();
				result.Add (SoccerTeamStates.Defending.ID, new AI.PlayerStrategy.Defense());
				result.Add (SoccerTeamStates.Attacking.ID, new AI.PlayerStrategy.Attack());
				result.Add (SoccerTeamStates.PrepareForKickOff.ID, new NoStrategy());
				return result;
			}
		}

		/// <summary>
		/// Speed, power and reach are set afterwards from the team's overall by SetTeamInfluence.
		/// </summary>
		public static PlayerStatistics PlayerStat
		{
			get
			{
				return new PlayerStatistics()
				{
					Height = 1.8f,
				};
			}
		}

		/// <summary>
		/// Players start by going to their home point, as the team sends them there before kick-off.
		/// </summary>
		public static EntityConf Conf
		{
			get
			{
				return new EntityConf()
				{
					fsmConf = new FSMEntityConf()
					{
						GlobalState = EntityStateRegister.GetCreateByID(PlayerFieldStates.PlayerGlobalState.ID).Invoke(),
						InitState = EntityStateRegister.GetCreateByID(PlayerFieldStates.ReturnToHome.ID).Invoke(),
						States = new EntityState[]
						{
							EntityStateRegister.GetCreateByID(PlayerFieldStates.ChaseBall.ID).Invoke(),
							EntityStateRegister.GetCreateByID(PlayerFieldStates.ChaseInterceptPoint.ID).Invoke(),
							EntityStateRegister.GetCreateByID(PlayerFieldStates.Waiting.ID).Invoke(),
							EntityStateRegister.GetCreateByID(PlayerFieldStates.ReturnToHome.ID).Invoke(),
							EntityStateRegister.GetCreateByID(PlayerFieldStates.ReceiveBall.ID).Invoke(),
							EntityStateRegister.GetCreateByID(PlayerFieldStates.KickBall.ID).Invoke(),
							EntityStateRegister.GetCreateByID(PlayerFieldStates.Dribble.ID).Invoke(),
							EntityStateRegister.GetCreateByID(PlayerFieldStates.SupportAttacker.ID).Invoke(),
							EntityStateRegister.GetCreateByID(PlayerFieldStates.Header.ID).Invoke(),
							EntityStateRegister.GetCreateByID(PlayerFieldStates.RepelFieldPlayer.ID).Invoke(),
							EntityStateRegister.GetCreateByID(PlayerFieldStates.PlayerGlobalState.ID).Invoke()
						}
					}
				};
			}
		}
	}
}
