/*
 * Places the ball at a level-dependent distance from the target and swings it around the target's
 * vertical axis. The swing grows with the level within the cycle, and its sign flips between odd
 * and even levels. The distance and the multiplier are interpolated by a difficulty step derived
 * from how many full level cycles have passed. Attempts that fall outside the stadium's game area
 * are retried at lower levels, and the original pose is restored if none fits. At the end only the
 * target is turned toward the ball.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Schema
{
    public class RaggieraTargetBehaviour : SchemaBehaviour 
    {
		private StadiumBorders stadiumBorders;
      public float startLevelMultiplier = 1.2f;
      public float endLevelMultiplier = 2.5f;
        public float rotationRange = 45;
      public float initialStartDistance = 10;
      public float endStartDistance = 15;
		public int maxDifficulty = 4;
        public int maxLevel = 10;

		private void ExecuteFixedDistanceTarget(Dictionary<int, List<GameObject>> dictObjects) {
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
			string target = configuration["Target"];

			Transform footballTransform = dictObjects [ball.GetHashCode()] [0].transform;
			Transform targetTransform = dictObjects [target.GetHashCode()] [0].transform;

			// Draws a blue line for 60 seconds, visible only in the editor's Scene view.
			Debug.DrawLine (footballTransform.position, targetTransform.position, Color.blue, 60);

			LoadStadiumBorders ();

			Vector3 bufferPos = footballTransform.position;
			Quaternion bufferRot = footballTransform.rotation;

			bool isValid = false;
			Vector3 targ = new Vector3 (targetTransform.position.x, footballTransform.position.y, targetTransform.position.z);



          // The level maps into 1 to maxLevel in the same way as in the line-distance behaviour:
          // with maxLevel 10, level 13 gives 3 and level 0 gives 10.
          int inverseLevel = (scheduledLevel % maxLevel) != 0 ? (scheduledLevel % maxLevel) : maxLevel;
          // Integer division twice: level 25 gives 25/10 = 2 and then 2/4 = 0, so difficulty first
          // reaches 1 at level 40 with the defaults.
          int difficulty = (scheduledLevel / maxLevel) / maxDifficulty;

          // Worked out once, before the loop, so the swing angle stays the same across retries
          // even though inverseLevel drops.
          float currLevel = inverseLevel / (float)maxLevel;
          float currDistance = 0;
          float currStartDistance = initialStartDistance + (endStartDistance - initialStartDistance) * difficulty;
          // A difficulty of 0 gives the start values and a difficulty of 1 gives the end values.
          float currMultiplier = startLevelMultiplier + (endLevelMultiplier - startLevelMultiplier) * difficulty;
			do	{
                footballTransform.position = bufferPos;
                footballTransform.rotation = bufferRot;

				Vector3 newPos = footballTransform.position - targ;
				float d = newPos.magnitude;
				Vector3 newNorm = newPos / d;
                // At level 3 with difficulty 0, the distance is 1.2 × 3 + 10 = 13.6 units.
                currDistance = (currMultiplier * inverseLevel) + currStartDistance;

                Vector3 finalPosition = targ + (newNorm * currDistance);
				footballTransform.position = finalPosition;  
                // RotateAround moves and turns the ball around the vertical line through targ; at
                // level 3, the angle is +1 × 45 × 0.3 = 13.5 degrees.
                footballTransform.RotateAround(targ, Vector3.up, SignSwitch(scheduledLevel) * rotationRange * currLevel);

                inverseLevel--;

				isValid = stadiumBorders.GameAreaContains (footballTransform.position);
			}
			while(!isValid && inverseLevel > 0);

			footballTransform.position = isValid ? footballTransform.position : bufferPos;
			footballTransform.rotation = isValid ? footballTransform.rotation : bufferRot;
			targetTransform.LookAt (new Vector3 (footballTransform.position.x, targetTransform.position.y, footballTransform.position.z));
		}

        /// <summary>
        /// Returns +1 for an odd value and -1 for an even one, including 0.
        /// </summary>
        private int SignSwitch(int difficulty)
        {
            return  -1 + (2 * (difficulty % 2));
        }

		/// <summary>
		/// Keeps only the border reference, and hands the stadium object back to the resource
		/// manager straight away.
		/// </summary>
		private void LoadStadiumBorders() {
			Stadium stadium = MatchResourcesManager.Instance.GetObjectByID ("Stadium").GetComponent<Stadium> ();
			stadiumBorders = stadium.StadiumBorder;
			MatchResourcesManager.Instance.ReleaseObject (stadium.gameObject);
		}

        public override void Execute(Area schemaArea, Dictionary<int, List<GameObject>> args)
        {
            ExecuteFixedDistanceTarget(args);
        }

        public override void Execute(Dictionary<int, List<GameObject>> args)
        {
            ExecuteFixedDistanceTarget(args);
        }
    }
}
