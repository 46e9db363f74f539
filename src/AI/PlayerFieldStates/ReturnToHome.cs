namespace AI.PlayerFieldStates {
	using UnityEngine;
	/// <summary>
	/// Return to home.
	/// </summary>
	public class ReturnToHome : EntityState {
		/// <summary>
		/// The name of the state.
		/// </summary>
		static string stateName = "ReturnToHome";


		public static int ID {
			get {
				return id;
			}
		}
		
		public override int StateID {
			get {
				return ID;
			}
		}
		/// <summary>
		/// The identifier.
		/// </summary>
		static int id = stateName.GetHashCode();

		public static EntityState Create() {
			return ScriptableObject.CreateInstance<ReturnToHome>();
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
		public void Enter (FieldPlayer entity) {}
		/// <summary>
		/// Execute the specified entity.
		/// </summary>
		/// <param name="entity">Entity.</param>
		public void Execute(FieldPlayer entity) {

			// Runs on every tick and keeps clearing the animation action, so no queued action can
			// start while the player returns home.
			entity.AnimationRef.PlayerAnimationRef.config.action = SoccerPlayerAnimation.Action.NONE;
		}
		
		/// <summary>
		/// Exit the specified entity.
		/// </summary>
		/// <param name="entity">Entity.</param>
		public void Exit (FieldPlayer entity){}

		/// <summary>
		/// Messages are ignored here; state changes come through the global state instead.
		/// </summary>
		public void OnMessage(FieldPlayer entity, EntityMessage iMessage){}
	}
}
