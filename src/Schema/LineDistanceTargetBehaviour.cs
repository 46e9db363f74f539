/*
 * Places the ball on the horizontal line from the target through the ball's current position. The
 * distance grows with the level within the current level cycle, and the ball is then shifted a
 * random amount along its own right axis. If the result falls outside the stadium's game area, the
 * attempt is repeated with the level one lower. If no attempt lands inside, the ball's original
 * pose is restored. Finally the ball and the target are turned to face each other on the
 * horizontal plane.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Schema
{
    public class LineDistanceTargetBehaviour : SchemaBehaviour 
    {
		private StadiumBorders stadiumBorders;
        public float distanceBetweenTagerAndBall = 10.15f;
        public float levelMultiplier = 1f;
        public Vector2 linePositionRange = new Vector2(-15, 15);
        public float startDistance = 1;
        public int maxLevel = 10;

		/// <summary>
		/// The level is the scheduled challenge or enhanced training level plus one, with challenge
		/// taking priority; it stays 0 when neither is scheduled.
		/// </summary>
		private void ExecuteLineDistanceTarget(Dictionary<int, List<GameObject>> dictObjects) {
			int scheduledLevel = 0;
			if (ScheduledChallengeTraining.Instance.IsScheduled)	{
				scheduledLevel = ScheduledChallengeTraining.Instance.CurrentData.level + 1;
			}
			else if (ScheduledEnhancedTraining.Instance.IsScheduled) {
				scheduledLevel = ScheduledEnhancedTraining.Instance.CurrentData.level + 1;
			}

			string ball = configuration["Ball"];
			string target = configuration["Target"];

			Transform footballTransform = dictObjects [ball.GetHashCode()] [0].transform;
			Transform targetTransform = dictObjects [target.GetHashCode()] [0].transform;

			LoadStadiumBorders ();

			Vector3 bufferPos = footballTransform.position;
			Quaternion bufferRot = footballTransform.rotation;

			bool isValid = false;
			Vector3 targ = new Vector3 (targetTransform.position.x, footballTransform.position.y, targetTransform.position.z);

			// Maps the level into the range 1 to maxLevel, with multiples of maxLevel counting as
			// the top level: with maxLevel 10, level 13 gives 3, level 20 gives 10, and the
			// unscheduled level 0 gives 10.
			int inverseLevel = (scheduledLevel % maxLevel) != 0 ? (scheduledLevel % maxLevel) : maxLevel;
			float currDistance = 0;
			do	{
				// Every attempt starts again from the saved pose, so the direction and the right
				// axis used below never depend on an earlier rejected attempt.
				footballTransform.position = bufferPos;
				footballTransform.rotation = bufferRot;

				Vector3 newPos = footballTransform.position - targ;
				float d = newPos.magnitude;
				Vector3 newNorm = newPos / d;
				// With the defaults and inverseLevel 3, the distance is 10.15 × (1 × 3) + 1 =
				// 31.45 units from the target.
				currDistance = (distanceBetweenTagerAndBall * (levelMultiplier * inverseLevel)) + startDistance;

				Vector3 finalPosition = targ + (newNorm * currDistance);
				footballTransform.position = finalPosition; 
				// Random.Range with float bounds returns a value from -15 to 15 inclusive with the
				// default range.
				footballTransform.position = footballTransform.position + footballTransform.right * Random.Range (linePositionRange.x , linePositionRange.y); 

				// Lowering the level shortens the next attempt by distanceBetweenTagerAndBall ×
				// levelMultiplier, so there are at most inverseLevel attempts in all.
				inverseLevel--;

				isValid = stadiumBorders.GameAreaContains (footballTransform.position);
			}
			while(!isValid && inverseLevel > 0);

			footballTransform.position = isValid ? footballTransform.position : bufferPos;
			footballTransform.rotation = isValid ? footballTransform.rotation : bufferRot;

			footballTransform.LookAt (new Vector3 (targetTransform.position.x, footballTransform.position.y, targetTransform.position.z));
			targetTransform.LookAt (new Vector3 (footballTransform.position.x, targetTransform.position.y, footballTransform.position.z));
		}

		/// <summary>
		/// Only the StadiumBorder reference is kept; the stadium object is handed back to the
		/// resource manager as soon as it has been read.
		/// </summary>
		private void LoadStadiumBorders() {
			Stadium stadium = MatchResourcesManager.Instance.GetObjectByID ("Stadium").GetComponent<Stadium> ();
			stadiumBorders = stadium.StadiumBorder;
			MatchResourcesManager.Instance.ReleaseObject (stadium.gameObject);
		}

        public override void Execute(Area schemaArea, Dictionary<int, List<GameObject>> args)
        {
            ExecuteLineDistanceTarget(args);
        }

        public override void Execute(Dictionary<int, List<GameObject>> args)
        {
            ExecuteLineDistanceTarget(args);
        }
    }
}
