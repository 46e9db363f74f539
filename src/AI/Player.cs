/*
 * Common base for AI soccer players, built as a Unity component on top of Entity. Init wires a
 * player up once. It takes the statistics, adds PlayerAnimation and SteeringBehaviors components,
 * hooks the pelvis collider and animation queue events, and stores the team, ball and strategy
 * table keyed by team state. SetActionresult and SetResult keep, in a shared SimulationResult,
 * whichever player is nearest an intercept point. SetLeadingActor then asks the current strategy
 * for direction and spin, predicts the ball's path and sets the actionActor and followActor masks.
 * Play and Stop toggle the component, and Dispose removes the added components and event
 * subscriptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace AI
{
    [Serializable]
    public abstract class Player : Entity , System.Collections.IComparer , IComparer<Player>, IComparable<Player>
    {
        /// <summary>
        /// Multiplier on the header speed in SetLeadingActor: 0.8 turns a speed of 12 into 9.6.
        /// </summary>
        private const float speedReductionForHeader = 0.8f;
        private const int followActivationRangeDefault = 4;
        /// <summary>
        /// SetLeaderFiled writes 512 into actionActor when not following, or 8192 into followActor
        /// when following, and zeroes the other field.
        /// </summary>
        private const uint steeringDisableMask = 512;
        private const uint redirectToGoalkeeperMask = 8192;
        
        private BallForcesSystem ball;
        private SkeletonColliderUtils skeletonColliderUtils;
        [SerializeField] private PlayerStatistics stat;
        private SteeringBehaviors steering;
        private SoccerTeam myTeam;

        public float turningFactor = 0.05f;

        private PlayerAnimation animationRef;
        [SerializeField] private Dictionary<int, Strategy> playerStrategy = new Dictionary<int, Strategy>();

        [SerializeField] private KickComponetCalculator kickCalculator = new KickComponetCalculator();

        protected ColliderEventDispatcher colliderInPelvis;

        /// <summary>
        /// Default kick error radius. Init replaces it with PlayerData.iErrorRadius.
        /// </summary>
        private float maxErrorRadius = 1.5f;
        private bool notInBarrier = true;
        /// <summary>
        /// Play resets this to 4. SetForceFollowBehavior raises it to float.MaxValue until the next
        /// Play.
        /// </summary>
        [SerializeField] private float followActivationRange = followActivationRangeDefault;
        protected float startRunTime;
        
        [SerializeField] protected SimulationResult actionFromSimulation;
        /// <summary>
        /// Only written, as the target of the first out argument of the strategy tactics calls in
        /// SetLeadingActor.
        /// </summary>
        private Vector3 zero = Vector3.zero;

        protected Action<EventInfo> onAnimEvent;
        protected uint actionActor;
        protected uint followActor;

        public bool NotInBarrier
        {
            get
            {
                return notInBarrier;
            }
            set
            {
                notInBarrier = value;
            }
        }

        public float MaxKickErrorRadius
        {
            get
            {
                return maxErrorRadius;
            }
        }

        public float FollowActivationRange
        {
            get
            {
                return followActivationRange;
            }
        }
        /// <summary>
        /// Turning time grows linearly with the angle to the target direction. A 90 degree turn
        /// with turningFactor 0.05 takes 90 / 180 × 0.05 = 0.025.
        /// </summary>
        public float GetTurningTime(Vector3 direction)
        {
            return Vector3.Angle(transform.forward, direction) / 180.0f * turningFactor;
        }

        /// <summary>
        /// The flag is set before the subclass hook runs, so the hook already sees notInBarrier as
        /// true.
        /// </summary>
        public void SetSkinnigOff()
        {
            notInBarrier = true;
            SetSkinnigOffInternal();
        }
        public virtual void SetSkinnigOffInternal()
        {
        }
        public abstract void InterceptTrajectoryPoint(ref float iTime, ref Vector3 iTrajectoryPoint, ref Vector3 iBallVelocity, ref SimulationResult oBest);


        public ColliderEventDispatcher ColliderInPelvis
        {
            get
            {
                return colliderInPelvis;
            }
        }

        public KickComponetCalculator KickCalculator
        {
            get
            {
                return kickCalculator;
            }
        }

        /// <summary>
        /// Filters a candidate before SetResult. Miss is always dropped, and Dodge is dropped while
        /// this player's team is attacking. Every other action goes on to the nearest-player
        /// comparison.
        /// </summary>
        public void SetActionresult(ref float iTime, ref Vector3 iTrajectoryPoint, ref Vector3 iBallVelocity,
                                                                ref Vector3 iDirectionAction, ref Vector2 iSpinAction, ref SimulationResult oBest, ref ActionType res)
        {
            if ( res != ActionType.Miss )
            {
                if ( myTeam.CurrentStateID != SoccerTeamStates.Attacking.ID || res != ActionType.Dodge )
                    SetResult(ref iTime, ref res, ref iTrajectoryPoint, ref iBallVelocity, ref iDirectionAction, ref iSpinAction , ref oBest);
            }
        }
        

        public void SetResult(ref float iTime, ref ActionType res, ref Vector3 iTrajectoryPoint, ref Vector3 iBallVelocity,
        ref Vector3 iDirectionAction , ref Vector2 iSpinAction , ref SimulationResult oRes)
        {
            // Takes the slot when it is empty, or when a player with a different EntityName holds
            // it and this player is strictly closer to the trajectory point. Squared distances
            // keep the same order without a square root. An entry held under the same EntityName
            // is never replaced, so that player's first recorded point stands, and on equal
            // distances the holder keeps the slot.
            bool setIfBetterInterceptPoint = oRes.playerRef == null || ( EntityName != oRes.playerRef.EntityName && ( ( iTrajectoryPoint - transform.position ).sqrMagnitude < ( iTrajectoryPoint - oRes.playerRef.transform.position ).sqrMagnitude ) );
            
            if ( setIfBetterInterceptPoint )
            {
                oRes.playerRef = this;
                oRes.action = res;
                oRes.time = iTime;
                oRes.interceptPoint = iTrajectoryPoint;
                oRes.actionDirection = iDirectionAction;
                oRes.actionSpin = iSpinAction;
                oRes.velocity = iBallVelocity;
            }
        }

        /// <summary>
        /// Feeds the chosen direction, spin and intercept point, together with the global external
        /// force, into the shared PredictBallTrajectory component.
        /// </summary>
        private void SetPrediction(SimulationResult value)
        {
            var oPredict = GameplayComponents.Instance.GetObjectComponent<PredictBallTrajectory>(StaticConf.GameComponentsID.PredictBallTrajectory);

            oPredict.PredictAIShoot(value.actionDirection, value.actionSpin, Vector3.zero, Vector3.zero,
                                                   value.interceptPoint, GameplayComponents.Instance.GetObjectComponent<GlobalEnvironmentSettings>( StaticConf.GameComponentsID.GlobalEnvironmentSettings).externalForce);
        }

        private void SetLeaderFiled(SimulationResult value,bool follow,ref bool result)
        {
            // Following clears actionActor and sets followActor to 8192. Otherwise actionActor
            // gets 512 and followActor is cleared. The result flag is set to true in both cases.
            actionActor = follow ? 0 : steeringDisableMask;
            followActor = follow ? redirectToGoalkeeperMask : 0;

            result = true;
        }

        public bool SetLeadingActor(SimulationResult value)
        {
            return SetLeadingActor(value, false);
        }

        /// <summary>
        /// Both masks are cleared first, so an action type with no case below, such as Miss or Run,
        /// returns false with both masks zero. SimulationResult is a reference type (Stop assigns
        /// null to it), so the direction and spin written through out arguments change the caller's
        /// object.
        /// </summary>
        public bool SetLeadingActor(SimulationResult value, bool follow)
        {
            actionActor = 0;
            followActor = 0;

            bool result = false;

            switch ( value.action )
            {                
                case ActionType.Kick:
                case ActionType.OneTouch:
                case ActionType.RepelKick:
                    {
                        // Kick types ask the strategy for direction and spin toward the intercept
                        // point, then predict the trajectory, then set the masks.
                        CurrentStrategy.GetKickTactics(this, value.interceptPoint, out zero, out value.actionDirection,out value.actionSpin);
                        SetPrediction(value);
                        SetLeaderFiled(value, follow, ref result);
                    }
                    break;
                
                case ActionType.Header:
                case ActionType.RepelHeader:
                    {
                        // Header speed uses only the horizontal ball velocity, raised to at least
                        // Stat.Power and scaled by 0.8. A horizontal velocity of (6, 0, 8) has
                        // magnitude 10, so with Power 12 the header speed is 12 × 0.8 = 9.6.
                        Vector3 ballVelocity = value.velocity;
                        ballVelocity.y = 0;

                        CurrentStrategy.GetHeaderTactics(this,value.interceptPoint, Mathf.Max(ballVelocity.magnitude, Stat.Power) * speedReductionForHeader, out zero, out value.actionDirection, out value.actionSpin);
                        SetPrediction(value);
                        SetLeaderFiled(value, follow, ref result);
                    }
                    break;

                // A header pass gets direction and spin from the strategy, but no trajectory
                // prediction is made.
                case ActionType.HeaderPass:
                    {
                        CurrentStrategy.GetHeaderPass(this, value.interceptPoint, out value.actionDirection, out value.actionSpin);
                        SetLeaderFiled(value, follow, ref result);
                    }
                    break;

                // These actions need no direction or spin, only the masks.
                case ActionType.KeeperTry:
                case ActionType.StopBall:
                case ActionType.Dodge:
                    {                       
                        SetLeaderFiled(value, follow, ref result);
                    }
                    break;
            } 
            
            return result;
        }

        public SimulationResult ActionFromSimulation
        {
            get
            {
                return actionFromSimulation;
            }
            set
            {
                actionFromSimulation = value;
            }
        }

        public AnimationEventInfo TargetActionEventData
        {
            get
            {
                return OnActionFromSimulationInternal();
            }
        }

        public PlayerAnimation AnimationRef
        {
            get
            {
                return animationRef;
            }
        }

        /// <summary>
        /// Drops the team and ball references when the object is destroyed. The components that
        /// Init added are removed by Dispose.
        /// </summary>
        protected override void OnDestroy()
        {
            myTeam = null;
            ball = null;
        }

        public float SteeringStartTime { get { return startRunTime; } }

        /// <summary>
        /// Destroys the PlayerAnimation and SteeringBehaviors components that Init added and
        /// unsubscribes the pelvis collider handlers, so the dispatcher stops calling into this
        /// player. Afterwards Stop and the animation methods throw NullReferenceException, because
        /// both references are null.
        /// </summary>
        public override void Dispose()
        {
            Destroy(animationRef);
            Destroy(steering);

            steering = null;
            animationRef = null;

            if (colliderInPelvis != null)
            {
                colliderInPelvis.OnTriggerEnterEvent -= OnTriggerEnterEvent;
                colliderInPelvis.OnCollisionEnterEvent -= OnCollisionEnterEvent;
            }

            colliderInPelvis = null;
        }

        public BallForcesSystem Ball
        {
            get
            {
                return ball;
            }
        }

        /// <summary>
        /// Default follow behaviour enters the field player's ChaseBall state. Subclasses can
        /// override it.
        /// </summary>
        public virtual void SetFollowBehavior()
        {
            ChangeState(PlayerFieldStates.ChaseBall.ID);
        }

        public PlayerStatistics Stat
        {
            get
            {
                return stat;
            }
        }
        public SkeletonColliderUtils SkeletonCollider
        {
            get
            {
                return skeletonColliderUtils;
            }
        }
        
        /// <summary>
        /// Looks up the strategy by the team's current state ID. Init must have set myTeam, and the
        /// strategy table must hold an entry for every state the team can enter, or this throws
        /// KeyNotFoundException.
        /// </summary>
        public Strategy CurrentStrategy
        {
            get
            {
                return playerStrategy[myTeam.CurrentStateID];
            }
        }
        public SoccerTeam MyTeam
        {
            get
            {
                return myTeam;
            }
        }

        public SteeringBehaviors Steering
        {
            get
            {
                return steering;
            }
        }
        
        protected override void AwakeImplementation()
        {
            
        }

        /// <summary>
        /// Re-enables the component and restores the default follow range, which undoes
        /// SetForceFollowBehavior, then runs the OnPlay hook.
        /// </summary>
        public void Play()
        {
            enabled = true;
            followActivationRange = followActivationRangeDefault;
            OnPlay();
        }

        public virtual void SetSkinningAndAnimationOn()
        {
            
        }

        /// <summary>
        /// Disables the player, forgets the simulated action, halts steering and sets the animation
        /// action to NONE, then runs OnStop. It needs the steering and animation components that
        /// Init creates.
        /// </summary>
        public void Stop()
        {
            enabled = false;
            actionFromSimulation = null;
            steering.Stop();
            AnimationRef.PlayerAnimationRef.config.action = SoccerPlayerAnimation.Action.NONE;
            OnStop();
        }

        protected virtual void OnStop()
        {
            
        }

        protected virtual void OnPlay()
        {
            
        }

        /// <summary>
        /// Must run only once per player. Each call adds new PlayerAnimation and SteeringBehaviors
        /// components, and a second call makes InitCollisionHandler's Dictionary.Add throw
        /// ArgumentException for the existing Ball key. The object must already carry an
        /// AnimationQueue, whose handlers are set directly below, and the components that
        /// PlayerAnimation.Init reads.
        /// </summary>
        public virtual void Init(PlayerData iData, Action<EventInfo> iOnAnimEvent )
        {
            stat = iData.iPlayerStat;
            skeletonColliderUtils = gameObject.GetComponent<SkeletonColliderUtils>();

            animationRef = gameObject.AddComponent<PlayerAnimation>();
            animationRef.Init();

            maxErrorRadius = iData.iErrorRadius;

            //Get collision Info
            colliderInPelvis = FindTools.GetComponentInChildrenEvenIfInactive<ColliderEventDispatcher>(gameObject.transform);
            if(colliderInPelvis != null)
            {
                //CollideHandler
                colliderInPelvis.OnTriggerEnterEvent += OnTriggerEnterEvent;
                colliderInPelvis.OnCollisionEnterEvent += OnCollisionEnterEvent;
            }

            // stat must already be set here, because the steering speed is taken from
            // stat.MaxSpeed.
            steering = gameObject.AddComponent<SteeringBehaviors>();
            steering.Speed = stat.MaxSpeed;

            steering.Delay = iData.iMoveDelay;
            steering.AccelerationCurve = iData.acceleration;
            steering.CalculateSpaceDisplace();

            steering.Stop();
          
            EntityName = iData.iName;
            ball = iData.iBall;
            
            //Init Conf
            Init(iData.iConf);

            myTeam = iData.iTeam;
            playerStrategy = iData.iPlayerStrategy;            

            AnimationQueue animationQueue = gameObject.GetComponent<AnimationQueue>();            
            // Animation queue events pass through this player, which transforms them with the
            // abstract Internal methods before handing them to iOnAnimEvent.
            animationQueue.OnEvent = AnimationQueueEvent;
            animationQueue.OnEventPrepare = AnimationQueuePrepareEvent;
            onAnimEvent = iOnAnimEvent;            
            InitCollisionHandler();
        }

        /// <summary>
        /// Straight-line distance, not squared.
        /// </summary>
        public float DistanceFromBall()
        {
            return (transform.position - ball.transform.position).magnitude;
        }

        public int Compare(object x, object y)
        {
            return Compare((Player)x, (Player)y);
        }

        /// <summary>
        /// Defers to Entity's CompareTo, so sorting players follows the same order as entities.
        /// </summary>
        public int Compare(Player x, Player y)
        {
            return x.CompareTo(y);
        }

        public int CompareTo(Player other)
        {
            return base.CompareTo(other);
        }


        public void SetFollowActor()
        {
            followActor = redirectToGoalkeeperMask;
            actionActor = 0;
        }

        /// <summary>
        /// Makes the follow range unlimited until Play restores the default of 4.
        /// </summary>
        public void SetForceFollowBehavior()
        {
            followActivationRange = float.MaxValue;
        }
        
        /// <summary>
        /// Trigger events from the pelvis collider do nothing in this class.
        /// </summary>
        protected override void OnTriggerEnterEvent(Collider collisionInfo)
        {
        }

        private void InitCollisionHandler()
        {
            collisionHandler.Add("Ball", OnCollisionBall);
            triggerHandler.Add("Ball", OnTriggerBall);
        }
        /// <summary>
        /// Routes collisions by the other object's tag and ignores tags with no registered handler.
        /// Init registers only Ball, which goes to OnCollisionBall.
        /// </summary>
        protected override void OnCollisionEnterEvent(Collider collisionInfo)
        {
            Action<Collider> handler = null;
            if ( collisionHandler.TryGetValue(collisionInfo.gameObject.tag, out handler) )
                handler(collisionInfo);
        }
        
        public void StartAnimationTimeline()
        {
            animationRef.StartTimeline();
        }


        public void StopAnimationTimeline()
        {
            animationRef.StopTimeline();
        }

        public void PauseAnimation(bool iOnOff)
        {
            animationRef.SetPause(iOnOff);
        }

        public void StartAnimation()
        {
            animationRef.PlayAnimation();
        }

        public void StopAnimation()
        {
            animationRef.StopAnimation();
        }
       
        public void ResetPose()
        {
            animationRef.ResetPose();
        }

        /// <summary>
        /// Clears the animation action and both masks before a kick. Subclasses build on this.
        /// </summary>
        public virtual void SimulateActionBeforeKick(ShootParam param)
        {                       
            animationRef.PlayerAnimationRef.config.action = SoccerPlayerAnimation.Action.NONE;
            actionActor = 0;
            followActor = 0;
        }

        /// <summary>
        /// Calls the callback supplied to Init with the subclass's transformed event info. Nothing
        /// happens if no callback was given.
        /// </summary>
        public void AnimationQueueEvent(AnimationEventInfo animationEventInfo)
        {
            if ( onAnimEvent != null )
                onAnimEvent(AnimationQueueEventInternal(animationEventInfo));
        }

        public void AnimationQueuePrepareEvent(AnimationEventInfo animationEventInfo)
        {
            if ( onAnimEvent != null )
                onAnimEvent(AnimationQueuePrepareEventInternal(animationEventInfo));
        }

        public virtual void SimulateActionInitialSituation(float duration)
        {
            animationRef.PlayerAnimationRef.config.action = SoccerPlayerAnimation.Action.NONE;
        }

        /// <summary>
        /// Resets the value exposed as SteeringStartTime to zero.
        /// </summary>
        public void StopSimulateActionInitialSituation()
        {
            startRunTime = 0;
        }

        protected abstract AnimationEventInfo AnimationQueueEventInternal(AnimationEventInfo animationEventInfo);
        protected abstract AnimationEventInfo AnimationQueuePrepareEventInternal(AnimationEventInfo animationEventInfo);
        protected abstract AnimationEventInfo OnActionFromSimulationInternal();
        public abstract void OnCollisionBallSimulation(ActionType action);

        /// <summary>
        /// Everything Init needs, passed in as one value.
        /// </summary>
        public struct PlayerData
        {
            public EntityConf                    iConf;
            public PlayerStatistics              iPlayerStat;
            public Dictionary<int, Strategy>     iPlayerStrategy;
            public string                        iName;
            public SoccerTeam                    iTeam;
            public BallForcesSystem              iBall;
            public float                         iSpeedReduction;
            public float                         iMoveDelay;            
            public float                         iErrorRadius;
            public AnimationCurve                acceleration;
        };

        public float distInitialSituation = 30;

        private Dictionary<string, Action<Collider>> collisionHandler = new Dictionary<string, Action<Collider>>();
        private Dictionary<string, Action<Collider>> triggerHandler = new Dictionary<string, Action<Collider>>();
        protected virtual void OnCollisionBall(Collider collisionInfo)
        {
        }

        protected virtual void OnTriggerBall(Collider collisionInfo)
        {
        }

    }


}
