/*
 * Global goalkeeper state: on entry it turns the keeper to face against the ball's horizontal
 * heading, and each message it receives switches the keeper to the state ID that the message
 * carries.
 */
using UnityEngine;

namespace AI.GoalKeeperStates
{	
	public class KeeperGlobalState : EntityState
	{
		private static string stateName = "KeeperGlobalState";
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
			return ScriptableObject.CreateInstance<KeeperGlobalState>();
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
			// Example: velocity (3,4,0) normalizes to (0.6,0.8,0), flattens to (0.6,0,0) and
			// renormalizes to (1,0,0), so forward becomes (-1,0,0). A still or vertically moving
			// ball flattens to a zero vector, which Unity's Normalize leaves at zero.
			Vector3 velocity = entity.Ball.rigidbody.velocity.normalized;
			velocity.y = 0;
			velocity.Normalize();
			entity.transform.forward = -velocity;  
		}

		public void Execute (GoalkeeperPlayer entity)
		{

		}

		public void Exit (GoalkeeperPlayer entity)
		{
		}


		public override void OnMessage (Entity entity, EntityMessage iMessage)
		{
			OnMessage( entity as GoalkeeperPlayer, iMessage );
		}

		public void OnMessage (GoalkeeperPlayer entity, EntityMessage iMessage)
		{
			entity.ChangeState( iMessage.Info.State );
		}
	}
}
