/*
 * Places the ball at a level-dependent distance from the target and at a random angle around it,
 * then turns the target to face the ball. The level comes from whichever scheduled training is
 * active. The ball and target are found in the object dictionary through configured keys hashed
 * with GetHashCode. The stadium borders are fetched first so each candidate position can be tested
 * against the game area, and candidates shrink in distance until one fits or the counter runs out.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Schema;

namespace Schema
{
	public class FixedDistanceTargetBehaviour : SchemaBehaviour
	{
		#region fields
		StadiumBorders stadiumBorders = null;
		
		public float distanceBetweenTagerAndBall = 10.15f;
		public float levelMultiplier = 1f;
		public Vector2 rotationRange = new Vector2(-30f, 30f);
		public float startDistance = 1f;
		public int maxLevel = 10;
		#endregion

		private void ExecuteFixedDistanceTarget(Dictionary<int, List<GameObject>> dictObjects)
		{
			int levelToPlay = 0;

			if (ScheduledChallengeTraining.Instance.IsScheduled)
			{
				levelToPlay = ScheduledChallengeTraining.Instance.CurrentData.level + 1;
			}
			else if (ScheduledEnhancedTraining.Instance.IsScheduled)
			{
				levelToPlay = ScheduledEnhancedTraining.Instance.CurrentData.level + 1;
			}

            string ballKey = configuration["Ball"];
            string targetKey = configuration["Target"];
            
            Transform ballTransform = dictObjects[ballKey.GetHashCode()][0].transform;
            Transform targetTransform = dictObjects[targetKey.GetHashCode()][0].transform;
            
			LoadStadiumBorders();
            Vector3 prevBallPos = ballTransform.position;
			Quaternion prevBallRot = ballTransform.rotation;
            bool contained = false;
            
            Vector3 center = new Vector3(targetTransform.position.x, ballTransform.position.y, targetTransform.position.z);

			// Levels cycle every maxLevel, and exact multiples map to maxLevel: with maxLevel 10,
			// levelToPlay 13 gives 3, levelToPlay 20 gives 10, and 0 (no scheduled training) also
			// gives 10.
			int init = ((levelToPlay % maxLevel != 0) ? levelToPlay % maxLevel : maxLevel);
			float dFromCenter = 0;
            do
            {
                // Each attempt restarts from the original pose, so distance and rotation are never
                // applied on top of a previous attempt.
                ballTransform.position = prevBallPos;
				ballTransform.rotation = prevBallRot;
                Vector3 delta = ballTransform.position - center;
                float mag = delta.magnitude;
                Vector3 dir = delta / mag;
                
                // With the defaults and init 3 the distance is 10.15 * 3 + 1 = 31.45, then 21.3
                // and 11.15 on later attempts as init drops.
                dFromCenter = distanceBetweenTagerAndBall * (levelMultiplier * init) + startDistance;
                Vector3 newPos = center + dir * dFromCenter;
                
                ballTransform.position = newPos;
                ballTransform.RotateAround(center, Vector3.up, UnityEngine.Random.Range(rotationRange.x, rotationRange.y));
                init--;

                contained = stadiumBorders.GameAreaContains(ballTransform.position);
                
            } while (contained == false && init > 0);

            // If no attempt landed inside the game area, the ball keeps its original position and
            // rotation.
            ballTransform.position = (contained) ? ballTransform.position : prevBallPos;
			ballTransform.rotation = (contained) ? ballTransform.rotation : prevBallRot;

            targetTransform.LookAt(new Vector3(ballTransform.position.x, targetTransform.position.y, ballTransform.position.z));
        }
		
		private void LoadStadiumBorders()
		{
			GameObject go = MatchResourcesManager.Instance.GetObjectByID("Stadium");
			
			Stadium comp = go.GetComponent<Stadium>();
			stadiumBorders = comp.StadiumBorder;
			
			MatchResourcesManager.Instance.ReleaseObject(go);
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
