/*
 * Lays out a vision drill near one goal: a square of cones, an optional pair of poles, the ball,
 * and a player behind the ball. Each distance is a maximum scaled by an AnimationCurve. Two of the
 * curves are read at the level within the current cycle (level mod maxLevel over maxLevel), and
 * the others at the overall progress (level over totalLevel). The goal is chosen by the stadium's
 * player side, but the whole layout is placed on z = 0 and extends toward negative x from the goal
 * centre. Poles are shown only when there are exactly two and the level is above levelToShowPoles.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Schema
{
    public class VisionBehaviour : SchemaBehaviour
    {
        /// <summary>
        /// Each maximum is multiplied by its curve's output, so a curve value of 1 gives the full
        /// maximum and 0.5 gives half.
        /// </summary>
        public float m_maxDistanceCenterConesFromGoal = 20f;
        public float m_maxDistancePolesFromCones = 25f;
        public float m_maxDistanceBetweenPoles = 9f;
        public float m_maxDistanceBallFromPoles = 35f;
        public float m_maxHorizontalConesAreaDisplacement = 5f;
        public float m_maxAreaConesLength = 12f;
        public float m_maxAreaConesWidth = 12f;

        public AnimationCurve m_distanceCenterConesFromGoalCurve;
        public AnimationCurve m_distancePolesFromConesCurve;
        public AnimationCurve m_distanceBetweenPolesCurve;
        public AnimationCurve m_distanceBallFromPolesCurve;
        public AnimationCurve m_horizontalConesAreaDisplacementCurve;
        public AnimationCurve m_areaConesCurve;

        /// <summary>
        /// Recalculated on every Execute call, and used only inside the layout calculation.
        /// </summary>
        private float _distanceCenterConesFromGoal;
        private float _distancePolesFromCones;
        private float _distanceBetweenPoles;
        private float _distanceBallFromPoles;
        private float _areaConesLength;
        private float _areaConesWidth;
        private float _distancePlayerFromBall;
        private float _horizontalConesAreaDisplacement;

        /// <summary>
        /// This distance does not depend on a curve; it is copied as it is on each run.
        /// </summary>
        public float distancePlayerFromBall = 2f;
        public int levelToShowPoles = 10;

        public int maxLevel = 10;
        public int totalLevel = 40;

        private void ExecuteVisionBehaviour(Dictionary<int, List<GameObject>> dictObjects)
        {
            int scheduledLevel = 0;
            if (ScheduledChallengeTraining.Instance.IsScheduled)
            {
                scheduledLevel = ScheduledChallengeTraining.Instance.CurrentData.level + 1;
            }
            else if (ScheduledEnhancedTraining.Instance.IsScheduled)
            {
                scheduledLevel = ScheduledEnhancedTraining.Instance.CurrentData.level + 1;
            }

            string ball = configuration["Ball"];
            string player = configuration["Player"];
            string cones = configuration["ConeArea"];
            string poles = configuration["Pole"];
            Transform ballTransform = dictObjects[ball.GetHashCode()][0].transform;
            Transform playerTransform = dictObjects[player.GetHashCode()][0].transform;

            int conesAmount = dictObjects[cones.GetHashCode()].Count;
            int polesAmount = dictObjects[poles.GetHashCode()].Count;
            Transform[] areaCones = new Transform[conesAmount];
            Transform[] areaPoles = new Transform[polesAmount];
            for (int i = 0; i < conesAmount; i++)
            {
                areaCones[i] = dictObjects[cones.GetHashCode()][i].transform;
            }
            for (int i = 0; i < polesAmount; i++)
            {
                areaPoles[i] = dictObjects[poles.GetHashCode()][i].transform;
            }

            // Only the stadium's side and goal post positions are read, and the object is handed
            // back to the resource manager before they are used.
            Stadium stadium = null;
            GameObject gameObj = MatchResourcesManager.Instance.GetObjectByID("Stadium");
            stadium = gameObj.GetComponent<Stadium>();
            MatchResourcesManager.Instance.ReleaseObject(gameObj);

            // Unlike the other behaviours, an unscheduled level 0 stays 0 here; level 20 gives 10
            // and level 23 gives 3.
            int levelInverse = scheduledLevel % maxLevel;
            if (levelInverse == 0 && scheduledLevel > 0)
            {
                levelInverse = maxLevel;
            }


            // At level 23 with the defaults, the cycle-relative input is 3/10 = 0.3 and the
            // overall input is 23/40 = 0.575.
            float x1 = levelInverse;
            float x2 = scheduledLevel;
            float x1Range = maxLevel;
            float x2Range = totalLevel;

            _distancePlayerFromBall = distancePlayerFromBall;
            _distanceCenterConesFromGoal = m_maxDistanceCenterConesFromGoal * m_distanceCenterConesFromGoalCurve.Evaluate(x1 / x1Range);
            _horizontalConesAreaDisplacement = m_maxHorizontalConesAreaDisplacement * m_horizontalConesAreaDisplacementCurve.Evaluate(x1 / x1Range);
            // Odd levels keep the displacement positive, and even levels (including 0) make it
            // negative, so the cone area shifts to alternate sides of z = 0.
            _horizontalConesAreaDisplacement *= (-1 + (scheduledLevel % 2) * 2);
            _distanceBetweenPoles = m_maxDistanceBetweenPoles * m_distanceBetweenPolesCurve.Evaluate(x2 / x2Range);
            _areaConesLength = m_maxAreaConesLength * m_areaConesCurve.Evaluate(x2 / x2Range);
            // Length and width share one curve, so their ratio always matches the ratio of their
            // maxima.
            _areaConesWidth = m_maxAreaConesWidth * m_areaConesCurve.Evaluate(x2 / x2Range);
            _distancePolesFromCones = m_maxDistancePolesFromCones * m_distancePolesFromConesCurve.Evaluate(x2 / x2Range);
            _distanceBallFromPoles = m_maxDistanceBallFromPoles * m_distanceBallFromPolesCurve.Evaluate(x2 / x2Range);

            Vector3 goalPostPosition = Vector3.zero;
            Vector3 otherGoalPostPosition = Vector3.zero;
            if(stadium.side==Stadium.PlayerSide.South)
            {
                goalPostPosition = stadium.StadiumSouth.goalPostTR.position;
                otherGoalPostPosition = stadium.StadiumSouth.goalPostTL.position;
            }
            else
            {
                goalPostPosition = stadium.StadiumNorth.goalPostTL.position;
                otherGoalPostPosition = stadium.StadiumNorth.goalPostTR.position;
            }

            // Only the midpoint of the two posts matters, so the order of the posts within each
            // branch has no effect on the layout.
            Vector3 centerGoal = (goalPostPosition + otherGoalPostPosition) * 0.5f;
            centerGoal.y = 0;
            centerGoal.x -= _distanceCenterConesFromGoal;
            centerGoal.z = 0;
            // Cones move only when there are exactly four, forming a rectangle of length × width
            // centred on (centerGoal.x, centerGoal.z − displacement). For example, with centre x
            // −30, size 12 by 12 and displacement 2, frontRight lands at (−24,0,4) and backLeft at
            // (−36,0,−8).
            if (conesAmount == 4)
            {
                Vector3 rightBack = new Vector3(centerGoal.x, 0, centerGoal.z - _horizontalConesAreaDisplacement + _areaConesWidth * 0.5f);
                Vector3 rightFront = new Vector3(centerGoal.x + _areaConesLength * 0.5f, 0, centerGoal.z - _horizontalConesAreaDisplacement);
                Vector3 leftBack = new Vector3(centerGoal.x, 0, centerGoal.z - _horizontalConesAreaDisplacement - _areaConesWidth * 0.5f);
                Vector3 leftFront = new Vector3(centerGoal.x - _areaConesLength * 0.5f, 0, centerGoal.z - _horizontalConesAreaDisplacement);
                Vector3 frontRight = new Vector3(rightFront.x, 0, rightBack.z);
                Vector3 frontLeft = new Vector3(rightFront.x, 0, leftBack.z);
                Vector3 backLeft = new Vector3(leftFront.x, 0, leftBack.z);
                Vector3 backRight = new Vector3(leftFront.x, 0, rightBack.z);

                areaCones[0].position = frontRight;
                areaCones[1].position = frontLeft;
                areaCones[2].position = backLeft;
                areaCones[3].position = backRight;
            }

            // Lies a full cone length plus the pole distance behind the goal centre in x, with no
            // sideways displacement.
            Vector3 centerOfCones = new Vector3(centerGoal.x - _areaConesLength - _distancePolesFromCones, 0, centerGoal.z);
            // The level check is strict, and whenever this branch is not taken, every pole is
            // deactivated, including when the count is not two.
            if (polesAmount == 2 && scheduledLevel > levelToShowPoles)
            {
                for (int p = 0; p < polesAmount; p++)
                {
                    areaPoles[p].gameObject.SetActive(true);
                }
                Vector3 firstPolePosition = areaPoles[0].position;
                firstPolePosition.x = centerOfCones.x;
                firstPolePosition.z = centerOfCones.z + _distanceBetweenPoles * 0.5f;
                areaPoles[0].position = firstPolePosition;

                Vector3 secondPolePosition = areaPoles[1].position;
                secondPolePosition.x = centerOfCones.x;
                secondPolePosition.z = centerOfCones.z - _distanceBetweenPoles * 0.5f;
                areaPoles[1].position = secondPolePosition;

                // The x and z values come out unchanged; only y can differ, because the poles keep
                // their own heights, and the ball position below sets y back to 0 anyway.
                centerOfCones = (firstPolePosition + secondPolePosition) * 0.5f;
            }
            else
            {
                for (int p = 0; p < polesAmount; p++)
                {
                    areaPoles[p].gameObject.SetActive(false);
                }
            }

            // The ball is placed at distanceBallFromPoles further toward negative x, and faces the
            // offset goal centre.
            Vector3 ball_pos = new Vector3(centerOfCones.x - _distanceBallFromPoles, 0, centerOfCones.z);
            ballTransform.position = ball_pos;
            ballTransform.LookAt(centerGoal);

            //Player Positionning
            Vector3 playerPositionFinal = playerTransform.position;
            // The player keeps its own height, takes the ball's z, and stands
            // distancePlayerFromBall units further toward negative x than the ball.
            playerPositionFinal.z = ballTransform.position.z;
            playerPositionFinal.x = ballTransform.position.x - _distancePlayerFromBall;
            playerTransform.position = playerPositionFinal;
        }

        public override void Execute(Area schemaArea, Dictionary<int, List<GameObject>> args)
        {
            ExecuteVisionBehaviour(args);
        }

        public override void Execute(Dictionary<int, List<GameObject>> args)
        {
            ExecuteVisionBehaviour(args);
        }
    }
}
