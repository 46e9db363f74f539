/*
 * A field-player state that repels the ball once, on Enter. It stops steering, applies the current
 * strategy's repel tactics, redirects the opposing goalkeeper during an attack, and then plays the
 * kick sound.
 */
namespace AI.PlayerFieldStates {
	using UnityEngine;
	
	public class RepelFieldPlayer : EntityState {
		
		static string stateName = "RepelFieldPlayer";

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
			return ScriptableObject.CreateInstance<RepelFieldPlayer>();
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

			// The effect depends on the strategy: Attack's RepelTactics is empty, while Defense's
			// kicks the ball toward the opponent goal.
			entity.CurrentStrategy.RepelTactics(entity);
			
			if(entity.MyTeam.CurrentStateID == AI.SoccerTeamStates.Attacking.ID)
				entity.MyTeam.Opponent.Goalkeeper.ChangeState(AI.GoalKeeperStates.InterceptBall.ID);

			StadiumAmbienceManager.Instance.PlayEventSound("kick");
		}
		
		public void Execute(FieldPlayer entity){}
		
		public void Exit(FieldPlayer entity){}
		
		public void OnMessage(FieldPlayer entity, EntityMessage iMessage){}
	}
}
