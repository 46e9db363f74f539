/*
 * AI goalkeeper. Init derives the goal area rectangle, the goal half-sizes, the post z range and a
 * side sign from stadium markers, and wires animation callbacks that raise the catch and repel
 * events the keeper states subscribe to. During trajectory simulation the strategy picks an action
 * per point and SelectPointForKeeper tracks a repel point. OnCollisionBallSimulation turns the
 * resulting action into a state change and a game event.
 */
using UnityEngine;

namespace AI
{
	public class GoalkeeperPlayer : Player
	{
		private const float thresholdTuning = 0.67f;

		/// <summary>
		/// Multiplier on the goal half-width and height in BallDirectionInGoal; 1.5 accepts
		/// crossings up to half again beyond the posts and bar.
		/// </summary>
		public float goalRayThreshold = 1.5f;
		private DiveBehavior diveBh;
		private float diveInfo;
		private float goalRayHor;
		private float goalRayVer;
		private Pair<float,float> fieldRange = new Pair<float, float>(0, 0);
		/// <summary>
		/// Goal post z bounds set by Init: first is the larger z, second the smaller; both are 0
		/// before Init.
		/// </summary>
		private Pair<float,float> goalRange = new Pair<float, float>(0, 0);
		private Rect areaGoal = new Rect(0, 0, 10, 10);
		/// <summary>
		/// +1 or -1, set by Init from the sign of the x step from a goal post to its depth marker;
		/// it decides which side of the goal line areaGoal lies on.
		/// </summary>
		private float sign = 1.0f;
		private Vector3 ballPositionForRepel;
		private float ballTimeForRepel;
		private float minimumDistanceToBallForRepel = float.MaxValue;
		/// <summary>
		/// Reusable transform that SelectPointForKeeper positions and rotates as the keeper's local
		/// frame; it is created in AwakeImplementation, so Awake must run first.
		/// </summary>
		private GameObject scratchObject;
		private GoalkeeperSkills skills = new GoalkeeperSkills();

		public float DiveInfo
		{
			get{ return diveInfo; }
			set{ diveInfo = value; }
		}
		
		public GoalkeeperSkills Skills
		{
			get{ return skills; }
		}

		public Vector3 BALL_POSITION_FOR_REPEL
		{
			get{ return ballPositionForRepel ; }
		}

		public float BALL_TME_FOR_REPEL
		{
			get{ return ballTimeForRepel ; }
		}
		
		public float Sign
		{
			get{ return sign; }
		}
		
		public float MapPositionToBall()
		{
			// Example: with posts at z -3.66 and 3.66, a ball at z 10 maps to 3.66 and one at z 1
			// maps to 1.
			return Mathf.Clamp( Ball.transform.position.z ,goalRange.second ,goalRange.first );
		}
		
		public DiveBehavior KeeperDive
		{
			get{ return diveBh; }
		}

		protected override void AwakeImplementation()
		{
			base.AwakeImplementation();
			scratchObject = new GameObject();
		}

		public override void Dispose()
		{
			Destroy(diveBh);
			base.Dispose();
		}

		protected override void OnDestroy ()
		{
			scratchObject = null;
			base.OnDestroy();
		}

		protected override void OnStop()
		{
			diveBh.Stop();
			minimumDistanceToBallForRepel = float.MaxValue;
		}
		
