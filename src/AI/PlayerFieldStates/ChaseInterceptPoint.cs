namespace AI.PlayerFieldStates {
	using UnityEngine;
	using System;

	/// <summary>
	/// State.
	/// </summary>
	public class ChaseInterceptPoint : EntityState {
		
		/// <summary>
		/// The name of the state.
		/// </summary>
		static string stateName = "ChaseInterceptPoint";

		/// <summary>
		/// Gets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public static int ID {
			get {
				return id;
			}
		}

		/// <summary>
		/// Returns the shared static ID, so every instance of this state compares equal when the
		/// state machine checks StateID.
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
		/// The start action time.
		/// </summary>
		private float startActionTime;

		/// <summary>
		/// The info.
		/// </summary>
		private AnimationEventInfo info;

		/// <summary>
		/// The execute internal.
		/// </summary>
		private Action<FieldPlayer> ExecuteInternal;

		/// <summary>
		/// Create this instance.
		/// </summary>
		public static EntityState Create() {
			// States are ScriptableObjects, so they are built with CreateInstance rather than a
			// constructor.
			return ScriptableObject.CreateInstance<ChaseInterceptPoint>();
		}

		public override void Enter(Entity entity) {
			// The cast throws if the entity is not a FieldPlayer; this state is only meant for
			// field players.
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

			//Configure the type of collision value
			entity.ColliderInPelvis.COLLISION_VALUE = ((entity.ActionFromSimulation.action == ActionType.Miss) || (entity.ActionFromSimulation.action == ActionType.Dodge));

			//Configure the layer of the pelvis collider, depending on whether it has to be detected during raycasting
			entity.ColliderInPelvis.gameObject.layer = (entity.ColliderInPelvis.COLLISION_VALUE) ? LayerMask.NameToLayer("Detect Raycast") : LayerMask.NameToLayer("Ignore Raycast");

			// The subscription key is the hash of the entity name, so the same key must be used to
			// unsubscribe here and in Exit, or the handler stays attached.
			entity.Ball.Subscribe(entity.EntityName.GetHashCode(),1u,(iEvent) => {
				// Unsubscribing first makes the handler fire only once per Enter.
				entity.Ball.Unsubscribe(entity.EntityName.GetHashCode());

				// On a Miss the pending target action is left running so the player still plays
				// it; any other action is cancelled once the ball event arrives.
				if(entity.ActionFromSimulation.action != ActionType.Miss) {///If is a Miss don't I need to lock the ball.
					this.ExecuteInternal = (entityTargetAction) => {};
				}
				entity.AnimationRef.PlayerAnimationRef.DoNowAction(SoccerPlayerAnimation.Action.NONE);
			});

			// Must run before ExecuteInternal is chosen, so the animation is live when the first
			// Execute can trigger the target action.
			entity.SetSkinningAndAnimationOn();

			// A Dodge gets a no-op, so no target action is ever started for it.
			if(entity.ActionFromSimulation.action != ActionType.Dodge)
				this.ExecuteInternal = this.RunActionEx;
			else
				this.ExecuteInternal = (entityTargetAction) => {};
		}

		/// <summary>
		/// Runs the action ex.
		/// </summary>
		/// <param name="entityRun">Entity run.</param>
		private void RunActionEx(FieldPlayer entityRun) {
			
			// Fires once the ball's elapsed time passes the action time minus the animation lead
			// time. Example: action time 2.0, lead 0.5, so it fires once elapsed time exceeds 1.5.
			if(entityRun.ActionFromSimulation.time - entityRun.TargetActionEventData.ForTargetTime < entityRun.Ball.ElapsedTimeFromStart) {
				entityRun.AnimationRef.DoTargetAction();
				// Replacing the delegate with a no-op makes the action trigger at most once per
				// Enter.
				this.ExecuteInternal = (entityTargetAction) => {};
			}
		}


		/// <summary>
		/// Runs the action replaced ex.
		/// </summary>
		/// <param name="entityRun">Entity run.</param>
		private void RunActionReplacedEx(FieldPlayer entityRun) {

			if(entityRun.ActionFromSimulation.time - entityRun.TargetActionEventData.ForTargetTime < entityRun.Ball.ElapsedTimeFromStart) {
				// The indexer needs an entry for the simulated action type in
				// AnimationActionMatchingRef.
				entityRun.AnimationRef.DoReplaceTargetAction(entityRun.AnimationRef.AnimationActionMatchingRef[entityRun.ActionFromSimulation.action]);
				this.ExecuteInternal = (entityTargetAction) => {};
			}
		}
		
		/// <summary>
		/// Execute the specified entity.
		/// </summary>
		/// <param name="entity">Entity.</param>
		public void Execute (FieldPlayer entity) {
			// The delegate is set in Enter, so Execute must not run before Enter.
			this.ExecuteInternal(entity);
		}
		
		/// <summary>
		/// Exit the specified state of entity.
		/// </summary>
		/// <param name="entity">Entity.</param>
		public void Exit (FieldPlayer entity) {
			entity.Steering.Stop();
			// Removes the ball subscription even if the ball event never fired, so a later Enter
			// does not stack a second handler.
			entity.Ball.Unsubscribe(entity.EntityName.GetHashCode());
		}
		
		/// <summary>
		/// Raises the message event.
		/// </summary>
		/// <param name="entity">Entity.</param>
		/// <param name="iMessage">I message.</param>
		public void OnMessage (FieldPlayer entity, EntityMessage iMessage) { }
	}
}
