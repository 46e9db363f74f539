namespace AI.PlayerFieldStates {
	using UnityEngine;
	/// <summary>
	/// Support attacker.
	/// </summary>
	public class SupportAttacker : EntityState {
		
		/// <summary>
		/// The name of the state.
		/// </summary>
		static string stateName = "SupportAttacker";
		

		public static int ID {
			get {
				return id;
			}
		}
		
		/// <summary>
		/// Every instance shares the ID from the name hash.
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
		/// Create this instance.
		/// </summary>
		public static EntityState Create() {
			// Built with CreateInstance because the state is a ScriptableObject.
			return ScriptableObject.CreateInstance<SupportAttacker>();
		}
		
		/// <summary>
		/// Enter, Execute and Exit all do nothing, so this state only marks the player's role.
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
		public void Enter (FieldPlayer entity) {}
		
		/// <summary>
		/// Execute the specified entity.
		/// </summary>
		/// <param name="entity">Entity.</param>
		public void Execute(FieldPlayer entity){}
		
		/// <summary>
		/// Exit the specified entity.
		/// </summary>
		/// <param name="entity">Entity.</param>
		public void Exit (FieldPlayer entity) {}
		/// <summary>
		/// Raises the message event.
		/// </summary>
		/// <param name="entity">Entity.</param>
		/// <param name="iMessage">I message.</param>
		public void OnMessage(FieldPlayer entity, EntityMessage iMessage){}
	}
}
