/*
 * The attacking strategy. Kicks, headers and goalkeeper repels all go through KickTactics. That
 * method takes an AI shot prediction from PredictBallTrajectory and starts the ball kinematically
 * along it from its current position. The Get methods compute a launch impulse toward a goal point
 * chosen by GoalRectCalculator and shifted by an error offset. RepelTactics does nothing.
 */
namespace AI.PlayerStrategy {
	using System;
	using UnityEngine;

	[System.Serializable]
	public class Attack : Strategy {

		private const float yAdjust = .99f;
		private const float spinAdjust = -0.15f;

		public Attack () { }
	
		public static Strategy Create () {
			return new Attack ();
		}
		
		public override void GetHeaderTactics (Player player, UnityEngine.Vector3 ballPoint, float power, out UnityEngine.Vector3 pointInfluenced, out UnityEngine.Vector3 impulse, out UnityEngine.Vector2 spin) {
			// The power argument is ignored; the player's Power stat is used instead.
			MakePhysicsCalculation(player,ballPoint,player.Stat.Power,out pointInfluenced,out impulse,out spin, GoalRectCalculator.ChooseHeaderPoint(player,ballPoint));
		}
	
		public override void GetKickTactics (Player player, UnityEngine.Vector3 ballPoint, out UnityEngine.Vector3 pointInfluenced, out UnityEngine.Vector3 impulse, out UnityEngine.Vector2 spin) {
			MakePhysicsCalculation(player,ballPoint, player.Stat.Power,out pointInfluenced,out impulse,out spin, GoalRectCalculator.ChooseKickPoint(player,ballPoint));
		}
				
		public override void HeaderTactics (Player player) {
			KickTactics (player);
			
		}
		
		public override void KickTactics (Player player) {
			
			PredictBallTrajectory PTrajectory = GameplayComponents.Instance.GetObjectComponent<PredictBallTrajectory>(StaticConf.GameComponentsID.PredictBallTrajectory);

			// While the predictor is busy, the call is repeated every 0.01 s through a WaitUtils
			// coroutine, with no limit on the number of retries.
			if(PTrajectory.PredictIsBusy) {
				WaitUtils iWaitUtils = GameplayComponents.Instance.GetObjectComponent<WaitUtils>(StaticConf.GameComponentsID.WaitUtils);
				iWaitUtils.StartCoroutine(iWaitUtils.Wait(0.01f,()=>{
					KickTactics(player);		
				}));
				return;
			}
			
			int resultCount;
			
			BallPrediction.PredictionResultType resultType;
			
			var predictResult = PTrajectory.GetPredictionAIShoot(out resultCount, out resultType);

			player.Ball.StartSystemKinematic(ref predictResult, resultCount, player.Ball.transform.position, true);
		}
		
		public override void RepelKeeperTactics (GoalkeeperPlayer entity) {
			this.KickTactics(entity);
		}

		public override void RepelTactics (Player player) {

		}

		/// <summary>
		/// Splits the speed in power into a vertical part, which is just enough to reach the
		/// target's height, and a horizontal part. Example: gravity 9.81, h = 2 gives tvel =
		/// sqrt(2·9.81·2)·0.99 ≈ 6.20, and power 30 gives hvel = sqrt(900 − 38.5) ≈ 29.35.
		/// </summary>
		void MakePhysicsCalculation(Player player, Vector3 iBallpos , float power, out Vector3 pointInfluenced,out Vector3 impulse, out Vector2 spin, Vector3 pointChose) {

			float initialSpeed = power;
			
			Vector3 error = this.GetErrorRange(player,pointChose);
			
			pointInfluenced = pointChose + error;

			Vector3 goalCenterErrorNormalized = (pointChose-pointInfluenced).normalized;

			// Keeps the perturbed target from falling below ground level; the error direction
			// above is taken before this clamp.
			pointInfluenced.y = Mathf.Clamp(pointInfluenced.y, 0f, float.MaxValue);

			Vector3 adjustmentAgainstPoint = (pointInfluenced - iBallpos).normalized;	
			
			float h = pointInfluenced.y - iBallpos.y;
			
			float sgn = Mathf.Sign(h);
			
			//tvel = vel inicial vertical
			float tvel = sgn*Mathf.Sqrt(4*-Physics.gravity.y*Mathf.Abs(h)*0.5f)*yAdjust;
			
			// Mathf.Sqrt returns NaN when tvel exceeds the speed in power.
			float hvel = Mathf.Sqrt(initialSpeed*initialSpeed  - tvel*tvel);
			
			// Only the horizontal direction is kept, because the vertical part comes from tvel.
			adjustmentAgainstPoint.y = 0f;
			adjustmentAgainstPoint.Normalize();
			
			spin.x = goalCenterErrorNormalized.z;
			spin.y = goalCenterErrorNormalized.y;
			
			// Multiplying velocity by the ball's mass turns it into an impulse.
			impulse = (adjustmentAgainstPoint*hvel + Vector3.up*tvel)*player.Ball.rigidbody.mass;
			
			spin = Vector2.zero;
		}	
	}
}
