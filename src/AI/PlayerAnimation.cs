/*
 * Unity component that sits between a player and its SoccerPlayerAnimation component. Init finds
 * SoccerPlayerAnimation and hands it the object's AnimationQueue and PathFinder. Each frame,
 * Update advances the animation and updates skinning, and LateUpdate runs the late skinning pass.
 * The remaining methods forward timeline, pose and target-action calls, and a lookup table maps
 * gameplay action types to animation actions.
 */
using System.Collections.Generic;
using UnityEngine;

namespace AI
{
    public class PlayerAnimation : MonoBehaviour
    {
        /// <summary>
        /// Several gameplay actions share one animation. Kick, RepelKick, OneTouch and
        /// DeflectionAir all play KICK, and the three header types play HEADSHOT. Indexing with an
        /// action type missing from the table throws KeyNotFoundException.
        /// </summary>
        private Dictionary<ActionType, SoccerPlayerAnimation.Action> animationActionMatching = new Dictionary
            <ActionType, SoccerPlayerAnimation.Action>
        {
            {ActionType.Kick,SoccerPlayerAnimation.Action.KICK},  
            {ActionType.Header,SoccerPlayerAnimation.Action.HEADSHOT},
            {ActionType.HeaderPass,SoccerPlayerAnimation.Action.HEADSHOT},
            {ActionType.Miss,SoccerPlayerAnimation.Action.STOPRUN},
            {ActionType.RepelKeeper,SoccerPlayerAnimation.Action.REPEL},
            {ActionType.KeeperTry,SoccerPlayerAnimation.Action.TRY},
            {ActionType.RepelKick,SoccerPlayerAnimation.Action.KICK},
            {ActionType.RepelHeader,SoccerPlayerAnimation.Action.HEADSHOT},
            {ActionType.Run,SoccerPlayerAnimation.Action.RUN},
            {ActionType.Dodge,SoccerPlayerAnimation.Action.DODGE},
            {ActionType.StopBall,SoccerPlayerAnimation.Action.STOPBALL},            
            {ActionType.OneTouch,SoccerPlayerAnimation.Action.KICK},
            {ActionType.DeflectionAir,SoccerPlayerAnimation.Action.KICK},
        };

        private SoccerPlayerAnimation playerAnimation;
        private bool pause = false;
        private AnimationEventInfo infoAnim = new AnimationEventInfo();

        public void Awake()
        {
           
        }

       
        public System.Action BallOnKeeperHand { set { playerAnimation.OnBallInHands = value; } }
        /// <summary>
        /// Fills the cached infoAnim with the mask and actor, plus the path finder's current action
        /// type, time and target time, and returns it.
        /// </summary>
        public AnimationEventInfo AfterPathInfo(uint maskType,Player iActor)
        {
            infoAnim.AnimMask = maskType;
            infoAnim.Actor = iActor;
            infoAnim.actionType = (SoccerPlayerAnimation.TargetActionType)playerAnimation.pathFinder.actionData.type;
            infoAnim.AnimationTime = playerAnimation.pathFinder.actionData.time;
            infoAnim.ForTargetTime = playerAnimation.pathFinder.actionData.targetTime;
           
            return infoAnim;
        }

        public void DoTargetAction()
        {
            playerAnimation.DoTargetAction();
        }
        public void DoReplaceTargetAction(SoccerPlayerAnimation.Action iAction)
        {
            playerAnimation.ReplaceTargetAction(iAction);
        }
        public System.Action BallRepelledByKeeper { set { playerAnimation.OnRepelBall = value; } }
        
        public void StartTimeline()
        {
           playerAnimation.StartTimeline();
           
        }

        /// <summary>
        /// Only re-enables this component, so Update and LateUpdate run again.
        /// </summary>
        public void PlayAnimation()
        {
            enabled = true;  
            
        }

        public void StopAnimation()
        {            
            
        }

        public void ResetPose()
        {
            playerAnimation.SampleDefaultPose();
        }

        public void SetPause(bool iOnOff)
        {
            pause = iOnOff;
        }

        public void StopTimeline()
        {
            playerAnimation.StopTimeline();
            
        }
        
        public Dictionary<ActionType, SoccerPlayerAnimation.Action> AnimationActionMatchingRef { get { return animationActionMatching; } }
        public SoccerPlayerAnimation PlayerAnimationRef { get { return playerAnimation; } }
        /// <summary>
        /// Must run before the first Update, because Update dereferences playerAnimation.
        /// Player.Init calls it right after adding this component.
        /// </summary>
        public void Init()
        {
            playerAnimation = gameObject.GetComponent<SoccerPlayerAnimation>();
            playerAnimation.Init(gameObject.GetComponent<AnimationQueue>(),gameObject.GetComponent<PathFinder>());
        }

        void Update()
        {
            if(playerAnimation.Valid())
            {
                // When time runs slower than normal, the raw frame delta is used. At normal speed
                // the smoothed delta is used instead.
                var value = (Time.timeScale < 1.0d) ? Time.deltaTime : Time.smoothDeltaTime;
                // While paused the delta is zero, so the animation does not advance, but skinning
                // is still updated.
                playerAnimation.PlayUpdate( (pause) ? ( 0.0f ) : value );
                if (playerAnimation.ValidTimeline())
                {
                    playerAnimation.UpdateSkinning();
                }
            }      
        }

        void LateUpdate()
        {
            // Late skinning runs only when both the animation and its timeline are valid, the same
            // checks Update applies.
            if(playerAnimation.Valid() && playerAnimation.ValidTimeline())
            {
                playerAnimation.LateUpdateSkinning();
            }
        }
    }
}
