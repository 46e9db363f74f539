/*
 * Event data holding animation timing, the acting player, its target action and a local target
 * position.
 */
using UnityEngine;

namespace AI
{
    public class AnimationEventInfo : EventInfo
    {
        public float AnimationTime;
        public float ForTargetTime;
        public Player Actor;
        public SoccerPlayerAnimation.TargetActionType actionType;
        public Vector3 localTargetPosition;
    }
}
