/*
 * Goalkeeper state that GoalkeeperPlayer.OnCollisionBallSimulation requests after a Header, Kick
 * or KeeperTry; it stops the keeper's steering on entry and does nothing per frame or on exit.
 */
using UnityEngine;

namespace AI.GoalKeeperStates
{	
	public class PutBallBackInPlay : EntityState
	{
		private static string stateName = "PutBallBackInPlay";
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
			return ScriptableObject.CreateInstance<PutBallBackInPlay>();
		}

		public override void Enter(Entity entity)
		{
			// The entity must be a GoalkeeperPlayer, since the as-cast gives null otherwise and
			// Enter calls Steering on it.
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
			entity.Steering.Stop();
		}

		public void Execute (GoalkeeperPlayer entity)
		{

		}

		public void Exit (GoalkeeperPlayer entity)
		{

		}

		public void OnMessage (GoalkeeperPlayer entity, EntityMessage iMessage)
		{
			
		}
	}
}
