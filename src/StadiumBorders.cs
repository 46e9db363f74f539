/*
 * Derives the pitch and goal areas from marker objects in a Stadium and answers containment
 * queries about them. Positions are projected onto the XZ plane, so each Rect keeps world x in x
 * and world z in y. Heights are checked separately, against the ground and the north goal's top
 * post. The constructor computes every rect once and picks the north or south goal for the side it
 * is given. Later queries scale those rects about their centers by a displace factor.
 */
using UnityEngine;
using System;

public class StadiumBorders {

		float floorY;
		float topGoalpostY;

		Stadium stadium;

		/// <summary>
		/// Scratch value that AreaContains reuses for each query.
		/// </summary>
		Vector2 target2DPosition;

		Rect gameAreaRect = new Rect(0, 0, 0, 0);
		Rect toCheckAreaGoalsRect = new Rect(0, 0, 0, 0);
		Rect goalsAreaRectNorth = new Rect(0, 0, 0, 0);
		Rect goalsAreaRectSouth = new Rect(0, 0, 0, 0);

		public StadiumBorders(Stadium stadiumInstance, Stadium.PlayerSide iSide){
				stadium = stadiumInstance;
				CalculateBorders (iSide);
		}

		~StadiumBorders(){
				stadium = null;
		}

		public float LongSide {
				get {
						return gameAreaRect.width;
				}
		}

		public float ShortSide {
				get {
						return gameAreaRect.height;
				}
		}

		/// <summary>
		/// The game area spans from the south cornerFlagR (min corner) to the north cornerFlagL
		/// (max corner). Each goal rect spans from a front post to a depth marker.
		/// </summary>
		void CalculateBorders(Stadium.PlayerSide iSide){

				Vector3 maxPos, minPos;

				maxPos = stadium.StadiumNorth.cornerFlagL.transform.position;
				minPos = stadium.StadiumSouth.cornerFlagR.transform.position;

				gameAreaRect.x = minPos.x;
				gameAreaRect.y = minPos.z;
				gameAreaRect.width = maxPos.x - minPos.x;
				gameAreaRect.height = maxPos.z - minPos.z;

				maxPos = stadium.StadiumNorth.goalPostDepthBL.transform.position;
				minPos = stadium.StadiumNorth.goalPostBR.transform.position;
				goalsAreaRectNorth.x = minPos.x;
				goalsAreaRectNorth.y = minPos.z;
				goalsAreaRectNorth.width = maxPos.x - minPos.x;
				goalsAreaRectNorth.height = maxPos.z - minPos.z;

				maxPos = stadium.StadiumSouth.goalPostBL.transform.position;
				minPos = stadium.StadiumSouth.goalPostDepthBR.transform.position;
				goalsAreaRectSouth.x = minPos.x;
				goalsAreaRectSouth.y = minPos.z;
				goalsAreaRectSouth.width = maxPos.x - minPos.x;
				goalsAreaRectSouth.height = maxPos.z - minPos.z;

				// Rect is a struct, so this copies the chosen goal rect, and the goal queries use
				// only this copy.
				toCheckAreaGoalsRect = (iSide == Stadium.PlayerSide.North) ? goalsAreaRectNorth : goalsAreaRectSouth;
				floorY = stadium.ground.position.y;
				topGoalpostY = stadium.StadiumNorth.goalPostTL.transform.position.y;
		}

		public bool GameAreaContains(Vector3 targetPosition){
				return GameAreaContains(targetPosition, 1);
		}

		/// <summary>
		/// displace scales the rect about its center. For example, 0.9 on a 100 x 60 area gives a
		/// 90 x 54 area with the same center, so the test is stricter near the edges.
		/// </summary>
		public bool GameAreaContains(Vector3 targetPosition, float displace){
				return AreaContains(targetPosition, GetRectDisplaced(gameAreaRect, displace, gameAreaRect.center));
		}

		/// <summary>
		/// Picks a uniform random point inside the scaled game area; the Vector2 holds world x and
		/// z in its x and y.
		/// </summary>
		public void GetPointInGameArea(out Vector2 targetPosition, float displace){
				Rect rdisplaced = GetRectDisplaced(gameAreaRect, displace, gameAreaRect.center);
				Drawing.WireRectXZDebug(Color.red * displace, rdisplaced, 2, 10000);

				targetPosition.x = UnityEngine.Random.Range(rdisplaced.xMin, rdisplaced.xMax);
				targetPosition.y = UnityEngine.Random.Range(rdisplaced.yMin, rdisplaced.yMax);
		}

		/// <summary>
		/// Overwrites only x and z, keeping the caller's y.
		/// </summary>
		public void GetPointInGameArea(ref Vector3 oTargetPosition, float displace){
				Rect rdisplaced = GetRectDisplaced(gameAreaRect, displace, gameAreaRect.center);
				Drawing.WireRectXZDebug (Color.red * displace, rdisplaced, 2, 10000.0f);

				oTargetPosition.x = UnityEngine.Random.Range(rdisplaced.xMin, rdisplaced.xMax);
				oTargetPosition.z = UnityEngine.Random.Range(rdisplaced.yMin, rdisplaced.yMax);
		}

		public bool GoalsContains(Vector3 targetPosition){
				return GoalsContains(targetPosition, 1);
		}

		/// <summary>
		/// Besides the XZ test, y must lie between floorY and topGoalpostY times displace. With
		/// topGoalpostY 2 and displace 1.1 the upper limit is 2.2, scaled from world zero rather
		/// than from the floor.
		/// </summary>
		public bool GoalsContains(Vector3 targetPosition, float displace){
			return AreaContains(targetPosition, GetRectDisplaced(toCheckAreaGoalsRect, displace, toCheckAreaGoalsRect.center)) 
						&& (targetPosition.y >= floorY && targetPosition.y <= topGoalpostY*displace);
		}

		/// <summary>
		/// Same test with separate x and z factors; displace.y scales both the rect's z extent and
		/// the height limit.
		/// </summary>
		public bool GoalsContains(Vector3 targetPosition, Vector2 displace){
				return AreaContains(targetPosition, GetRectDisplaced(toCheckAreaGoalsRect, displace, toCheckAreaGoalsRect.center)) 
					&& (targetPosition.y >= floorY && targetPosition.y <= topGoalpostY*displace.y);
		}

		/// <summary>
		/// iRect is passed by value, so the caller's rect is unchanged. Setting center after
		/// resizing keeps the scaled rect centered on iCenter.
		/// </summary>
		Rect GetRectDisplaced(Rect iRect, float iDisplace, Vector2 iCenter){
			iRect.height =  iRect.height * iDisplace;
			iRect.width = iRect.width * iDisplace;
			iRect.center = iCenter;
			return iRect; 
		}

		Rect GetRectDisplaced(Rect iRect, Vector2 iDisplace, Vector2 iCenter){
				iRect.height =  iRect.height * iDisplace.y;
				iRect.width = iRect.width * iDisplace.x;
				iRect.center = iCenter;
				return iRect; 
		}
		
		bool AreaContains(Vector3 targetPosition, Rect rectToCheck){
				target2DPosition = Vector2.right * targetPosition.x + Vector2.up * targetPosition.z;
				return rectToCheck.Contains(target2DPosition);
		}

		/// <summary>
		/// Centered on the origin with zero height, whatever the game area's actual position.
		/// </summary>
		public Bounds bounds() {
				return new Bounds(new Vector3(0, 0, 0), new Vector3(gameAreaRect.width, 0, gameAreaRect.height));
		}

		public Rect GameAreaRect(){
				return gameAreaRect;
		}
};
