/*
 * Defines the animation enums and UIAnimation, a base class that plays a group of NGUI tweens and
 * UIAnimationFrame children and reports when all of them are done. InitializeCurrentAnimationInfo
 * copies the inspector arrays into currentAnimationsInfo and counts how many finish events to wait
 * for. Each event comes in through NotifyAnimationFinished, which lowers the count, and
 * animationFinishedCallback fires when it reaches zero. State changes, skipping and a forced play
 * direction decide whether and how PlayAnimation starts the members.
 */
using System;
using UIAnimations;
using UnityEngine;

namespace UIAnimations
{
    public enum ANIMATION_DIRECTION
    {
        ONE_DIRECTION,
        BACKWARDS,
        DEFAULT
    }

    public enum ANIMATION_STATES
    {
        PLAY,
        PAUSE,
    }

    public enum ANIMATION_MOVEMENT_DIRECTION
    {
        LEFT_TO_RIGHT,
        RIGHT_TO_LEFT,
        DOWN_TO_UP,
        UP_TO_DOWN,
    }

    public enum ANIMATION_ORIENTATION
    {
        LANDSCAPE,
        PORTRAIT,
        BOTH
    }
    internal enum ANIMATION_MANAGER_STATE{ANIMATION_STATE_INITIAL, ANIMATION_STATE_SIMULTANEOUS, ANIMATION_STATE_SEQUENTIAL, ANIMATION_STATE_FINISHED};

    public abstract class UIAnimation : UIGroupAnimation
    {
        public UITweener[] tweenOnceAnimations;
        public UIAnimationFrame[] frameOnceAnimations;
        [Serializable]
        public struct animation_info
        {
            public UITweener[] tweenAnimations;
            public UIAnimationFrame[] frameAnimations;
            public int counter;
            /// <summary>
            /// The counter includes only tweens with style Once and frames that have a receiver,
            /// since only those count as finishing. For example, two Once tweens, one looping tween
            /// and one frame with a receiver give 3. A count of zero is stored as -1.
            /// </summary>
            public void Initialize()
            {
                counter = 0;
                if (tweenAnimations != null)
                {
                    foreach (var animation in tweenAnimations)
                    {
                        if (animation.style == UITweener.Style.Once)
                        {
                            counter++;
                        }
                    }
                }
                if (frameAnimations != null)
                {
                    foreach (var animationFrame in frameAnimations)
                    {
                        if (animationFrame.receiver != null)
                        {
                            counter++;
                        }
                    }
                }
                // -1 means there is nothing to wait for. NotifyAnimationFinished leaves -1
                // unchanged, and CheckAllAnimationsFinished never fires the callback for it.
                counter = (counter == 0)? -1 : counter;
            }
        }

        protected animation_info currentAnimationsInfo;
        public ANIMATION_DIRECTION direction;
        
        /// <summary>
        /// Once a skip has happened, ChangeAnimationState is ignored until ResetAnimations clears
        /// this flag.
        /// </summary>
        bool hasSkipped;
        ANIMATION_DIRECTION forcedAnimDir = ANIMATION_DIRECTION.DEFAULT;
        /// <summary>
        /// This records the last forced direction that was played. PlayTweenAnimation compares it
        /// with forcedAnimDir to choose between restarting and reversing.
        /// </summary>
        ANIMATION_DIRECTION previousAnimDir = ANIMATION_DIRECTION.DEFAULT;
        bool hasForceAnimDir;
        Collider[] colliders;		
        protected ANIMATION_STATES currentState;
        public bool autoPlay = true;

        protected virtual void InternalNotifyAnimationFinished()
        {			
        }
        //this method is called from an ON FINISHED from one animation ( tween or frame animation)
        public void NotifyAnimationFinished()
        {           
            // Notifications that arrive while paused are dropped and do not lower the counter.
            if (currentState == ANIMATION_STATES.PLAY)
            {
                currentAnimationsInfo.counter = (currentAnimationsInfo.counter == -1) ? -1 : --currentAnimationsInfo.counter;
                CheckAllAnimationsFinished();
                InternalNotifyAnimationFinished();
            }
        }

