/*
 * A field-player state with empty Enter, Execute, Exit and message handlers. Entering it only
 * swaps the player's current state ID, with no action of its own.
 */
namespace AI.PlayerFieldStates {
	using UnityEngine;

	public class ReceiveBall : EntityState {
		static string stateName = "ReceiveBall";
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
		static int id = stateName.GetHashCode();
		
		public static EntityState Create() {
			return ScriptableObject.CreateInstance<ReceiveBall>();
		}
		
		/// <summary>
		/// The cast throws InvalidCastException if the entity is not a FieldPlayer.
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
		
		public void Enter(FieldPlayer entity) {}
		
		public void Execute(FieldPlayer entity) {}
		
		public void Exit(FieldPlayer entity) {}
		
		public void OnMessage(FieldPlayer entity, EntityMessage iMessage) {}
	}
}
