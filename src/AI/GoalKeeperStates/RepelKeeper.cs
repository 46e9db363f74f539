/*
 * Goalkeeper state requested after a RepelKeeper collision result: on entry it stops steering and
 * hands the keeper to the current strategy's repel tactics.
 */
using UnityEngine;

namespace AI.GoalKeeperStates
{
	public class RepelKeeper : EntityState
	{
		private static string stateName = "RepelKeeper";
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
			return ScriptableObject.CreateInstance<RepelKeeper>();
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
			// Steering is stopped before the tactics call, so nothing this Enter does afterwards
			// cancels movement that the strategy sets.
			entity.Steering.Stop();
			entity.CurrentStrategy.RepelKeeperTactics(entity);
		}

		public void Execute (GoalkeeperPlayer entity)
		{
		}

		public void Exit (GoalkeeperPlayer entity)
		{
			
		}
		
		/// <summary>
		/// Overrides the Entity message handler and discards every message sent to this state.
		/// </summary>
		public override void OnMessage (Entity entity, EntityMessage iMessage)
		{

		}
	}
}
