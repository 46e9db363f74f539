using UnityEngine;

namespace AI
{
	/// <summary>
	/// Computer-controlled outfield player: the strategy of its team's state decides how it meets
	/// each predicted ball point, and the simulated contact sends it into the matching
	/// PlayerFieldStates state (kick, header, repel or receive).
	/// </summary>
	public class FieldPlayer : Player
	{
		protected override void UpdateImplementation()
		{
		}

		/// <summary>
		/// Offers this player's action at one predicted ball point as a candidate for the team's
		/// best result.
		/// </summary>
		public override void InterceptTrajectoryPoint(ref float iTime, ref Vector3 iTrajectoryPoint, ref Vector3 iBallVelocity, ref SimulationResult oBest)
		{
			Vector3 impulse;
			Vector2 spin;

			ActionType actionType = CurrentStrategy.TrajectoryTactics(this, iTime, ref iTrajectoryPoint, iBallVelocity, out impulse, out spin);
			SetActionresult(ref iTime, ref iTrajectoryPoint, ref iBallVelocity, ref impulse, ref spin, ref oBest, ref actionType);
		}

		/// <summary>
		/// Maps the simulated contact to a field state; a miss or a dodge only clears the animation
		/// action. A teammate of the human player who meets the ball receives it (Receive, or
		/// ReceiveStop when he stops it), as the keeper's contact tells Save or Block.
		/// </summary>
		public override void OnCollisionBallSimulation(ActionType action)
		{
			bool mate = MyTeam.SenderType == AnimationEventFilter.Teammate;
			FootballGameEvents gameEvents = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
			switch( action )
			{
			case ActionType.Kick:
			case ActionType.OneTouch:
				ChangeState(PlayerFieldStates.KickBall.ID);
				if (mate)
					gameEvents.NotifyEventAsCPU(GameEvent.Receive);
				break;
			case ActionType.Header:
			case ActionType.HeaderPass:
				ChangeState(PlayerFieldStates.Header.ID);
				if (mate)
					gameEvents.NotifyEventAsCPU(GameEvent.Receive);
				break;
			case ActionType.RepelKick:
			case ActionType.RepelHeader:
				ChangeState(PlayerFieldStates.RepelFieldPlayer.ID);
				break;
			case ActionType.StopBall:
				ChangeState(PlayerFieldStates.ReceiveBall.ID);
				if (mate)
					gameEvents.NotifyEventAsCPU(GameEvent.ReceiveStop);
				break;
			default:
				AnimationRef.PlayerAnimationRef.config.action = SoccerPlayerAnimation.Action.NONE;
				break;
			}
		}

		/// <summary>
		/// A stopped player waits, as a stopped human player falls back to his animation state: the
		/// state he was in is left, so a chase that never met the ball stops listening to it.
		/// </summary>
		protected override void OnStop()
		{
			ChangeState(PlayerFieldStates.Waiting.ID);
		}

		protected override AnimationEventInfo AnimationQueueEventInternal(AnimationEventInfo animationEventInfo)
		{
			// Mask bit 2 marks a field player, as 4 marks the keeper and 1 the human player.
			animationEventInfo.AnimMask = GolEventCtrl.ANIM_BIT_KEEPER_TO_RUN | MyTeam.SenderType |
				2u | actionActor | followActor;
			animationEventInfo.Actor = this;
			return animationEventInfo;
		}

		protected override AnimationEventInfo AnimationQueuePrepareEventInternal(AnimationEventInfo animationEventInfo)
		{
			animationEventInfo.AnimMask = GolEventCtrl.ANIM_BIT_KEEPER_TO_IDLE | MyTeam.SenderType |
				2u | actionActor | followActor;
			animationEventInfo.Actor = this;
			return animationEventInfo;
		}

		protected override AnimationEventInfo OnActionFromSimulationInternal()
		{
			uint animMask = GolEventCtrl.ANIM_BIT_EVENT_CREATE_BALL_ACTION_M0 | MyTeam.SenderType |
				2u | actionActor | followActor;
			return AnimationRef.AfterPathInfo(animMask, this);
		}
	}
}
