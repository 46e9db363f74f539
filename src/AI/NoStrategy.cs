/*
 * A placeholder strategy for situations where no tactics should run. Every override logs the same
 * error, naming the PrepareForKickOff team state, and changes nothing on the ball. Methods with
 * out parameters set them to zero vectors, and the two that return an action report a Miss. The
 * ref parameters of the trajectory methods are left as they came in.
 */
namespace AI {
	using UnityEngine;
	
	[System.Serializable]
	public class NoStrategy : Strategy {
		
		public NoStrategy () { }
		
		/// <summary>
		/// Factory matching the static Create pattern of the other strategies; it builds a fresh,
		/// stateless instance on each call.
		/// </summary>
		public static Strategy Create () {
			return new NoStrategy ();
		}
		
		public override void HeaderTactics (Player player) {
			Debug.LogError("ERROR: Strategy have not to be called in PrepareForKickOff Team State");
		}
		
		public override void KickTactics (Player player) {
			Debug.LogError("ERROR: Strategy have not to be called in PrepareForKickOff Team State");
		}
		
		/// <summary>
		/// C# requires every out parameter to be assigned before returning, so callers get zero
		/// point, impulse and spin here.
		/// </summary>
		public override void GetHeaderTactics (Player player, Vector3 ballPoint, float power, out Vector3 pointInfluenced, out Vector3 impulse, out Vector2 spin) {
			spin = Vector2.zero;
			impulse = Vector3.zero;
			pointInfluenced = Vector3.zero;
			Debug.LogError("ERROR: Strategy have not to be called in PrepareForKickOff Team State");
			
		}
		
		public override void GetKickTactics (Player player, Vector3 ballPoint, out Vector3 pointInfluenced, out Vector3 impulse, out Vector2 spin) {
			spin = Vector2.zero;
			impulse = Vector3.zero;
			pointInfluenced = Vector3.zero;
			Debug.LogError("ERROR: Strategy have not to be called in PrepareForKickOff Team State");
			
		}
		
		/// <summary>
		/// Returning Miss with zeroed impulse and spin gives a caller a result that applies no
		/// force to the ball.
		/// </summary>
		public override ActionType GoalkeeperTactics (GoalkeeperPlayer player, ref float time, ref Vector3 trajectoryPoint, Vector3 ballVelocity, out Vector3 impulseResult, out Vector2 spinResult) {
			impulseResult = Vector2.zero;
			spinResult = Vector3.zero;
			Debug.LogError("ERROR: Strategy have not to be called in PrepareForKickOff Team State");
			return ActionType.Miss;
		}
		
		public override ActionType TrajectoryTactics (Player player, float time, ref Vector3 trajectoryPoint, Vector3 ballVelocity, out Vector3 impulseResult, out Vector2 spinResult) {
			impulseResult = Vector2.zero;
			spinResult = Vector3.zero;
			Debug.LogError("ERROR: Strategy have not to be called in PrepareForKickOff Team State");
			return ActionType.Miss;
		}
		
		public override void RepelKeeperTactics (GoalkeeperPlayer entity) {
			Debug.LogError("ERROR: Strategy have not to be called in PrepareForKickOff Team State");
		}
		
		public override void RepelTactics (Player player) {
			Debug.LogError("ERROR: Strategy have not to be called in PrepareForKickOff Team State");
		}
	}

}
