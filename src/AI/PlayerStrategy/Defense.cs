/*
 * The defensive strategy. It clears the ball toward the opponent goal center, raised 3 units, with
 * an impulse of power times ball mass and no spin. Kicks, headers and field-player repels restart
 * the ball system with that impulse. Goalkeeper repels send the ball back against its incoming
 * direction at half its speed.
 */
namespace AI.PlayerStrategy {
	using UnityEngine;

	public class Defense : Strategy {

		private const float quarter = 0.1f;

		private const float repelReduction = 0.5f;

		public Defense () { }
	
		public static Strategy Create () {
			return new Defense ();
		}

		public override void GetHeaderTactics (Player player, UnityEngine.Vector3 ballPoint, float power, out UnityEngine.Vector3 pointInfluenced, out UnityEngine.Vector3 impulse, out UnityEngine.Vector2 spin) {
			pointInfluenced = player.MyTeam.Opponent.StadiumInfo.goalCenter.position + Vector3.up*3f;	
			// Unlike the kick variant, this uses the power argument; HeaderTactics passes the
			// Power stat.
			impulse = (pointInfluenced - ballPoint).normalized*(power*player.Ball.rigidbody.mass);			
			spin = Vector2.zero;
		}
	
		public override void GetKickTactics (Player player, UnityEngine.Vector3 ballPoint, out UnityEngine.Vector3 pointInfluenced, out UnityEngine.Vector3 impulse, out UnityEngine.Vector2 spin) {
			pointInfluenced = player.MyTeam.Opponent.StadiumInfo.goalCenter.position + Vector3.up*3f;	
			impulse = (pointInfluenced - ballPoint).normalized*(player.Stat.Power * player.Ball.rigidbody.mass);			
			spin = Vector2.zero;

		}
		
		public override void KickTactics (Player player) {
			Vector3 impulse = Vector3.zero;
			Vector2 spin = Vector2.zero;
			Vector3 pointInfluenced = Vector3.zero;

			this.GetKickTactics(player,player.Ball.transform.position,out pointInfluenced,out impulse,out spin);

			// The running ball system is stopped before the new impulse restarts it.
			player.Ball.StopSystem();
			player.Ball.StartSystem(impulse,spin,Vector3.zero);
			
		}		
	
		public override void RepelKeeperTactics (GoalkeeperPlayer entity) {
			Vector3 impulse;
			
			Vector3 inverted =  -entity.Ball.GetVelocityNormalized();
			// Adds a random sideways push of up to 0.75 along the keeper's right axis.
			inverted += entity.transform.right*UnityEngine.Random.Range(-0.75f,0.75f);
			// Negating y again restores the incoming vertical direction. A ball falling with y =
			// −0.6 gives 0.6 after inversion and −0.6 after this line, so it keeps heading down.
			inverted.y = -inverted.y; 
			inverted = inverted.normalized;
			
			// The rebound speed is half the incoming speed, scaled by mass to give an impulse.
			impulse = inverted*(entity.Ball.GetVelocityMagnitude()*0.5f*entity.Ball.rigidbody.mass);
			
			Vector2 spin = Vector2.zero;
			
			entity.Ball.StopSystem();
			entity.Ball.StartSystem(impulse,spin,Vector3.zero);
			
		}

		
		public override void RepelTactics (Player player) {
			this.KickTactics(player);	
		}
		
		public override void HeaderTactics (Player player) {
			
			Vector3 impulse = Vector3.zero;
			Vector2 spin = Vector2.zero;
			Vector3 pointInfluenced;
			this.GetHeaderTactics(player,player.Ball.transform.position,player.Stat.Power,out pointInfluenced,out impulse,out spin);
			
			player.Ball.StopSystem();
			player.Ball.StartSystem(impulse,spin,Vector3.zero);
			
		}
	}
}
