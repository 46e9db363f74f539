namespace AI.PlayerFieldStates {
	
	using UnityEngine;
	using System.Collections;
	
	using System.Collections.Generic;
	
	/// <summary>
	/// Dribble.
	/// </summary>
	public class Dribble : EntityState {
		
		/// <summary>
		/// The name of the state.
		/// </summary>
		static string stateName = "Dribble";
		
		public static int ID {
			get {
				return id;
			}
		}
		
		/// <summary>
		/// The ID is the hash of the state name, so two states with the same name string would
		/// share an ID.
		/// </summary>
		public override int StateID {
			get {
				return ID;
			}
		}
		/// <summary>
		/// The identifier.
		/// </summary>
		static int id = stateName.GetHashCode();

		/// <summary>
		/// The opponent th.
		/// </summary>
		private System.Collections.Generic.SortedList<float, Player> opponentTh; 
		
		/// <summary>
		/// Create this instance.
		/// </summary>
		public static EntityState Create() {
			// Built with CreateInstance because the state is a ScriptableObject.
			return ScriptableObject.CreateInstance<Dribble>();
		}
		
		/// <summary>
		/// The cast throws if the entity is not a FieldPlayer.
		/// </summary>
		public override void Enter(Entity entity) {
			Enter((FieldPlayer)entity);
		}
		
		public override void Execute(Entity entity) {
			Execute((FieldPlayer)entity);
		}
		
		public override void Exit(Entity entity) {
			Exit((FieldPlayer)entity);
		}
		
		
		/// <summary>
		/// Enter the specified entity.
		/// </summary>
		/// <param name="entity">Entity.</param>
		public void Enter (FieldPlayer entity) {
			}
		
		
		/// <summary>
		/// Execute the specified entity.
		/// </summary>
		/// <param name="entity">Entity.</param>
		public void Execute(FieldPlayer entity){}
		
		/// <summary>
		/// Exit the specified entity.
		/// </summary>
		/// <param name="entity">Entity.</param>
		public void Exit (FieldPlayer entity){}
		
		/// <summary>
		/// Raises the message event.
		/// </summary>
		/// <param name="entity">Entity.</param>
		/// <param name="iMessage">I message.</param>
		public void OnMessage(FieldPlayer entity, EntityMessage iMessage){}
	}
}
