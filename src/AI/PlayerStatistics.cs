namespace AI {
	using UnityEngine;

	[System.Serializable]
	public class PlayerStatistics {

		/// <summary>
		/// One config shared by every player statistics object, loaded once by the static
		/// constructor.
		/// </summary>
		public static readonly PlayerStatisticsConf conf;

		[SerializeField]
		public float SqrBlockRunnigBallThreshold;
		
		[SerializeField]
		public float Height;	

		[SerializeField]
		public float Power;	

		[SerializeField]
		public float Tecnique;	
		
		[SerializeField]
		public float MaxSpeed;

		[SerializeField]
		public float DiveLenght;

		/// <summary>
		/// Gets the jump.
		/// </summary>
		/// <value>The jump.</value>
		public float Jump { get { return Height + Height*conf.JumpHeigthFactor; } }

		/// <summary>
		/// Gets the keeper jump.
		/// </summary>
		/// <value>The keeper jump.</value>
		public float KeeperJump { get { return (Height + Height*conf.JumpHeigthFactor)*1.3f; } }

		/// <summary>
		/// Gets the squared repel running ball threshold.
		/// </summary>
		/// <value>The squared repel running ball threshold.</value>
		public float SqrRepelRunnigBallThreshold { 
			// Repel reach is 15% larger than block reach. Because the threshold is squared, the
			// repel distance is about 1.072 times the block distance.
			get { return SqrBlockRunnigBallThreshold*1.15f; }
		}
		static PlayerStatistics() {
			// The cast yields null if the asset is missing or of another type, and any later use
			// of conf would then throw.
			conf = Resources.Load("Conf/AI/PlayerStatConf") as PlayerStatisticsConf;
		}
		/// <summary>
		/// Sets the team influence.
		/// </summary>
		/// <param name="iTeamOverall">I team overall.</param>
		public void SetTeamInfluence(float iTeamOverall) {
			// Team overall is used as a 0-to-1 blend. Example: 0.5 gives 5 + 2*0.5 = 6 with the
			// default 5 and 7.
			MaxSpeed = conf.MinSpeed + (conf.MaxSpeed - conf.MinSpeed)*iTeamOverall;
			Power = conf.MinPower + (conf.MaxPower - conf.MinPower)*iTeamOverall;
			// Technique is the raw team overall, not scaled by the config.
			Tecnique = iTeamOverall;
			SqrBlockRunnigBallThreshold = conf.MinCatchRunnigBallThreshold + (conf.MaxCatchRunnigBallThreshold - conf.MinCatchRunnigBallThreshold)*iTeamOverall;
			// The field stores the squared distance so it can be compared with sqrMagnitude.
			// Example: 17.39 squared is about 302.4.
			SqrBlockRunnigBallThreshold *= SqrBlockRunnigBallThreshold;
		}
	}
}