        void CheckAllAnimationsFinished()
        {
			// The callback fires when the counter reaches 0. A counter that is still positive, or
			// the -1 sentinel, returns early.
			if(currentAnimationsInfo.counter == -1 || currentAnimationsInfo.counter > 0)
			{
				return;
			}
				NotifyAllAnimationsFinished();
        }

        void NotifyAllAnimationsFinished()
        {
            if (animationFinishedCallback != null)
            {
                animationFinishedCallback();
            }
        }

        public override void Validate()
        {
        }

        /// <summary>
        /// Returns false if any entry in tweenOnceAnimations is null.
        /// </summary>
        protected bool CheckAnimationObj()
        {
            foreach (var item in tweenOnceAnimations)
            {
                if (item == null)
                {
                    return false;
                }
            }
            return true;
        }

        public override void ChangeAnimationState(ANIMATION_STATES iState)
        {
			if(hasSkipped == false)
			{
	            currentState = iState;

	            // The component is enabled only in the PLAY state. PlayAnimation itself does
	            // nothing unless the state is PLAY.
	            enabled = (currentState == ANIMATION_STATES.PLAY) ? true : false;
	            PlayAnimation();
			}
        }

        public override void PlayAnimation()
        {
            if (currentState == ANIMATION_STATES.PLAY)
            {               
                if (canPlay)
                {
                    PlayTweenAnimation();
                    PlayFrameAnimation();
                }
                else
                {
                    // With canPlay off, nothing is started and the group is reported as finished
                    // straight away.
                    NotifyAllAnimationsFinished();                   
                }
            }
        }

        protected void PlayTweenAnimation()
        {
            if (currentAnimationsInfo.tweenAnimations != null)
            {
                foreach (var tween in currentAnimationsInfo.tweenAnimations)
                {
                    // Every tween of the group restarts from its beginning unless a newly forced
                    // direction differs from the last one, in which case each reverses from where
                    // it is; the direction is recorded once all of them have started.
                    if (forcedAnimDir == ANIMATION_DIRECTION.DEFAULT || previousAnimDir == forcedAnimDir)
                    {
                        tween.ResetToBeginning();
                    }
                     // true plays the tween forward, false plays it in reverse.
                     bool iPlayAnimForward = GetCurrentAnimDirection();
                    tween.Play(iPlayAnimForward);
                    // A tween on an inactive object does not run and so never raises onFinished,
                    // so it is counted as finished here.
                    if (!tween.gameObject.activeInHierarchy)
                    {
                        NotifyAnimationFinished();
                    }
                }
                ResetAnimationDirection();
            }
        }

        void PlayFrameAnimation()
        {
            if (currentAnimationsInfo.frameAnimations != null)
            {
                foreach (var animationFrame in currentAnimationsInfo.frameAnimations)
                {
                    if (animationFrame.CanPlay)
                    {
                        animationFrame.Play();
                    }
                    else
                    {
                        // A frame that cannot play is counted as finished at once, so the counter
                        // can still reach zero.
                        NotifyAnimationFinished();
                    }
                }
            }
        }

        public override void StopAnimation()
        {
            if (currentAnimationsInfo.tweenAnimations != null)
            {
                foreach (var tween in currentAnimationsInfo.tweenAnimations)
                {
                    // Disabling the tweens and frames halts them where they are, without resetting
                    // them or sending any notifications.
                    tween.enabled = false;
                }
            }
            if (currentAnimationsInfo.frameAnimations != null)
            {
                foreach (var animationFrame in currentAnimationsInfo.frameAnimations)
                {
                    animationFrame.enabled = false;
                }
            }
        }

        public override void PauseAnimation()
        {
            ChangeAnimationState(ANIMATION_STATES.PAUSE);
        }

