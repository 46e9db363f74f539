/*
 * Drives one side of a match: a team entity that owns a goalkeeper and an array of field players
 * and passes team-level commands down to them. Init first builds the team FSM through Entity.Init,
 * then adds goalkeeper and field-player components to the given GameObjects, and ends by entering
 * PrepareForKickOff. Interception queries pass one shared SimulationResult by ref to each eligible
 * player. The chosen result is then written into PlayerClosestToBall, whose animation config is
 * filled in and whose state is changed. The haveLeadingActor flag is cleared at the start of each
 * simulated kick and latched by the results that follow.
 */
using System;
using System.Collections;
using UnityEngine;
using IDisposable = System.IDisposable;

namespace AI
{
    public class SoccerTeam : Entity
    {
        /// <summary>
        /// Set to 8 here; SoccerTeamWithHumanPlayer overwrites it with 16 at the end of its Init.
        /// </summary>
        protected uint senderType = 8u;
        private const float goalLengthBase = 7.5f;
        static readonly string playerSuffix = "Player";
        static readonly string goalkeeperSuffix = "Goalkepper";

        public uint SenderType { get { return senderType; } }

        private SoccerTeam opponent;
        private Stadium.Info stadiumInfo;
        private StadiumBorders stadiumBorders;
        protected BallForcesSystem ball;
        private BallPrediction ballPrediction;

        private Player[] players;
        private GoalkeeperPlayer goalkeeper;

        private Player receivingPlayer;
        private Player playerClosestToBall;
        private Player controllingPlayer;
        private Player playerClosestToOppenentGoal;
        private MatchDataConverter.FootballTeamSkillData skills;
        public int schemaType;
        //AI behavior var
        [SerializeField]
        private float waitMax = 0.74f;
        [SerializeField]
        private float waitMin = 0.57f;

        public Player ReceivingPlayer {
            get { return receivingPlayer; }
            set{ receivingPlayer = value;}
        }

        public Player PlayerClosestToBall {
            get { return playerClosestToBall; }
            set{ playerClosestToBall = value;}
        }

        public Player ControllingPlayer {
            get { return controllingPlayer; }
            set{ controllingPlayer = value;}
        }

        public Player PlayerClosestToOppenentGoal {
            get { return playerClosestToOppenentGoal; }
            set{ playerClosestToOppenentGoal = value;}
        }

        public Player[] Players {
            get { return players;}
        }

        public GoalkeeperPlayer Goalkeeper {
            get{return goalkeeper;}
        }

        public MatchDataConverter.FootballTeamSkillData Skills { get { return skills; } }

        public Stadium.Info StadiumInfo { get { return stadiumInfo; } }

        public StadiumBorders StadiumBorder { get { return stadiumBorders; } }

        public SoccerTeam Opponent { get { return opponent; } }

        public BallForcesSystem Ball { get { return ball; } }

        public BallPrediction BallPred { get { return ballPrediction; } }

        #region IDispose
        override public void Dispose ()
        {
            // Each field player is disposed, then its component is destroyed and its slot cleared;
            // the goalkeeper follows the same steps. Calling this before Init throws, because
            // players is still null.
            for (int i=0; i<players.Length; i++) {
                players[i].Dispose ();
                UnityEngine.Object.Destroy (players [i]);
                players [i] = null;
            }
            goalkeeper.Dispose ();
            UnityEngine.Object.Destroy (goalkeeper);
            goalkeeper = null;
            ball = null;
            ballPrediction = null;
            stadiumInfo = null;
            opponent = null;
            stadiumBorders = null;
        }
        #endregion
        public virtual void SimulateActionBeforeKick( ShootParam param )
        {
            // Clearing the flag here begins a new kick, so the latch in SetSimulationResult tracks
            // only the results produced for this kick.
            haveLeadingActor = false;
            for (int i=0; i<players.Length; i++) {
                players [i].SimulateActionBeforeKick (param);
            }
            goalkeeper.SimulateActionBeforeKick (param);
        }