		public override void Init(Player.PlayerData iData, System.Action<EventInfo> onAnimEvent)
		{
			diveBh = gameObject.AddComponent<DiveBehavior>();
			
			base.Init(iData, onAnimEvent);
			sign = Mathf.Sign(MyTeam.StadiumInfo.goalPostDepthBR.position.x-MyTeam.StadiumInfo.goalPostBR.position.x);
			// With sign +1 the rectangle spans x from postX-0.45-GoalArea.x to postX-0.45. With
			// sign -1, Clamp01 gives 0 and it spans postX+0.45 to postX+0.45+GoalArea.x. Either
			// way it sits 0.45 off the post line, on the side opposite the depth marker.
			areaGoal.xMin = MyTeam.StadiumInfo.goalPostBL.position.x-sign*0.45f-Mathf.Clamp01(sign) * MyTeam.StadiumInfo.GoalArea.x;
			areaGoal.yMin = MyTeam.StadiumInfo.goalCenter.position.z-MyTeam.StadiumInfo.GoalArea.y/2;
			areaGoal.width = MyTeam.StadiumInfo.GoalArea.x;
			areaGoal.height = MyTeam.StadiumInfo.GoalArea.y;
			
			// Goal half-sizes: the height of the top-left post above the goal centre, and the z
			// distance from the centre to the bottom-left post.
			goalRayVer = Mathf.Abs( MyTeam.StadiumInfo.goalCenter.position.y-MyTeam.StadiumInfo.goalPostTL.position.y );
		    goalRayHor = Mathf.Abs( MyTeam.StadiumInfo.goalCenter.position.z-MyTeam.StadiumInfo.goalPostBL.position.z ); 
			
			fieldRange.first = MyTeam.StadiumInfo.cornerFlagL.position.z;
			fieldRange.second = MyTeam.StadiumInfo.cornerFlagR.position.z;
			goalRange.first = Mathf.Max( MyTeam.StadiumInfo.goalPostBR.position.z,MyTeam.StadiumInfo.goalPostBL.position.z );
			goalRange.second = Mathf.Min( MyTeam.StadiumInfo.goalPostBR.position.z,MyTeam.StadiumInfo.goalPostBL.position.z );
			
			AnimationRef.BallOnKeeperHand = OnBallInHand;
			AnimationRef.BallRepelledByKeeper = OnKeepRepelBall;
			// Power01 of 0 gives 6 and of 1 gives 25; the value is divided by the ball mass, so 25
			// over a mass of 0.45 is about 55.6.
			float maxPower01 = 6f + FootballManagement.ManagementDataManager.GetInstance().MainPlayer.FootballSkillsWithEquip.Power01 * 19f;
			AnimationRef.PlayerAnimationRef.CatchThreshold = maxPower01/Ball.rigidbody.mass;
			
			gameObject.GetComponent<PlayerRenderersCtrl>().SetSkinned(true);
		}
		
		public void SetAnimationSkillLevel(float skill, Utils.Game.KeeperSkillByBallDistance currentKeeperSkillsByDistance)
		{
			AnimationRef.PlayerAnimationRef.SetSkillLevel(skill, currentKeeperSkillsByDistance);
		}

		void OnKeepRepelBall()
		{
			// The 260u and 132u bits, combined with the team sender bit, form the events that
			// InterceptBall and TendGoal subscribe to for repel and catch.
			onAnimEvent(new AnimationEventInfo(){AnimMask = 260u | MyTeam.SenderType, actionType = SoccerPlayerAnimation.TargetActionType.REPEL, Actor = this});
		}
		
		void OnBallInHand()
		{
			onAnimEvent(new AnimationEventInfo(){AnimMask = 132u | MyTeam.SenderType});
		}
		
		public override void InterceptTrajectoryPoint(ref float iTime, ref Vector3 iTrajectoryPoint, ref Vector3 iBallVelocity, ref SimulationResult oBest)
		{
			Vector3 positionOnFinish;
			Vector2 moveInput;

			ActionType actionType = CurrentStrategy.GoalkeeperTactics(this, ref iTime, ref iTrajectoryPoint, iBallVelocity, out positionOnFinish, out moveInput);
			SetActionresult( ref iTime,ref iTrajectoryPoint,ref iBallVelocity,ref positionOnFinish,ref moveInput,ref oBest,ref actionType );
			SelectPointForKeeper(iTime, iTrajectoryPoint, ref ballPositionForRepel, ref ballTimeForRepel, ref minimumDistanceToBallForRepel);
		}

		public void SelectPointForKeeper(float iTime, Vector3 iTrajectoryPoint, ref Vector3 ballPosition, ref float time, ref float minDistanceForRepel)
		{
			Vector3 alignTo = AnimationRef.PlayerAnimationRef.GetGoalkeeperOrientation();
			Transform scratchTransform = scratchObject.transform;
			scratchTransform.position = AnimationRef.PlayerAnimationRef.transform.position;
			scratchTransform.rotation = Quaternion.LookRotation(alignTo, Vector3.up);

			float distToBallPoint = Mathf.Abs( scratchTransform.position.x-iTrajectoryPoint.x );

			const float HEIGHT = 0.25f;
			// The local z of the point is how far in front of the keeper it lies. Facing +x from
			// the origin, the point (2,1,0.5) has local z 2 > 0.25, so it is taken with an x gap
			// of 2.
			Vector3 diff = scratchTransform.InverseTransformPoint(iTrajectoryPoint);
			if( diff.z > HEIGHT )
			{
				ballPosition = iTrajectoryPoint;
				time = iTime;
				minDistanceForRepel = distToBallPoint;
			}
		}
		
		public bool BallDirectionInGoal()
		{
			return BallDirectionInGoal( Ball.transform.position, Ball.rigidbody.velocity );
		}
		
