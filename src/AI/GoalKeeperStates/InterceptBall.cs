/*
 * Goalkeeper state that on entry reads the AI shot prediction, picks an interest point and facing
 * for a repel animation, and subscribes to the catch and repel animation events. The handler for
 * whichever event fires reports StopBall or RepelKeeper through the keeper captured at Enter, then
 * clears it. Exit stops steering and drops both subscriptions.
 */
using UnityEngine;

namespace AI.GoalKeeperStates
{	
	public class InterceptBall : EntityState
	{
		private static string stateName = "InterceptBall";
		private static int id = stateName.GetHashCode();
		/// <summary>
		/// Subscription keys for the two animation events, hashed from fixed strings so Subscribe
		/// and Unsubscribe pass the same values.
		/// </summary>
		private readonly int keeperRepelId = "KeeperRepelID".GetHashCode();
		private readonly int keeperBlockId = "keeperBlockID".GetHashCode();
		private GoalkeeperPlayer keeper;
		
		public static int ID
		{
			get { return id ;}
		}
		
		public override int StateID
		{
			get {return id;}
		}

		public static EntityState Create( )
		{
			return ScriptableObject.CreateInstance<InterceptBall>();
		}

		public override void Enter(Entity entity)
		{
			Enter( entity as GoalkeeperPlayer );
		}

		public override void Execute(Entity entity)
		{
			Execute( entity as GoalkeeperPlayer );
		}

		public override void Exit(Entity entity)
		{
			Exit( entity as GoalkeeperPlayer );
		}

		public void Enter (GoalkeeperPlayer entity)
		{
			keeper = entity;
			var predictBallTrajectory = GameplayComponents.Instance.GetObjectComponent<PredictBallTrajectory>(StaticConf.GameComponentsID.PredictBallTrajectory);
			int numInterceptPoints;
			BallPrediction.PredictionResultType predictionResultType;
			var predictBallvalues = predictBallTrajectory.GetPredictionAIShoot(out numInterceptPoints, out predictionResultType);
			
            // The last prediction point is read without a check, so the prediction must yield at
            // least one point. Its x goes through ClampXToGoal, and its y is capped at the
            // keeper's jump height.
            var posUp = predictBallvalues[numInterceptPoints-1].position;
			posUp.x = entity.ClampXToGoal(posUp.x);
			posUp.y = Mathf.Min(entity.Stat.KeeperJump, posUp.y);

			entity.AnimationRef.PlayerAnimationRef.config.interestPoint = posUp;

			var idxUp = numInterceptPoints - 1;
			var minDistToBall = float.MaxValue;
			// SelectPointForKeeper overwrites the interest point and time with each point more
			// than 0.25 in front of the keeper, so the last such point wins; with local fronts
			// 0.1, 0.4 and 0.3 the third remains. If none qualifies, the capped last point stays
			// and inTime is left unchanged.
			for (int i = 0; i < numInterceptPoints; ++i)
				entity.SelectPointForKeeper(predictBallvalues[i].time, predictBallvalues[i].position, ref entity.AnimationRef.PlayerAnimationRef.config.interestPoint, ref entity.AnimationRef.PlayerAnimationRef.config.inTime, ref minDistToBall);

			entity.AnimationRef.PlayerAnimationRef.config.action = SoccerPlayerAnimation.Action.REPEL;
			entity.AnimationRef.PlayerAnimationRef.config.interestDirection = -predictBallvalues[idxUp].velocity.normalized;
            entity.AnimationRef.PlayerAnimationRef.config.behavior = ActionBehavior.STATIC;
			
			var animationControl = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
            // 132u and 260u are the bits GoalkeeperPlayer.OnBallInHand and OnKeepRepelBall put
            // into their event masks.
            animationControl.Subscribe(keeperBlockId, 132u, AnimEventBlock);
            animationControl.Subscribe(keeperRepelId, 260u, AnimEventRepel);
			
			keeper = entity;
		}

		void AnimEventBlock(EventInfo iInfo)
		{
			var animationControl = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
			animationControl.Unsubscribe(keeperBlockId);
			keeper.OnCollisionBallSimulation(ActionType.StopBall);
			keeper = null;
		}
		
		void AnimEventRepel(EventInfo iInfo)
		{			
			var animationControl = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
			animationControl.Unsubscribe(keeperRepelId);
			keeper.OnCollisionBallSimulation(ActionType.RepelKeeper);
			keeper = null;
		}

		public void Execute (GoalkeeperPlayer entity)
		{
		}

		public void Exit (GoalkeeperPlayer entity)
		{
			entity.Steering.Stop();
			var animationControl = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
			animationControl.Unsubscribe(keeperBlockId);
			animationControl.Unsubscribe(keeperRepelId);
		}

		public void OnMessage (GoalkeeperPlayer entity, EntityMessage iMessage)
		{
			
		}
	}
}
