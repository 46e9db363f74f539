/*
 * Picks the point inside the opponent's goal that a shot or header should aim at. It builds the
 * goal rectangle from the goal posts, cuts out a rectangle around the goalkeeper, and scores the
 * remaining areas. Every method works through shared static fields (the rectangles, the candidate
 * point and the best score), so calls are not independent: ChooseHeaderPoint may delegate to
 * ChooseKickPoint and then returns the result field that call left behind. Ties between equally
 * scored areas are broken with a Random seeded with a fixed value, so the same run of calls makes
 * the same choices.
 */
using UnityEngine;
using System;

namespace AI
{
    public static class GoalRectCalculator
    {   
        // Distance from the goal area where the parameters no longer affect
        private const int squashDist = 13;    
                
        // randomizer for the path of the ball shot
        private static System.Random chance;
        
        static GoalRectCalculator()
        {
            // A fixed seed makes the tie-break sequence repeat from run to run.
            chance = new System.Random(50);
        }

        public static Rect GetGoalRect(Stadium.Info iInfo)
        {
            return RectUtility.GetRect(iInfo.goalPostTR.position, iInfo.goalPostBL.position);
        }

        /// <summary>
        /// The rectangle spans width along world z centred on the keeper, from the keeper's feet up
        /// to height.
        /// </summary>
        public static Rect GetKeeperRect(GoalkeeperPlayer iKeeper, float width, float height)
        {
            return RectUtility.GetRect(iKeeper.transform.position + Vector3.back * width / 2f + Vector3.up * height,
                iKeeper.transform.position + Vector3.forward * width / 2f);
        }

        /// <summary>
        /// Commits the candidate in elem and its score as the best so far, centring the aim
        /// vertically on the chosen area.
        /// </summary>
        private static void SetResult(Rect areasGoal)
        {
            maxProb = prob;
            result = elem;
            result.y = areasGoal.center.y;
        }

        /// <summary>
        /// Refreshes the shared goal, keeper and free-area rectangles for the opposing team; both
        /// Choose methods read areasGoal only after this call.
        /// </summary>
        private static void CreateRectForStrategy(Player player)
        {
            goalRect = GetGoalRect(player.MyTeam.Opponent.StadiumInfo);
            keeperRect = GetKeeperRect(player.MyTeam.Opponent.Goalkeeper, 3f, 1.8f);
            areasGoal = RectUtility.SubRect(goalRect, keeperRect);
        }

        private static Vector3 elem, result;
        private static Rect keeperRect, goalRect;
        private static Rect[] areasGoal;
        
        private const float rectWidthWeight = 0.1f;
        private const float nearPointWeight = 0.9f;

        private static float maxProb = 0;
        private static float distFromPoint = 0f, prob;

        private const float ProbToGetEqual = 0.5f;

        /// <summary>
        /// Scores each free area of the goal and returns the best aim point in world space. The
        /// score is 0.1 * (areaWidth / goalWidth) + 0.9 * (1 - distanceFromBall / goalToGoalX).
        /// Example: a 2-unit-wide area in a 7.32 goal, 20 units from the ball on a pitch with 100
        /// units between goals, scores 0.1 * 0.273 + 0.9 * 0.8 = 0.747. If no area passes the
        /// filter, result keeps whatever an earlier call left in it.
        /// </summary>
        public static Vector3 ChooseKickPoint(Player player, Vector3 ballPos)
        {
            CreateRectForStrategy(player);
            // projection of the difference of the two goals onto the xz-axis
            float xzGoalCost = Mathf.Abs(player.MyTeam.Opponent.StadiumInfo.goalCenter.position.x - player.MyTeam.StadiumInfo.goalCenter.position.x);
            // width of the goal
            float goalWidth = Mathf.Abs(player.MyTeam.Opponent.StadiumInfo.goalPostBL.position.z - player.MyTeam.Opponent.StadiumInfo.goalPostBR.position.z);
            // Starting below any possible score lets the first valid area always become the best.
            maxProb = float.MinValue;

            // The aim point's x is fixed to the opponent goal line; only y and z vary per area.
            elem.x = player.MyTeam.Opponent.StadiumInfo.goalCenter.position.x;
            for(int i=0; i < areasGoal.Length; ++i)
            {
                // Skips areas narrower than 0.05 and any area whose xMin matches the keeper
                // rect's.
                if(Mathf.Abs(areasGoal[i].width) > 0.05f && keeperRect.xMin != areasGoal[i].xMin)
                 {
                    elem.y = player.transform.position.y;
                    // The rect's x axis is read as world z, matching how the goal rectangles are
                    // built from the posts.
                    elem.z = areasGoal[i].center.x;
                  
                    distFromPoint = (elem - ballPos).magnitude;
                    prob = rectWidthWeight * (areasGoal[i].width / goalWidth) + nearPointWeight * (1f - distFromPoint / xzGoalCost);
                    // On an exact tie, the new area wins when the seeded draw is at least 0.5, so
                    // about half of ties switch.
                    if (prob == maxProb && (float)chance.NextDouble() >= ProbToGetEqual)
                    {
                        SetResult(areasGoal[i]);
                    }else if(prob > maxProb)
                    {
                        SetResult(areasGoal[i]);
                    }
                }
            }
            return result;
        }

        private static void SetResultHeader(Rect iRect)
        {
            result.y = iRect.center.y;
            result.z = iRect.center.x;
        }

        /// <summary>
        /// Close to the goal line (under 13 units in x) a header aims like a kick. Farther out it
        /// takes the free area with the lowest centre y, starting from areasGoal[0], which is taken
        /// without the width and keeper filter, so areasGoal must not be empty.
        /// </summary>
        public static Vector3 ChooseHeaderPoint(Player player, Vector3 ballPos)
        {
            float ballDistFromGoalLine = Mathf.Abs(ballPos.x - player.MyTeam.Opponent.StadiumInfo.goalCenter.position.x);
            bool isBallNearGoalLine = ballDistFromGoalLine < squashDist;
            if(isBallNearGoalLine)
            {
                // The return value is not needed here because ChooseKickPoint already stored its
                // choice in the shared result field.
                ChooseKickPoint(player, ballPos);
            }else
            {
                CreateRectForStrategy(player);
                SetResultHeader(areasGoal[0]);
                result.x = player.MyTeam.Opponent.StadiumInfo.goalCenter.position.x;
                for(int i=1; i < areasGoal.Length; ++i)
                {
                    if(Mathf.Abs(areasGoal[i].width) > 0.05f && keeperRect.xMin != areasGoal[i].xMin)
                    {
                        if (areasGoal[i].center.y < result.y)
                        {
                            SetResultHeader(areasGoal[i]);
                        }
                    }
                }
            }
            return result;
        }
    }
}
