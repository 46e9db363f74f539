/*
 * Tuning asset that PlayerStatistics loads from Resources and blends between its Min and Max
 * values by team overall.
 */
namespace AI {
	using UnityEngine;

	[System.Serializable]
	public class PlayerStatisticsConf : UnityEngine.ScriptableObject {

		[SerializeField]
		public float MaxSpeed = 7.0f;
		
		[SerializeField]
		public float MinSpeed = 5.0f;

		[SerializeField]
		public float MaxPower = 41.3f;
		
		[SerializeField]
		public float MinPower = 21.73f;
		
		/// <summary>
		/// These are distances; PlayerStatistics squares the blended value.
		/// </summary>
		[SerializeField]
		public float MaxCatchRunnigBallThreshold = 21.73f;
		
		[SerializeField]
		public float MinCatchRunnigBallThreshold = 17.39f;
		
		[SerializeField]
		public float JumpHeigthFactor = 0.125f;

	}
}
