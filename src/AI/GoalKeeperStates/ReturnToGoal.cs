/*
 * Initial goalkeeper state in GoalkeeperPlayerConf: entering starts the keeper's steering, leaving
 * stops it, and nothing runs per frame.
 */
using UnityEngine;

namespace AI.GoalKeeperStates
{	
	public class ReturnToGoal : EntityState
	{
		private static string stateName = "ReturnToGoal";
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
			return ScriptableObject.CreateInstance<ReturnToGoal>();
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
			// Exit stops the steering started here when the keeper switches to another state.
			entity.Steering.Starting();
		}

		public void Execute (GoalkeeperPlayer entity)
		{
			
		}

		public void Exit (GoalkeeperPlayer entity)
		{
			entity.Steering.Stop();
		}

		public void OnMessage (GoalkeeperPlayer entity, EntityMessage iMessage)
		{
			
		}
	}
}
