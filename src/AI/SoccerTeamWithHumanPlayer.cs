/*
 * Extends the AI team with one HumanPlayer held in its own field, outside the Players array. Every
 * lifecycle override calls the base version first, then the human player, so AI players always act
 * before the human one within a call. Init runs the base setup before creating the human player,
 * so the ball and team FSM already exist when the human player is built, and it then sets
 * SenderType to 16.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace AI
{
    public class SoccerTeamWithHumanPlayer : SoccerTeam
    {
        const string playerSuffix = "HumanPlayer";

        private HumanPlayer humanPlayer;

        public HumanPlayer HumanPlayerRef { get { return humanPlayer; } }


        #region IDispose
        /// <summary>
        /// Base disposal runs first, then the human player is disposed and its component destroyed.
        /// </summary>
        override public void Dispose ()
        {
            base.Dispose ();
            humanPlayer.Dispose ();
            UnityEngine.Object.Destroy (humanPlayer);
            humanPlayer = null;
        }
        #endregion
        #region Init
        override public void Init (EntityConf iConf,TeamInfo info, BallForcesSystem iBall, SoccerTeam iOpponent, Action<EventInfo> onAnimEvent)
        {
            // The base call sets the ball field that InitHumanPlayer passes on, so the two calls
            // must stay in this order.
            base.Init (iConf, info, iBall, iOpponent, onAnimEvent);
            InitHumanPlayer (info.humanPlayer,info.accelerationCurve, info, onAnimEvent);
            // Set after the base Init, so the value the base class assigned is replaced for this
            // team.
            senderType = 16u;
        }

        #endregion

        public override void SimulateActionBeforeKick( ShootParam param )
        {
            base.SimulateActionBeforeKick ( param );
            humanPlayer.SimulateActionBeforeKick ( param );
        }

        public override void SimulateActionInitialSituation (float duration)
        {
            base.SimulateActionInitialSituation (duration);
            humanPlayer.SimulateActionInitialSituation (duration);
        }

        public override void PauseAnimation (bool iOnOff)
        {
            base.PauseAnimation (iOnOff);
            humanPlayer.PauseAnimation (iOnOff);
        }

        public override void StopSimulateActionInitialSituation ()
        {
            base.StopSimulateActionInitialSituation ();
            // Unlike the field players in the base loop, the human player is stopped here without
            // an active check.
            humanPlayer.StopSimulateActionInitialSituation ();
        }

        public override void Play ()
        {
            base.Play ();
            humanPlayer.Play ();
        }

        public override void Stop ()
        {
            base.Stop ();
            humanPlayer.Stop ();
        }

        public override void StartAIAnimationsTimeline ()
        {
            base.StartAIAnimationsTimeline ();
            humanPlayer.StartAnimationTimeline ();
        }

        public override void StopAIAnimationsTimeline ()
        {

            base.StopAIAnimationsTimeline ();
            humanPlayer.StopAnimationTimeline ();
        }

        public override void StartAIAnimations ()
        {
            base.StartAIAnimations ();
            humanPlayer.StartAnimation();
        }

        public override void StopAIAnimations ()
        {
            base.StopAIAnimations ();
            humanPlayer.StopAnimation ();
        }

        #region AI behavior

        public override void ActivateFollowOnPlayer ()
        {
            base.ActivateFollowOnPlayer ();
            humanPlayer.SetFollowBehavior ();
        }

        public override Player GetNearestTo (Vector3 point, params Player[] iPlayerToAvoid)
        {
            // Only delegates. The base search covers only the Players array, which InitHumanPlayer
            // doesn't add to, so the human player isn't a candidate here.
            return base.GetNearestTo (point, iPlayerToAvoid);
        }

        public override void ResetPosePlayer ()
        {
            base.ResetPosePlayer ();
            humanPlayer.ResetPose ();
        }

        #endregion

        public void InitHumanPlayer (GameObject iHumanPlayer,AnimationCurve accelerationCurve, TeamInfo info, Action<EventInfo> onAnimEvent)
        {
            // The human player reuses the field-player stats and strategy but takes its FSM
            // configuration from HumanPlayerConf.
            humanPlayer = iHumanPlayer.AddComponent<HumanPlayer> ();
            var playerStats = PlayerFieldConf.PlayerStat;
            playerStats.SetTeamInfluence (info.skills.Overall);
            humanPlayer.Init (new Player.PlayerData () {
                iConf = HumanPlayerConf.Conf,
                iPlayerStat = playerStats,
                iPlayerStrategy = PlayerFieldConf.PlayerStrategy,
                iName = name + playerSuffix,
                iTeam = this,
                iMoveDelay = info.moveDelay,
                iSpeedReduction = info.maxSpeedReduction,
                iErrorRadius = (1-info.skills.Overall * 0.8f) * 2.5F,
                iBall = ball,
                acceleration = accelerationCurve,
            }, onAnimEvent );
        }
    }
}
