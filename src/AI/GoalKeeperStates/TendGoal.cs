/*
 * Goalkeeper state that fires the keeper's target animation shortly before the simulated action's
 * time when that action is KeeperTry, and reports catch or repel animation events to the keeper.
 * Enter picks the per-frame delegate and subscribes under keys 0 and 1. The handlers report the
 * event and clear the captured keeper, and Exit stops steering and removes both keys.
 */
using UnityEngine;

namespace AI.GoalKeeperStates
{	
	public class TendGoal : EntityState
	{
		private static string stateName = "TendGoal";
		private static int id = stateName.GetHashCode();
		private GoalkeeperPlayer keeper;
		/// <summary>
		/// Per-frame step chosen by Enter; it is null until then, so Execute must not run before
		/// Enter.
		/// </summary>
		private System.Action<GoalkeeperPlayer> ExecuteInternal;
		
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
			return ScriptableObject.CreateInstance<TendGoal>();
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
			var animationControl = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
			
			if( entity.ActionFromSimulation.action == ActionType.KeeperTry )
			{
				ExecuteInternal = RunActionEx;
			}
			else
			{
				ExecuteInternal = NoAction;
			}
			
			// Keys 0 and 1 take the event bits 132u and 260u, which GoalkeeperPlayer uses for
			// ball-in-hand and repel.
			animationControl.Subscribe(0, 132u, AnimEventBlock);
			animationControl.Subscribe(1, 260u, AnimEventRepel);
			
			keeper = entity;
		}

		void NoAction(GoalkeeperPlayer entityRun)
		{
		}
		
		void RunActionEx( GoalkeeperPlayer entityRun )
		{		
			// Fires once the ball's clock passes the action time minus the lead ForTargetTime; for
			// example, time 2.0 with lead 0.5 fires once elapsed passes 1.5. Swapping to NoAction
			// keeps it from firing again.
			if( entityRun.ActionFromSimulation.time - entityRun.TargetActionEventData.ForTargetTime < entityRun.Ball.ElapsedTimeFromStart )
			{
				entityRun.AnimationRef.DoTargetAction();
				ExecuteInternal = NoAction;
			}
		}

		public void Execute (GoalkeeperPlayer entity)
		{
			ExecuteInternal( entity );
		}

		void AnimEventBlock(EventInfo iInfo)
		{
			var animationControl = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
			animationControl.Unsubscribe(0);
			keeper.OnCollisionBallSimulation(ActionType.StopBall);
			keeper = null;
		}
		
		void AnimEventRepel(EventInfo iInfo)
		{
			var animationControl = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
			animationControl.Unsubscribe(1);
			keeper.OnCollisionBallSimulation(ActionType.RepelKeeper);
			keeper = null;
		}

		public void Exit (GoalkeeperPlayer entity)
		{
			entity.Steering.Stop();
			var animationControl = GameplayComponents.Instance.GetObjectComponent<SoccerPlayingField>(StaticConf.GameComponentsID.SoccerPlayingField);
			animationControl.Unsubscribe(0);
			animationControl.Unsubscribe(1);
		}

		public void OnMessage (GoalkeeperPlayer entity, EntityMessage iMessage)
		{
			
		}
	}
}