        public virtual void SimulateActionInitialSituation (float duration)
        {
            for (int i=0; i<players.Length; i++) {
                // Inactive field players are skipped, but the goalkeeper call below runs whatever
                // its active state.
                if (players [i].gameObject.activeSelf) {
                    players [i].SimulateActionInitialSituation (duration);
                }
            }
            goalkeeper.SimulateActionInitialSituation (duration);
        }

        public virtual void StopSimulateActionInitialSituation ()
        {
            enabled = false;
            for (int i=0; i<players.Length; i++) {    
                if (players [i].gameObject.activeSelf) {
                    players [i].StopSimulateActionInitialSituation ();
                }
            }
            goalkeeper.StopSimulateActionInitialSituation ();
        }

        public bool HavePlayerActive {
            get{ return HaveKeeperActive || HaveFieldPlayerActive; }
        }
        public bool HaveKeeperActive {
            get{ return goalkeeper.gameObject.activeSelf; }
        }
        /// <summary>
        /// ORs the active flag of every field player, so it returns false when the array is empty
        /// or when every player's GameObject is inactive.
        /// </summary>
        public bool HaveFieldPlayerActive {
            get {
                var result = false;
                for (int i=0; i<players.Length; i++) {
                    result = result || players [i].gameObject.activeSelf;
                }
                return result;
            }
        }

        public void SetSkinnigOff ()
        {
            for (int i=0; i<players.Length; i++) {
                players [i].SetSkinnigOff ();
            }
        }

        #region Init
        public virtual void Init (EntityConf iConf,TeamInfo info, BallForcesSystem iBall, SoccerTeam iOpponent, Action<EventInfo> onAnimEvent)
        {
            // Order matters: the base Init creates the FSM and registers the team, then the ball
            // and stadium fields are set so that the goalkeeper and players built next receive the
            // same ball reference. InitPlayers ends with the first state change.
            Init (iConf);
            opponent = iOpponent;
            stadiumInfo = info.stadiumSide;
            stadiumBorders = info.stadiumBorders;
            skills = info.skills;
            ball = iBall;
            InitGoalkeeper (info.goalkeeper, info.accelerationCurve, info, onAnimEvent);
            InitPlayers (info.playerGameObject, info.accelerationCurve, info, onAnimEvent);

        }
        #endregion

        public virtual void Play ()
        {
            // Enabling the component resumes FixedUpdate and so the team FSM; Stop reverses this.
            enabled = true;
            for (int i=0; i<players.Length; i++) {
                if(players[i].gameObject.activeSelf){
                    players [i].Play ();
                }
            }
            goalkeeper.Play ();
        }

        public virtual void Stop ()
        {
            enabled = false;
            for (int i=0; i<players.Length; i++) {
                if(players[i].gameObject.activeSelf){
                    players [i].Stop ();
                }
            }
            goalkeeper.Stop ();
        }

        public virtual void PauseAnimation ( bool iOnOff )
        {
            for (int i=0; i<players.Length; i++) {
                players [i].PauseAnimation ( iOnOff );
            }
            goalkeeper.PauseAnimation ( iOnOff );
        }

        public virtual void StartAIAnimationsTimeline ()
        {
            for (int i=0; i<players.Length; i++) {
                players [i].StartAnimationTimeline ();
            }
            goalkeeper.StartAnimationTimeline ();
        }

        public virtual void StopAIAnimationsTimeline ()
        {

            for (int i=0; i<players.Length; i++) {
                players [i].StopAnimationTimeline ();
            }
            goalkeeper.StopAnimationTimeline ();
        }

        public virtual void StartAIAnimations ()
        {
            // Only the goalkeeper is started here, while StopAIAnimations below stops the field
            // players as well.
            goalkeeper.StartAnimation();
        }

        public virtual void StopAIAnimations ()
        {
            for (int i=0; i<players.Length; i++) {
                players [i].StopAnimation ();
            }
            goalkeeper.StopAnimation ();

        }

        public virtual void ResetPosePlayer ()
        {
            for (int i=0; i<players.Length; i++) {
                players [i].ResetPose ();
            }
            goalkeeper.ResetPose ();
        }