		/// <summary>
		/// Projects the flat ball heading to the goal-line x and compares the crossing z with the
		/// goal centre, within goalRayThreshold times the goal half-sizes.
		/// </summary>
		public bool BallDirectionInGoal( Vector3 position, Vector3 velocity )
		{
			Vector3 vel = velocity;
			vel.y = 0;
			vel.Normalize();

		    Vector3 P0 = position;
		    Vector3 P1 = position + vel;

			var _xv = P0.z;
			var _yv = P1.z - P0.z;
			var _xi = P1.x - P0.x;
			// Slope of z over x along the flat heading. Zero x movement gives infinity or NaN,
			// which makes the final comparison false. The line runs both ways, so the direction
			// along x is not checked.
			var _m = _yv/_xi;
			// Example: a ball at (10,0.5,2) moving (-5,0,-1) has slope 0.2, so at goal-line x 0
			// the crossing z is 0.2*(0-10)+2 = 0.
			var _yp = _m*(MyTeam.StadiumInfo.goalPostBL.position.x-P0.x) + _xv;
			var _result = _yp - MyTeam.StadiumInfo.goalCenter.position.z;

			return Mathf.Abs( _result )<goalRayHor*goalRayThreshold && position.y<goalRayVer*goalRayThreshold;
		}
		
		public override void OnCollisionBallSimulation(ActionType action)
		{
			FootballGameEvents animControl = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
			// Header, Kick and KeeperTry lead to PutBallBackInPlay and RepelKeeper leads to the
			// RepelKeeper state, each raising Save. StopBall only raises Block, Miss clears the
			// animation action, and other actions do nothing.
			switch( action )
			{
			case ActionType.Header:
			case ActionType.Kick:
			case ActionType.KeeperTry:
				ChangeState(GoalKeeperStates.PutBallBackInPlay.ID);
				animControl.NotifyEventAsCPU(GameEvent.Save);
				break;
			case ActionType.RepelKeeper:
				ChangeState(GoalKeeperStates.RepelKeeper.ID);
				animControl.NotifyEventAsCPU(GameEvent.Save);
				break;
			case ActionType.StopBall:
				animControl.NotifyEventAsCPU(GameEvent.Block);
				break;
			case ActionType.Miss:
				AnimationRef.PlayerAnimationRef.config.action = SoccerPlayerAnimation.Action.NONE;
				break;
			}
		}

		public bool BallInGoalArea()
		{
			return IsInGoalArea(Ball.transform.position);
		}
		
		public float ClampXToGoal( float val )
		{
			// Returns the post x itself, with the post's sign, once |val| reaches |postX|; for
			// example, postX -52.5 with val 60 gives -52.5.
			return Mathf.Abs(val) < Mathf.Abs(MyTeam.StadiumInfo.goalPostBL.position.x) ? val : MyTeam.StadiumInfo.goalPostBL.position.x;
		}
		
		public bool IsInGoalArea( Vector3 pos )
		{
			return areaGoal.Contains( new Vector2(pos.x,pos.z) );
		}

		public override void SimulateActionBeforeKick( ShootParam param )
		{
			base.SimulateActionBeforeKick(param);
		}

		public override void SimulateActionInitialSituation( float duration )
		{
			base.SimulateActionInitialSituation(duration);
		}

		protected override void UpdateImplementation()
		{

		}

		protected override AnimationEventInfo AnimationQueueEventInternal(AnimationEventInfo animationEventInfo)
		{
			// 4u marks the keeper in these masks where HumanPlayer uses 1u, and followActor is not
			// added here.
			animationEventInfo.AnimMask = GolEventCtrl.ANIM_BIT_KEEPER_TO_RUN | MyTeam.SenderType | 
				4u | actionActor;
			animationEventInfo.Actor = this;
			return animationEventInfo;
		}

		protected override AnimationEventInfo AnimationQueuePrepareEventInternal(AnimationEventInfo animationEventInfo)
		{
			animationEventInfo.AnimMask = GolEventCtrl.ANIM_BIT_KEEPER_TO_IDLE | MyTeam.SenderType | 
				4u | actionActor;
			animationEventInfo.Actor = this;
			return animationEventInfo;
		}

		protected override AnimationEventInfo OnActionFromSimulationInternal()
		{
			uint animMask = GolEventCtrl.ANIM_BIT_EVENT_CREATE_BALL_ACTION_M0 | MyTeam.SenderType |
				4u | actionActor;
			return AnimationRef.AfterPathInfo( animMask, this );
		}
	}
}
