/*
 * Base class for team tactics that decide what a player or goalkeeper does as the ball flies along
 * its predicted path. For a trajectory sample, InActionArea estimates how far the player can run
 * in the given time and, if the ball is reachable and low enough, picks an action from its height,
 * its speed and its distance to the opponent goal. TrajectoryTactics and GoalkeeperTactics then
 * map that raw action to outfield or keeper actions. GetErrorRange adds random aiming error using
 * a static sign shared by all instances, and DiveSimulation keeps a static history of trajectory
 * samples. Subclasses supply the kick, header and repel behaviours.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace AI
{
    [System.Serializable]
    public abstract class Strategy
    {
        private const float distKickFromAreaFactor = 3.5f;
        private const float distHeaderFromAreaFactor = 20f;
        /// <summary>
        /// Reach of the player's body, added to the distance covered by running when testing
        /// whether the ball can be reached.
        /// </summary>
        private float radiusDist = 1.15f;
        private readonly Vector3 worldForward = UnityEngine.Vector3.forward;
        protected Strategy()
        {

        }

        /// <summary>
        /// Shared by every Strategy instance: trajectory samples (time, point) collected by
        /// DiveSimulation since the last call with time 0.
        /// </summary>
        private static List<Pair<float, Vector3>> previusPos = new List<Pair<float, Vector3>>();
        /// <summary>
        /// Alternates between 1 and -1 on each OnUnitCircle call, across all instances and players.
        /// </summary>
        private static float previousSign = 1f;

        public abstract void RepelTactics(Player player);
        public abstract void RepelKeeperTactics(GoalkeeperPlayer entity);
        public abstract void KickTactics(Player player);
        public abstract void HeaderTactics(Player player);

        public static Strategy Create()
        {
            return null;
        }

        /// <summary>
        /// Integrated speed of the player, scaled by its relative max speed, along the direction.
        /// </summary>
        /// <param name="player">Player.</param>
        /// <param name="time">Time.</param>
        /// <param name="direction">Direction.</param>
        /// <returns></returns>
        public Vector3 IntegrateSpeed(Player player, float time, Vector3 direction)
        {
            // Time spent turning toward the direction and time since steering started are both
            // subtracted, so only the time left for running is integrated.
            float turningTime = player.GetTurningTime(direction);
            // Scales the shared speed curve by this player's max speed relative to the configured
            // maximum, e.g. 8 / 10 gives 0.8.
            float relativeMaxSpeed = player.Stat.MaxSpeed / PlayerStatistics.conf.MaxSpeed;
            return player.Steering.GetIntegratedSpeed(time - player.SteeringStartTime - turningTime) * relativeMaxSpeed * direction;
        }


        /// <summary>
        /// Outcomes: if the player's reach is shorter than the distance to the ball's ground point,
        /// the point is moved to where the player would be and the result is Miss. If reachable but
        /// the ball is at or above jump height, the result is Miss with the original point clamped
        /// to jump. Otherwise NotInBarrier is set and an action is picked.
        /// </summary>
        private ActionType InActionArea(Player player, float time, float jump,
                                        ref Vector3 trajectoryPoint, Vector3 ballVelocity,
                                        out Vector3 impulseResult, out Vector2 spinResult)
        {
            ActionType actionResult = ActionType.Miss;
            spinResult = Vector2.zero;

            Vector3 tmpTrajPoint = trajectoryPoint;
            Vector3 impulsePoint = trajectoryPoint;
            // Flattening to the player's height keeps the direction, and so futurePos, horizontal.
            impulsePoint.y = player.transform.position.y;
            Vector3 toImpulseDirection = (impulsePoint - player.transform.position).normalized;
            Vector3 futurePos = player.transform.position + IntegrateSpeed(player, time, toImpulseDirection) +
                              toImpulseDirection * radiusDist;

            float toFutureSqrMagnitude = (futurePos - player.transform.position).sqrMagnitude;
            float toImpulseSqrMagnitude = (player.transform.position - impulsePoint).sqrMagnitude;

            impulseResult = futurePos - player.transform.position;
            impulseResult.y = 0f;
            // True when the ball is at or above what the player can reach by jumping.
            bool isSmallerThanJump = trajectoryPoint.y >= jump;
            bool isFurtherFromImpulsePoint = toFutureSqrMagnitude > toImpulseSqrMagnitude;
            // True when the ball is below the player's height, so foot actions apply instead of
            // head actions.
            bool isLargerThanHeight = trajectoryPoint.y < player.Stat.Height;
            bool isBallVelocityUnderThreshold = ballVelocity.sqrMagnitude < player.Stat.SqrBlockRunnigBallThreshold;
            // Far from the goal means more than GoalArea.x * 3.5 in x from the opponent goal
            // centre, e.g. more than 19.25 if GoalArea.x were 5.5.
            bool isFurtherThanArea = Mathf.Abs(tmpTrajPoint.x - player.MyTeam.Opponent.StadiumInfo.goalCenter.position.x) > player.MyTeam.Opponent.StadiumInfo.GoalArea.x * distKickFromAreaFactor;
            bool isFurtherFromHeader = Mathf.Abs(tmpTrajPoint.x - player.MyTeam.Opponent.StadiumInfo.goalCenter.position.x) > distHeaderFromAreaFactor;
            if (!isFurtherFromImpulsePoint)
            {
                trajectoryPoint = futurePos;
            }
            if (isFurtherFromImpulsePoint && isSmallerThanJump)
            {
                trajectoryPoint = tmpTrajPoint;
            }
            // Caps the point at jump height, so a high ball becomes the highest point the player
            // can reach.
            trajectoryPoint.y = Mathf.Min(trajectoryPoint.y, jump);
            if (isFurtherFromImpulsePoint && !isSmallerThanJump)
            {
                player.NotInBarrier = true;
                if(isFurtherThanArea)
                {
                    Vector3 tmpBallVelocity = ballVelocity;
                    tmpBallVelocity.y = 0f;
                    // Default impulse sends the ball back against its horizontal motion.
                    impulseResult = -tmpBallVelocity;

                    // Unity normalises a zero or tiny vector to zero, so this branch covers a ball
                    // with no horizontal speed, e.g. moving only vertically.
                    if (tmpBallVelocity.normalized.sqrMagnitude == 0f)
                    {
                        actionResult = isBallVelocityUnderThreshold ? (isLargerThanHeight ? ActionType.StopBall : ActionType.Header) : (isLargerThanHeight ? ActionType.DeflectionAir : ActionType.RepelHeader);
                    }
                    else
                    {
                        // Example: a slow ball below the player's height moving horizontally gives
                        // OneTouch; a fast ball above head height gives Kick.
                        actionResult = isBallVelocityUnderThreshold ? (isLargerThanHeight ? ActionType.OneTouch : ActionType.RepelKick) : (isLargerThanHeight ? ActionType.DeflectionAir : ActionType.Kick);
                    }                    
                }else
                {
                    // Near the goal, being more than 20 units away in x turns head actions into
                    // RepelKick.
                    actionResult = isBallVelocityUnderThreshold ? (isLargerThanHeight ? ActionType.StopBall : isFurtherFromHeader ? ActionType.RepelKick : ActionType.Header) : (isLargerThanHeight ? ActionType.DeflectionAir : (isFurtherFromHeader ? ActionType.RepelKick : ActionType.RepelHeader));
                }
                // Restores the unclamped point; the ball is below jump height here, so the clamp
                // had no effect anyway.
                trajectoryPoint = tmpTrajPoint;
            }
            return actionResult;

        }

        public virtual ActionType TrajectoryTactics(Player player, float time,
                                                    ref Vector3 trajectoryPoint, Vector3 ballVelocity,
                                                    out Vector3 impulseResult, out Vector2 spinResult)
        {
            ActionType resultTactic = InActionArea(player, time, player.Stat.Jump,
                                                   ref trajectoryPoint, ballVelocity,
                                                   out impulseResult, out spinResult);
            // Outfield players turn a repel kick into a dodge and a repel header into a miss.
            if (resultTactic == ActionType.RepelKick)
            {
                resultTactic = ActionType.Dodge;
            }
            else if (resultTactic == ActionType.RepelHeader)
            {
                resultTactic = ActionType.Miss;
            }

            return resultTactic;
        }

        /// <summary>
        /// Appends the sample and walks the history from the oldest, stopping at the first point
        /// inside the keeper's dive area. time and trajectoryPoint are left at the sample checked
        /// last, which is the one just added if none is inside. At step i the time passed on is the
        /// caller's for i = 0 and sample i-1's time after that. Callers must start each trajectory
        /// at time 0 to reset the history.
        /// </summary>
        private bool DiveSimulation(GoalkeeperPlayer player, ref float time, ref Vector3 trajectoryPoint)
        {   
            if(time == 0f) previusPos.Clear();

            previusPos.Add(new Pair<float, Vector3>(time, trajectoryPoint));
            bool isChecked = false;

            Vector3 impulsePoint = trajectoryPoint;
            impulsePoint.y = player.transform.position.y;
            Vector3 dirToImpulsePoint = (impulsePoint - player.transform.position).normalized;
            // Running is only counted for the time left after the dive itself.
            Vector3 futurePos = player.transform.position + IntegrateSpeed(player, time - player.KeeperDive.Duration, dirToImpulsePoint);
            float playerDiveRange = (player.transform.position - futurePos).magnitude;

            for(int i = 0; !isChecked && i < previusPos.Count; ++i)
            {
                isChecked = isChecked || player.KeeperDive.IsPointInArea(player.transform, playerDiveRange, previusPos[i].second, time);
                trajectoryPoint = previusPos[i].second;
                time = previusPos[i].first;
            }
            player.DiveInfo = playerDiveRange;

            return isChecked;
        }

        /// <summary>
        /// Maps the raw action to keeper actions: catchable balls become KeeperTry, repels and
        /// misses become RepelKeeper, and in both of those impulse cases the impulse points along x
        /// by the keeper's Sign. Any point outside the keeper's goal area gives Ignore whatever
        /// else was decided. The returned point is the original sample with y capped at keeper jump
        /// height.
        /// </summary>
        public virtual ActionType GoalkeeperTactics(GoalkeeperPlayer player, ref float time,
                                                    ref Vector3 trajectoryPoint, Vector3 ballVelocity,
                                                    out Vector3 impulseResult, out Vector2 spinResult)
        {
            ActionType resultTactic = ActionType.Miss;
            impulseResult = player.transform.forward;
            spinResult = Vector2.zero;
            Vector3 tmpTrajPoint = trajectoryPoint;
            resultTactic = InActionArea(player, time, player.Stat.KeeperJump,
                                        ref trajectoryPoint, ballVelocity,
                                        out impulseResult, out spinResult);
            if (resultTactic == ActionType.Kick || resultTactic == ActionType.Header || resultTactic == ActionType.StopBall || resultTactic == ActionType.HeaderPass)
            {
                resultTactic = ActionType.KeeperTry;
                impulseResult = -Vector3.right * player.Sign;
            }
            if (resultTactic == ActionType.RepelHeader || resultTactic == ActionType.RepelKick)
            {
                resultTactic = ActionType.RepelKeeper;
            }
            if (resultTactic == ActionType.Miss)
            {
                resultTactic = ActionType.RepelKeeper;
                impulseResult = -Vector3.right * player.Sign;
            }
            
            bool isInGoalArea = player.IsInGoalArea(tmpTrajPoint);
            if (!isInGoalArea)
            {
                resultTactic = ActionType.Ignore;
            }
            trajectoryPoint = tmpTrajPoint;
            trajectoryPoint.y = Mathf.Min(tmpTrajPoint.y,  player.Stat.KeeperJump);
            return resultTactic;
        }

        /// <summary>
        /// The chance of error grows with the magnitude of the kick's influence, e.g. an influence
        /// of 0.3 gives about a 30% chance. When it happens, the offset is MaxKickErrorRadius along
        /// +z or -z; otherwise it is zero.
        /// </summary>
        public Vector3 GetErrorRange(Player player, Vector3 pointToKick)
        {
            Vector3 error = OnUnitCircle(player.transform, pointToKick);

            Vector3 pointOfKick = error * player.KickCalculator.KickInfluence(player);
            float probability = pointOfKick.magnitude;
            float r = UnityEngine.Random.Range(0f, 1f);

            // Turns the random draw into an on/off factor, so the error is all or nothing.
            float inside = r < probability ? 1f : 0f;
            pointOfKick = inside * player.MaxKickErrorRadius * error;
            return pointOfKick;
        }

        /// <summary>
        /// Returns unit forward or back, alternating on each call whatever its arguments are.
        /// </summary>
        public Vector3 OnUnitCircle(Transform player, Vector3 pointToKick)
        {           
            Vector3 pointOfKick = previousSign * worldForward;
            previousSign *= -1f;
            return pointOfKick;
        }

        public void GetHeaderPass(Player player, Vector3 ballPoint, out Vector3 impulse, out Vector2 spin)
        {
            
            // Aims at the midpoint between the two goal centres; the impulse magnitude is the
            // player's power times the ball's mass.
            impulse = ((player.MyTeam.Opponent.StadiumInfo.goalCenter.position + player.MyTeam.StadiumInfo.goalCenter.position) * 0.5f - ballPoint).normalized * 
                                                  (player.Stat.Power * player.Ball.rigidbody.mass);
            spin = Vector2.zero;
        }
        public abstract void GetHeaderTactics(Player player, Vector3 ballPoint, float power, out Vector3 pointInfluenced,
            out Vector3 impulse, out Vector2 spin);
        public abstract void GetKickTactics(Player player, Vector3 ballPoint, out Vector3 pointInfluenced, out Vector3 impulse,
            out Vector2 spin);
    }
}
