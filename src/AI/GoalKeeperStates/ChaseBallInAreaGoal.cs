/*
 * Goalkeeper state whose Entity-typed overrides cast to GoalkeeperPlayer and forward to typed
 * overloads; entering starts the keeper's steering, leaving stops it, and the per-frame step does
 * nothing.
 */
using UnityEngine;

namespace AI.GoalKeeperStates
{	
	public class ChaseBallInAreaGoal : EntityState
	{
		private static string stateName = "ChaseBallInAreaGoal";
		/// <summary>
		/// The ID is the hash of the name string, computed once for the type and returned by both
		/// ID and StateID, so registry lookups and the running state compare equal.
		/// </summary>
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
			return ScriptableObject.CreateInstance<ChaseBallInAreaGoal>();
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