        #region Messages
        public void SendMessageToTeamMates(EntityMessage iMessage)
        {
            for (int i=0; i<players.Length; i++) {
                // Only field players receive the message: the goalkeeper isn't in the players
                // array, and the sender is skipped by comparing name-hash IDs.
                if(players[i].ID != iMessage.Sender.ID)
                {
                    EntityManager.SendMessage(players[i].ID,iMessage);
                }
            }
        }

        #endregion

        public virtual void ActivateFollowOnPlayer ()
        {
            for (int i=0; i<players.Length; i++) {
                if (players [i].gameObject.activeSelf) {
                    players [i].SetFollowBehavior ();
                }
            }
        }

        #region AI behavior

        protected override void AwakeImplementation ()
        {
        }

        public bool HaveControl ()
        {
            return ControllingPlayer != null; 
        }

        public bool IsAttacking()
        {
            return CurrentStateID == SoccerTeamStates.Attacking.ID;
        }

        public void CheckClosestToBall (ref float iTime, ref Vector3 iTrajectoryPoint, ref Vector3 iBallVelocity, ref SimulationResult oBest)
        {
            // The shared result is cleared first, so if no active, non-barrier player fills it in,
            // playerRef is still null when this returns and callers must check for that.
            oBest.playerRef = null;
            for (int i=0; i<players.Length; i++) {
                // Every eligible player gets the same oBest by ref, so each call can compare
                // against the best result left by the players checked before it.
                if (players [i].gameObject.activeSelf && players [i].NotInBarrier) {
                    players [i].InterceptTrajectoryPoint (ref iTime, ref iTrajectoryPoint, ref iBallVelocity, ref oBest);
                }
            }
        }

        public void GoalkeeperPredict (ref float iTime, ref Vector3 iTrajectoryPoint, ref Vector3 iBallVelocity, ref SimulationResult oBest)
        {
            oBest.playerRef = null;
            if (goalkeeper.gameObject.activeSelf) {
                goalkeeper.InterceptTrajectoryPoint (ref iTime, ref iTrajectoryPoint, ref iBallVelocity, ref oBest);
            }
        }

        public virtual Player GetNearestTo (Vector3 point, params Player[] iPlayerToAvoid)
        {
            var minDistance = float.MaxValue;
            Player nearestPlayer = null;
            for (int i = 0; i < players.Length; i++) {
                var currentDistance = (players [i].transform.position- point).sqrMagnitude;
                // A player is excluded when any non-null entry in the avoid list has the same
                // EntityName. A null avoid array excludes no one.
                var pass = iPlayerToAvoid == null || !Array.Exists (iPlayerToAvoid, (elem) => {
                    return elem != null && elem.EntityName == players [i].EntityName;
                });
                // Squared distances keep the ordering without a square root. Strict less-than
                // keeps the earlier player on a tie: distances 3 and 3 give 9 and 9, so index 0
                // wins. If every player is inactive, in the barrier or excluded, the result is
                // null.
                if (players [i].gameObject.activeSelf && players [i].NotInBarrier && pass && currentDistance < minDistance && players [i].NotInBarrier) {
                    minDistance = currentDistance;
                    nearestPlayer = players [i];
                }
            }
            return nearestPlayer;
        }

        public Player GetNearestTo (Vector3 point)
        {
            // A null literal for a params array is passed as a null array, which the check in the
            // overload above treats as "avoid nobody".
            return GetNearestTo (point, null);
        }

        /// <summary>
        /// Writes into PlayerClosestToBall, so it must run after SetSimulationResult has assigned
        /// that property. The simulated action is mapped through the player's
        /// AnimationActionMatchingRef into an animation action.
        /// </summary>
        private void SetAnimationConf (SimulationResult simulationResult)
        {
            PlayerClosestToBall.AnimationRef.PlayerAnimationRef.config.interestPoint = simulationResult.interceptPoint;
            PlayerClosestToBall.AnimationRef.PlayerAnimationRef.config.action = PlayerClosestToBall.AnimationRef.AnimationActionMatchingRef[simulationResult.action];
            PlayerClosestToBall.AnimationRef.PlayerAnimationRef.config.interestDirection = simulationResult.actionDirection.normalized;
            PlayerClosestToBall.AnimationRef.PlayerAnimationRef.config.inTime = simulationResult.time;
            PlayerClosestToBall.AnimationRef.PlayerAnimationRef.config.movement = ActionMovement.AUTOMATIC;
            PlayerClosestToBall.AnimationRef.PlayerAnimationRef.config.behavior = ActionBehavior.STATIC;
        }