        protected void AutoPlay()
        {
            // With autoPlay, the member list and counter are built and playback starts. Without
            // it, the members are halted, and InitializeTweenAnimations or
            // InitializeFrameAnimations has to build the list.
            if (autoPlay)
            {
                CheckCanAutoPlay();
                PlayAnimation();
            }
            else
            {
                StopAnimation();
            }
        }

        protected void InitializeTweenAnimations()
        {
            // This only runs when autoPlay is off, because AutoPlay builds the list itself in the
            // other case.
            if (tweenOnceAnimations.Length > 0 && autoPlay == false)
            {
                InitializeCurrentAnimationInfo();
            }
        }

        protected void InitializeFrameAnimations()
        {
            if (frameOnceAnimations.Length > 0 && autoPlay == false)
            {
                InitializeCurrentAnimationInfo();
            }
        }

        void CheckCanAutoPlay()
        {
            InitializeCurrentAnimationInfo();
        }

        void InitializeCurrentAnimationInfo()
        {
            // The colliders are captured only here. DisableColliders and EnableColliders use this
            // array, so this has to run before either of them.
            colliders = GetComponents<Collider>();
            currentAnimationsInfo.tweenAnimations = tweenOnceAnimations;
            currentAnimationsInfo.frameAnimations = frameOnceAnimations;
            currentAnimationsInfo.Initialize();
        }

        public override void SkipAnimation()
        {
            // A skip counts as one finish event. The flag is set afterwards, and after that
            // ChangeAnimationState is ignored.
            NotifyAnimationFinished();
            hasSkipped = true;
            if(currentAnimationsInfo.frameAnimations != null)
            {
                foreach (var animationFrame in currentAnimationsInfo.frameAnimations)
                {
                    animationFrame.SkipAnimation();
                }  
            }          
        }

        public override void ResetAnimations()
        {
            hasSkipped = false;
            // This recounts the finish events to wait for, so the group can be played again from
            // the start.
            currentAnimationsInfo.Initialize();

            if (currentAnimationsInfo.frameAnimations != null)
            {
                foreach (var animationFrame in currentAnimationsInfo.frameAnimations)
                {
                    animationFrame.ResetAnimations();
                }
            }            
        }

        public override void ForceAnimationDirectionTo(ANIMATION_DIRECTION dir)
        {
            // DEFAULT is ignored, so once a direction is forced, hasForceAnimDir stays true and
            // the inspector direction is no longer used.
            if (dir != ANIMATION_DIRECTION.DEFAULT)
            {
                forcedAnimDir = dir;
                hasForceAnimDir = true;
            }
        }

        void ResetAnimationDirection()
        {
            if (forcedAnimDir != ANIMATION_DIRECTION.DEFAULT)
            {
                // This is recorded after all tweens have started. Playing again in the same forced
                // direction then resets each tween to its beginning.
                previousAnimDir = forcedAnimDir;
            }
        }

        protected bool GetCurrentAnimDirection()
        {
            if (hasForceAnimDir)
            {
                // Only ONE_DIRECTION plays forward; BACKWARDS and DEFAULT both play in reverse.
                return (forcedAnimDir == ANIMATION_DIRECTION.ONE_DIRECTION) ? true : false;
            }
            else
            {
                return (direction == ANIMATION_DIRECTION.ONE_DIRECTION) ? true : false;
            }
        }

        public override void DisableColliders()
        {
            foreach (var icollider in colliders)
            {
                icollider.enabled = false;
            }
        }

        public override void EnableColliders()
        {
            foreach (var icollider in colliders)
            {
                icollider.enabled = true;
            }
        }

        void OnDestroy()
        {
            // The array entries are cleared before the arrays themselves are released.
            for (int i = 0; i < tweenOnceAnimations.Length; i++)
            {
                tweenOnceAnimations[i] = null;
            }
            for (int i = 0; i < frameOnceAnimations.Length; i++)
            {
                frameOnceAnimations[i] = null;
            }
            tweenOnceAnimations = null;
            frameOnceAnimations = null;
            colliders = null;            
        }
    }
}
