/*
 * A global field-player state that forwards messages. A message switches the player into the state
 * whose ID the message carries. Enter, Execute and Exit do nothing, so this state adds no
 * behaviour of its own each frame.
 */
namespace AI.PlayerFieldStates {
	using UnityEngine;
	/// <summary>
	/// Player global state.
	/// </summary>
	public class PlayerGlobalState : EntityState 
	{
		/// <summary>
		/// The name of the state.
		/// </summary>
		static string stateName = "PlayerGlobalState";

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


		/// <summary>
		/// Create this instance.
		/// </summary>
		public static EntityState Create() {
			return ScriptableObject.CreateInstance<PlayerGlobalState>();
		}
		
		public override void Enter(Entity entity) {
			Enter((FieldPlayer)entity);
		}
		
		public override void Execute(Entity entity) {
			Execute((FieldPlayer)entity);
		}
		
		public override void Exit(Entity entity) {
			Exit((FieldPlayer)entity);
		}
		
		public void Enter (FieldPlayer entity) {}
		
		public void Execute(FieldPlayer entity) {}
		
		public void Exit (FieldPlayer entity) {}
		
		/// <summary>
		/// This is the only shown state that overrides the Entity overload of OnMessage. The
		/// FieldPlayer overloads in the other states are not overrides, so a call through the base
		/// type does not reach them.
		/// </summary>
		public override void OnMessage(Entity entity, EntityMessage iMessage) {
			OnMessage((FieldPlayer)entity, iMessage);
		}
		
		public void OnMessage(FieldPlayer entity, EntityMessage iMessage) {
			// Info.State is passed straight to ChangeState as a state ID.
			entity.ChangeState(iMessage.Info.State);
		}
	}
}
