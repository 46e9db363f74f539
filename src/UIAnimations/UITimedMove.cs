/*
 * Moves this object between two local positions each timed round: one tween from posFrom to posTo,
 * then one back, after which the base timer is told the round ended. With loop set, the legs keep
 * alternating and the round never reports, so the timer stays paused. Start fills in missing
 * endpoints, and the helper anchor it creates for posFrom is destroyed with this object.
 */
using UnityEngine;

namespace UIAnimations{
    public class UITimedMove : UITimedAnimation
    {
        //---------------------------------------
        // Move Properties
        //---------------------------------------
        public Transform posFrom;

        public Transform posTo;

        public bool loop = false;

        private int currentMoveAnimCount;

        private int moveAnimationDirection;

        private GameObject fromAnchor;

        private readonly int NUM_ANIMATIONS_NOTIFICATIONS = 1;

        public float moveDuration = 1f;

        private readonly int MOVE_ANIM_COUNT = 2;

        // Use this for initialization
        void Start()
        {
            SetCounterAnimation(NUM_ANIMATIONS_NOTIFICATIONS);

            ResetAnimCount();

            // With no posTo the object's own transform is used, so the "to" end is wherever the
            // object sits when each leg starts.
            if (posTo == null)
            {
                posTo = this.transform;
            }

            // The anchor shares this object's parent, so its local position, copied at Start, is
            // in the same space the tween works in.
            if (posFrom == null)
            {
                fromAnchor = new GameObject(name + "_from");
                fromAnchor.transform.parent = this.transform.parent;
                fromAnchor.transform.localPosition = this.transform.localPosition;
                posFrom = fromAnchor.transform;
            }

            base.Start();
        }


        // Update is called once per frame
        void Update()
        {
            base.Update();
        }

        /// <summary>
        /// Writes into the posFrom transform itself.
        /// </summary>
        public void SetFromPosition(Vector3 pFrom)
        {
            posFrom.localPosition = pFrom;
        }

        /// <summary>
        /// When posTo defaulted to this object's transform, this moves the object itself.
        /// </summary>
        public void SetToPosition(Vector3 pTo)
        {
            posTo.localPosition = pTo;
        }

        //---------------------------------------
        // Public Methos
        //---------------------------------------
        protected override void InternalUpdateAnimation()
        {
            ResetAnimationsDirection();
            ResetAnimCount();
            StartAnimationMove();
        }

        //---------------------------------------
        // Private Methods
        //---------------------------------------
        private void StartAnimationMove()
        {
            TweenPosition move = UITweener.Begin<TweenPosition>(gameObject, moveDuration);
            move.from = (moveAnimationDirection == 0) ? posFrom.localPosition : posTo.localPosition;
            move.to = (moveAnimationDirection == 0) ? posTo.localPosition : posFrom.localPosition;
            EventDelegate.Set(move.onFinished, AnimationMoveFinished);
            
        }

        private void AnimationMoveFinished()
        {
            // The count starts at 2: after the first leg it is 1 and the move reverses, and after
            // the second it is 0 and the round is reported. With loop the check always fails, the
            // count goes negative and the legs alternate until the animation is stopped.
            if (--currentMoveAnimCount == 0 && !loop)
            {
                this.NotifyAnimationFinished();
                return;
            }

            moveAnimationDirection = 1 - moveAnimationDirection;
            StartAnimationMove();
        }

        private void ResetAnimationsDirection()
        {
            moveAnimationDirection = 0;
        }

        private void ResetAnimCount()
        {
            currentMoveAnimCount = MOVE_ANIM_COUNT;
        }

        void OnDestroy(){
            if (fromAnchor != null)
            {
                Destroy(fromAnchor);
            }
            posTo = null;
            posFrom = null;
        }
    }
}
