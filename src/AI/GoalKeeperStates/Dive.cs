/*
 * Goalkeeper state that halts steering on entry, then each frame waits for the ball's clock to
 * pass the time of the simulated action and reports that action to the keeper.
 */
using UnityEngine;

namespace AI.GoalKeeperStates
{
	public class Dive : EntityState
	{
		private static string stateName = "Dive";
		private static int id = stateName.GetHashCode();
		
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
			return ScriptableObject.CreateInstance<Dive>();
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

		void onStop()
		{
		}

		public void Enter (GoalkeeperPlayer entity)
		{
			entity.Steering.Stop();
		}

		public void Execute (GoalkeeperPlayer entity)
		{
			// Example: planned time 1.2 and elapsed 1.25 reports the action. Header, Kick,
			// KeeperTry and RepelKeeper make GoalkeeperPlayer request another state; StopBall and
			// Miss do not, so the test runs again next frame.
			if( entity.ActionFromSimulation.time < entity.Ball.ElapsedTimeFromStart )
			{
				entity.OnCollisionBallSimulation( entity.ActionFromSimulation.action );
			}
		}

		public void Exit (GoalkeeperPlayer entity)
		{

		}

		public void OnMessage (GoalkeeperPlayer entity, EntityMessage iMessage)
		{

		}
	}
}
