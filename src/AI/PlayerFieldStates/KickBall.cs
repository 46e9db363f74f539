/*
 * A field-player state that performs a kick once, on Enter. It stops steering, lets the current
 * strategy apply its kick tactics and plays the kick sound. The other callbacks are empty.
 */
namespace AI.PlayerFieldStates {
	using UnityEngine;
	
	public class KickBall : EntityState {
		static string stateName = "KickBall";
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
			return ScriptableObject.CreateInstance<KickBall>();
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

			// With Attack the launch may be deferred by retries while the predictor is busy, so
			// the ball may not have moved yet when the lines below run.
			entity.CurrentStrategy.KickTactics(entity);

			StadiumAmbienceManager.Instance.PlayEventSound("kick");

			// The opposing goalkeeper is redirected only while this team is attacking and the
			// keeper's GameObject is active.
			if((entity.MyTeam.CurrentStateID == AI.SoccerTeamStates.Attacking.ID) && ( entity.MyTeam.Opponent.Goalkeeper.gameObject.activeSelf))
				entity.MyTeam.Opponent.Goalkeeper.ChangeState(AI.GoalKeeperStates.InterceptBall.ID);
		}
		
		public void Execute(FieldPlayer entity){}
		

		public void Exit(FieldPlayer entity){}
		
		public void OnMessage(FieldPlayer entity, EntityMessage iMessage){}
	}
}
