/*
 * Shifts the goalkeeper sideways along the goal line in proportion to how far the ball sits off
 * the goal's central axis. The goal centre and bottom posts come from the Stadium half on the
 * player side. The angle between goal-to-ball and goal-to-stadium-centre is scaled by angleParam,
 * and the keeper moves up to half the goal width toward the side given by the ball's position
 * along the goal's right axis.
 */
using System.Collections.Generic;

using Schema;
using UnityEngine;
using Utils;

namespace Schema
{
	public class GoalkeeperPositionBehaviour : SchemaBehaviour
	{
        #region fields
		[SerializeField]
		private float angleParam = 45f;
        [SerializeField]
        private string stadiumId_editorTime = "Stadio_street";
        #endregion

        #region methods
		private void SetGoalInfo(Stadium.Info stadium, out Transform goalCenter, out Transform goalLeft, out Transform  goalRight)
		{
			goalCenter = stadium.goalCenter;
			goalLeft = stadium.goalPostBL;
			goalRight = stadium.goalPostBR;
		}

        private void GoalkeeperPositionBehaviourAction(Dictionary<int, List<GameObject>> dictObjects, GameObject stadiumGO)
        {
			//obtain the hash code of the information needed
			string ballKey = configuration["Ball"];
			string keeperKey = configuration["KeeperPos"];
			
			//reference to Objects inside dictObjects
			Transform ball = dictObjects[ballKey.GetHashCode()][0].transform;
			Transform keeperPos = dictObjects[keeperKey.GetHashCode()][0].transform;
			
			//stadium reference
			Stadium stadiumComp = stadiumGO.GetComponent<Stadium>();
			
			Transform goalCenter = null;
			Transform goalLeft = null;
			Transform goalRight = null;
			SetGoalInfo((stadiumComp.side == Stadium.PlayerSide.North) ? stadiumComp.StadiumNorth: stadiumComp.StadiumSouth, out goalCenter, out goalLeft, out goalRight);

			Vector3 ballDirectionXZ = (ball.position - goalCenter.position).normalized;
			Vector3 goalCenterDirection = (stadiumComp.transform.position - goalCenter.position).normalized;
			// Crossing world up with the into-pitch direction gives a horizontal axis running
			// along the goal line.
			Vector3 goalCenterRight = Vector3.Cross(Vector3.up, goalCenterDirection).normalized;
			
			float angleBetweenGoalCenterToBallAndGoalCenterToStadiumCenter = Vector3.Angle(ballDirectionXZ, goalCenterDirection);
			// The sign uses the ball's world position, not its offset from the goal centre.
			float sign = Mathf.Sign(Vector3.Dot(ball.position, goalCenterRight));
			angleBetweenGoalCenterToBallAndGoalCenterToStadiumCenter /= angleParam; // normalize
			// With angleParam 45, a ball 30 degrees off axis gives 0.67, and anything at or beyond
			// 45 degrees gives 1.
			angleBetweenGoalCenterToBallAndGoalCenterToStadiumCenter = Mathf.Clamp01(angleBetweenGoalCenterToBallAndGoalCenterToStadiumCenter); // clamp value between (0, 1)
			
			float goalDistnace = Vector3.Distance(goalLeft.position, goalRight.position) / 2.0f;
			// Posts 8 apart give a half width of 4, so a factor of 0.67 moves the keeper about
			// 2.67 units.
			float distanceFromGoalPole = goalDistnace * angleBetweenGoalCenterToBallAndGoalCenterToStadiumCenter;
			
			Vector3 keeperForward = keeperPos.forward;
			keeperPos.forward = goalCenterDirection;
			// The offset is added to the keeper's current position, so each execution moves it
			// further; its forward is put back afterwards.
			keeperPos.position += sign * distanceFromGoalPole * goalCenterRight;
			keeperPos.forward = keeperForward;

        }
 
        public override void Execute(Area schemaArea, Dictionary<int, List<GameObject>> args)
        {
            GameObject stadiumGameObject = MatchResourcesManager.Instance.GetObjectByID("Stadium");
            GoalkeeperPositionBehaviourAction(args, stadiumGameObject);
            MatchResourcesManager.Instance.ReleaseObject(stadiumGameObject);
        }

        public override void Execute(Dictionary<int, List<GameObject>> args)
        {
            GameObject stadiumGameObject = GameObject.Find(this.stadiumId_editorTime);
            GoalkeeperPositionBehaviourAction(args, stadiumGameObject);

        }

        #endregion
    }
}