        public void SetBarrierAction ()
        {
            for (int i=0; i<players.Length; i++) {                
                // Only players standing in the barrier (NotInBarrier false) get a jump.
                if (!players [i].NotInBarrier) {
                    // Each barrier player gets its own random delay between waitMin and waitMax
                    // (0.57 to 0.74 s by default), so the wall doesn't jump in perfect unison.
                    StartCoroutine (WallJump (UnityEngine.Random.Range (waitMin, waitMax), players [i]));
                }
            }
        }

        private IEnumerator WallJump (float iWaitSecond,Player iPlayer)
        {
            yield return new WaitForSeconds (iWaitSecond);
            // Runs after the delay. The action and behavior are set before DynamicConfiguration is
            // called, so the configuration applies to the wall-jump values.
            iPlayer.AnimationRef.PlayerAnimationRef.config.action = SoccerPlayerAnimation.Action.WALLJUMP;
            iPlayer.AnimationRef.PlayerAnimationRef.config.behavior = ActionBehavior.DYNAMIC;
            iPlayer.AnimationRef.PlayerAnimationRef.DynamicConfiguration ();
            iPlayer.SetSkinningAndAnimationOn();
        }

        /// <summary>
        /// Set by the first result in a kick for which SetLeadingActor returns true, and kept until
        /// SimulateActionBeforeKick clears it.
        /// </summary>
        private bool haveLeadingActor = false;
        protected virtual void SetSimulationResult (SimulationResult simulationResult)
        {
            PlayerClosestToBall = simulationResult.playerRef;
            // Because || short-circuits, once the flag is true, later results in the same kick
            // don't call SetLeadingActor at all.
            haveLeadingActor = (haveLeadingActor || PlayerClosestToBall.SetLeadingActor (simulationResult));
            PlayerClosestToBall.ActionFromSimulation = simulationResult;
            SetAnimationConf (simulationResult);
        }

        public bool HaveLeadingActor{
            get { return haveLeadingActor;}
        }

        public void SetGoalkeeperBehavior (SimulationResult simulationResult)
        {
            SetSimulationResult (simulationResult);
            // The goalkeeper path uses the same result bookkeeping as field players but moves the
            // chosen player into TendGoal.
            PlayerClosestToBall.ChangeState (GoalKeeperStates.TendGoal.ID);
        }

        public void EnablePlayerColliders ()
        {
            for (int i=0; i<players.Length; i++) {
                // The "Detect Raycast" layer makes the pelvis colliders visible to raycasts again;
                // DisablePlayerColliders moves them to "Ignore Raycast".
                players [i].ColliderInPelvis.COLLISION_VALUE = true;
                players [i].ColliderInPelvis.gameObject.layer = LayerMask.NameToLayer ("Detect Raycast");
            }
        }

        public void DisablePlayerColliders ()
        {
            for (int i=0; i<players.Length; i++) {
                players [i].ColliderInPelvis.COLLISION_VALUE = false;
                players [i].ColliderInPelvis.gameObject.layer = LayerMask.NameToLayer ("Ignore Raycast");
            }
        }

        public void SetClosestToBall (SimulationResult simulationResult)
        {
            SetSimulationResult (simulationResult);
            // Unlike the goalkeeper path, this one rebuilds the dynamic animation configuration
            // before moving the player into ChaseInterceptPoint.
            PlayerClosestToBall.AnimationRef.PlayerAnimationRef.DynamicConfiguration();
            PlayerClosestToBall.ChangeState (PlayerFieldStates.ChaseInterceptPoint.ID);            
        }

