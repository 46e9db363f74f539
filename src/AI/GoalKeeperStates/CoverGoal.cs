/*
 * Goalkeeper state that forwards Entity calls to GoalkeeperPlayer overloads; entering and each
 * frame do nothing, and leaving stops the keeper's steering.
 */
using UnityEngine;

namespace AI.GoalKeeperStates
{	
	public class CoverGoal : EntityState
	{
		private static string stateName = "CoverGoal";
		private static int id = stateName.GetHashCode();
		
		public static int ID
		{
			get { return id ;}
		}
		
		public override int StateID
		{
			get {return id;}
		}

		const float smothness = 1.0f;

		public static EntityState Create( )
		{
			return ScriptableObject.CreateInstance<CoverGoal>();
		}

		public override void Enter(Entity entity)
		{
			// The entity must be a GoalkeeperPlayer: the as-cast yields null for any other type,
			// and the typed Exit dereferences it.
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
