/*
 * Player driven by a human. It takes the action leader role when kicking, configures the kick
 * animation from the shot parameters, and builds animation event masks with 1u plus its leader and
 * follow bits. On a ball collision it plays a dodge animation and raises a Hit event. Trajectory
 * interception and collision simulation do nothing here.
 */
using UnityEngine;

namespace AI
{
	public class HumanPlayer : Player
	{
		private System.Action onKick;

		#region MonoBehaviour
		protected override void AwakeImplementation()
		{
			base.AwakeImplementation();
		}
		#endregion

		#region Player
		protected override void UpdateImplementation()
		{
		}
		
		public override void Init(Player.PlayerData iData, System.Action<EventInfo> onAnimEvent)
		{
			base.Init (iData, onAnimEvent);
		}

		public override void SetFollowBehavior()
		{

		}

		protected override void OnPlay()
		{
			// Takes the leader bit only when neither team already has a leading actor; otherwise
			// actionActor is 0.
			actionActor = MyTeam.HaveLeadingActor || MyTeam.Opponent.HaveLeadingActor ? 0 : GolEventCtrl.ANIM_BIT_ACTION_LEADER;
		}

		public override void SimulateActionInitialSituation( float duration )
		{
			startRunTime = 0f;
		}
		
		public override void SimulateActionBeforeKick( ShootParam param )
		{
			// Kicking always makes this player the leader and clears followActor, so later event
			// masks carry the leader bit without a follow bit.
			actionActor = GolEventCtrl.ANIM_BIT_ACTION_LEADER;

			AnimationRef.PlayerAnimationRef.SetHitDirection( param.normalized_spin );
			AnimationRef.PlayerAnimationRef.SetHitForce( param.force );
			AnimationRef.PlayerAnimationRef.SetHitFoot( (int)param.footSelected );
			AnimationRef.PlayerAnimationRef.config.interestPoint = Ball.transform.position;
			AnimationRef.PlayerAnimationRef.config.action = SoccerPlayerAnimation.Action.KICK;
			AnimationRef.PlayerAnimationRef.config.interestDirection = param.direction.normalized;
			AnimationRef.PlayerAnimationRef.config.behavior = ActionBehavior.STATIC;
			
			colliderInPelvis.collider.enabled = false;
			followActor = 0;
		}

		public override void InterceptTrajectoryPoint(ref float iTime, ref Vector3 iTrajectoryPoint, ref Vector3 iBallVelocity, ref SimulationResult oBest)
		{
		
		}

		protected override AnimationEventInfo AnimationQueueEventInternal(AnimationEventInfo animationEventInfo)
		{
			// Same layout as the goalkeeper masks, but with 1u and followActor ORed in.
			animationEventInfo.AnimMask = GolEventCtrl.ANIM_BIT_KEEPER_TO_RUN | MyTeam.SenderType | 
				1u | actionActor | followActor;
			animationEventInfo.Actor = this;
			return animationEventInfo;
		}

		protected override AnimationEventInfo AnimationQueuePrepareEventInternal(AnimationEventInfo animationEventInfo)
		{
			animationEventInfo.AnimMask = GolEventCtrl.ANIM_BIT_KEEPER_TO_IDLE | MyTeam.SenderType | 
				1u | actionActor | followActor;
			animationEventInfo.Actor = this;
			return animationEventInfo;
		}

		protected override AnimationEventInfo OnActionFromSimulationInternal()
		{
			uint animMask = GolEventCtrl.ANIM_BIT_EVENT_CREATE_BALL_ACTION_M0 | MyTeam.SenderType |
				1u | actionActor | followActor;
			
			return AnimationRef.AfterPathInfo(animMask, this);
		}

		protected override void OnStop ()
		{
			base.OnStop();
			ChangeState(HumanPlayerStates.HumanPlayerAnimation.ID);
		}

		public override void OnCollisionBallSimulation (ActionType action)
		{
			
		}

		protected override void OnCollisionEnterEvent(Collider collisionInfo)
		{
			ActionType actionType = ActionType.Dodge;
			// Team sender 16u plays a plain dodge and reports Miss; any other team plays a
			// dodge-hit and reports Dodge. Both raise Hit, and the OnCollisionBallSimulation
			// override here ignores the action.
			if( MyTeam.SenderType == 16u )
			{
				AnimationRef.PlayerAnimationRef.DoNowAction(SoccerPlayerAnimation.Action.DODGE);
				actionType = ActionType.Miss;
			}
			else
			{
				AnimationRef.PlayerAnimationRef.DoNowAction(SoccerPlayerAnimation.Action.DODGEHIT);
			}
			FootballGameEvents animControl = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
			animControl.NotifyEventAsHuman(GameEvent.Hit);
			OnCollisionBallSimulation(actionType);
		}
		#endregion
	}
}
