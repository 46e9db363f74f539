/*
 * Rotates the object back and forth with chained TweenRotations and reports one finish per run to
 * UITimedAnimation. Each run resets the direction and the remaining count. It tweens from the
 * current angles to rotationAxisTo, then alternates between the two axis values, and as the count
 * runs out it eases back to zero and notifies. With playOnce set, the chain restarts forward every
 * time and never reports a finish.
 */
using UIAnimations;
using UnityEngine;

namespace UIAnimations
{
    public class UIRotationLoop : UITimedAnimation
    {
        readonly int NUM_ANIMATIONS_NOTIFICATIONS = 1;
        public Vector3 rotationAxisFrom;
        public Vector3 rotationAxisTo;
        public float rotDuration = 1;
        public int ROT_ANIM_COUNT = 3;
        int currentRotAnimCount;
        int rotAnimDir;
        public bool playOnce;

        void Start()
        {
            // The expected notification count and the repeat count are set before base.Start.
            SetCounterAnimation(NUM_ANIMATIONS_NOTIFICATIONS);
            ResetAnimCount();
            base.Start();
        }

        void Update()
        {
            base.Update();
        }

        protected override void InternalUpdateAnimation()
        {
            enabled = true;
            ResetAnimationsDirection();
            ResetAnimCount();
            StartAnimationRotation();
        }

        void StartAnimationRotation()
        {
            var tweenRot = UITweener.Begin<TweenRotation>(gameObject, rotDuration);
            tweenRot.from = transform.localEulerAngles;
            tweenRot.to = rotationAxisTo;
            EventDelegate.Set(tweenRot.onFinished, AnimationRotationFinished);
        }

        /// <summary>
        /// Here is a trace with ROT_ANIM_COUNT = 3. The first tween ends and the count drops to 2,
        /// so the direction flips to 1 and a backward tween runs. Then the count drops to 1 and a
        /// forward tween runs. Then it reaches 0 and the tween back to zero runs. Then it reaches
        /// -1 and the finish is reported. That makes five tweens in total, including the first.
        /// </summary>
        void AnimationRotationFinished()
        {
            if (!playOnce)
            {
                currentRotAnimCount--;
                if (currentRotAnimCount == -1)
                {
                    NotifyAnimationFinished();
                    return;
                }
                if (currentRotAnimCount == 0)
                {
                    StartAnimationRotEnd();
                    return;
                }
                rotAnimDir = 1 - rotAnimDir;
                if (rotAnimDir == 0)
                {
                    StartAnimationRotForward();
                }
                else
                {
                    StartAnimationRotBackward();
                }
            }
            else
            {
                // The transform ends at rotationAxisFrom, so the forward tween that follows starts
                // from where it is placed.
                transform.localEulerAngles = rotationAxisTo;
                transform.localEulerAngles = rotationAxisFrom;
                StartAnimationRotForward();
            }            
        }


        void StartAnimationRotEnd()
        {           
            var tweenRot = UITweener.Begin<TweenRotation>(gameObject, rotDuration);
            tweenRot.from = transform.localEulerAngles;
            // The loop always comes to rest at zero rotation, whatever rotationAxisFrom is.
            tweenRot.to = Vector3.zero;
            EventDelegate.Set(tweenRot.onFinished, AnimationRotationFinished);           
        }

        void StartAnimationRotForward()
        {
            var tweenRot = UITweener.Begin<TweenRotation>(gameObject, rotDuration);
            tweenRot.from = rotationAxisFrom;
            tweenRot.to = rotationAxisTo;
            EventDelegate.Set(tweenRot.onFinished, AnimationRotationFinished);
        }

        void StartAnimationRotBackward()
        {
            var tweenRot = UITweener.Begin<TweenRotation>(gameObject, rotDuration);
            tweenRot.from = rotationAxisTo;
            tweenRot.to = rotationAxisFrom;
            EventDelegate.Set(tweenRot.onFinished, AnimationRotationFinished);
        }

        void ResetAnimationsDirection()
        {
            rotAnimDir = 0;            
        }
        void ResetAnimCount()
        {
            currentRotAnimCount = ROT_ANIM_COUNT;            
        }
        void OnDestroy()
        {

        }
    }
}
