/*
 * Rotates the object with a single TweenRotation between euler angles taken from optional target
 * transforms. If there is no source target, the object's own angles are used; if there is no
 * destination target, the tween's existing to value is kept. After the tween setup from
 * UIAnimation, Awake fills in those endpoints and then runs AutoPlay. A reset snaps the object to
 * the end it will start from.
 */
using UIAnimations;
using UnityEngine;

namespace UIAnimations
{
    public class UIAnimationRotation : UIAnimation
    {
        [SerializeField]
        TweenRotation rotation;
        [SerializeField]
        Transform targetPositionFrom;
        [SerializeField]
        Transform targetPositionTo;
        void Awake()
        {
            InitializeTweenAnimations();
            InitializeTargetPosition();
            AutoPlay();
            enabled = false;
        }

        void InitializeTargetPosition()
        {
            if (targetPositionFrom != null)
            {
                // World-space euler angles are used here, both from the target and from this
                // transform.
                rotation.from = targetPositionFrom.eulerAngles;
            }
            else
            {
                rotation.from = transform.eulerAngles;
            }
            if (targetPositionTo != null)
            {
                rotation.to = targetPositionTo.eulerAngles;
            }
        }

        public override void ResetAnimations()
        {
            base.ResetAnimations();
            // The direction is read before the rotation is restored. Forward snaps the object to
            // from, and reverse snaps it to to, so the next play starts at the correct end.
            bool iResetAnimDirection = GetCurrentAnimDirection();
            if (rotation != null)
            {
                InitializeTargetPosition();
                transform.eulerAngles = (iResetAnimDirection) ? rotation.from : rotation.to;
            }
        }

        void OnDestroy()
        {
            targetPositionFrom = null;
            targetPositionTo = null;
            rotation = null;
        }
    }
}
