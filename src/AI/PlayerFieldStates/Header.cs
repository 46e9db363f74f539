/*
 * A field-player state that does all of its work once, in Enter. It stops steering and hands the
 * header to the player's current strategy. It then plays the header sound and, during an attack,
 * sends the opposing goalkeeper into InterceptBall. Execute, Exit and messages do nothing.
 */
namespace AI.PlayerFieldStates {
	
	using UnityEngine;
	
	public class Header : EntityState {
		static string stateName = "Header";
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
		/// Static initializers run in text order, so stateName is already set when its hash becomes
		/// the ID.
		/// </summary>
		static int id = stateName.GetHashCode();
		
		public static EntityState Create() {
			return ScriptableObject.CreateInstance<Header>();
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
		
		public void Enter(FieldPlayer entity) {

			entity.Steering.Stop();

			// The strategy decides where the ball goes; with Defense this restarts the ball at
			// once.
			entity.CurrentStrategy.HeaderTactics(entity);
			
			StadiumAmbienceManager.Instance.PlayEventSound("header");

			if(entity.MyTeam.CurrentStateID == AI.SoccerTeamStates.Attacking.ID)
				entity.MyTeam.Opponent.Goalkeeper.ChangeState(AI.GoalKeeperStates.InterceptBall.ID);
		}
		
		public void Execute(FieldPlayer entity){}

		public void Exit(FieldPlayer entity){}

		public void OnMessage(FieldPlayer entity, EntityMessage iMessage){}
	}
}