        #endregion
        protected override void OnDestroy ()
        {
        }

        #region Instance
        private void InitGoalkeeper (GameObject iGoalkeeper, AnimationCurve acceleration, TeamInfo info, Action<EventInfo> onAnimEvent)
        {
            var goalkeeerPlayer = iGoalkeeper.AddComponent<GoalkeeperPlayer> ();
            var goalkeeperStats = GoalkeeperPlayerConf.PlayerStat;
            // The team's overall skill scales the stats first, and the next line then sets
            // MaxSpeed to a fixed 2.
            goalkeeperStats.SetTeamInfluence (info.skills.Overall);

            goalkeeperStats.MaxSpeed = 2;

            goalkeeerPlayer.Init (new Player.PlayerData () {
                iConf = GoalkeeperPlayerConf.Conf,
                iPlayerStat = goalkeeperStats,
                iPlayerStrategy = GoalkeeperPlayerConf.PlayerStrategy,
                iName = name + goalkeeperSuffix,
                iTeam = this,
                iBall = ball,
                acceleration = acceleration,
            }, onAnimEvent );
            
            float overall = FootballManagement.ManagementDataManager.GetInstance().MainPlayer.FootballSkillsWithEquip.Power01;
            // Blends mostly the main player's power with a little team skill: a power of 0.8 and a
            // team overall of 0.5 give 0.72 + 0.05 = 0.77.
            float Overall = 0.9f * overall + 0.1f * info.skills.Overall;           
            
            float GKSKillLevel = Utils.Game.GetGoalkeeperSkillLevel (Overall);
            Utils.Game.KeeperSkillByBallDistance keeperSkillByBallDistance;
            // Small areas use the small-field distance-to-skill mapping; every other area type
            // uses the regular-field mapping.
            if (stadiumInfo.areaType == Stadium.Info.AreaType.Small)
            {
                keeperSkillByBallDistance = new Utils.Game.KeeperSkillByBallDistanceOnSmallField ();
            }
            else
                keeperSkillByBallDistance = new Utils.Game.KeeperSkillByBallDistanceOnRegularField ();

            goalkeeerPlayer.SetAnimationSkillLevel (GKSKillLevel, keeperSkillByBallDistance);
            // The team influence is applied a second time, this time to the goalkeeper component's
            // own Skills after Init.
            goalkeeerPlayer.Skills.SetTeamInfluence( info.skills.Overall) ;
            goalkeeper = goalkeeerPlayer;
            
        }

        private void InitPlayers (GameObject[] iPlayers, AnimationCurve acceleration, TeamInfo info, Action<EventInfo> onAnimEvent)
        {
            // One FieldPlayer component is added to each GameObject passed in, named with the team
            // name, the suffix and the index, for example "<team>Player0".
            players = new Player[iPlayers.Length];
            var playerStats = PlayerFieldConf.PlayerStat;
            playerStats.SetTeamInfluence (info.skills.Overall);
            for (int i = 0; i < iPlayers.Length; ++i) {
                players[i] = iPlayers[i].gameObject.AddComponent<FieldPlayer>();
                players[i].Init (new Player.PlayerData () {
                    iConf = PlayerFieldConf.Conf,
                    iPlayerStat = playerStats,
                    iPlayerStrategy = PlayerFieldConf.PlayerStrategy,
                    iName = name + playerSuffix + i,
                    iTeam = this,
                    iMoveDelay = info.moveDelay,
                    iSpeedReduction = info.maxSpeedReduction,
                    iErrorRadius =(1-info.skills.Overall * 0.8f) * 2.5f,
                    iBall = ball,
                    acceleration = acceleration,
                }, onAnimEvent );
            }

            // Runs only after the goalkeeper and every field player exist, because leaving
            // PrepareForKickOff later sends state changes to all of them.
            ChangeState (SoccerTeamStates.PrepareForKickOff.ID);
        }

        private void OnDrawGizmos(){
        }

        protected override void UpdateImplementation ()
        {
        }
        #endregion
    }
}
