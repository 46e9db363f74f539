/*
 * Sets up a free kick around the ball's current position: the ball is aimed at the goal centre,
 * the kicker is placed just behind it, the keeper stands between the goal centre and the post
 * farther from the ball, and the barrier is lined up between the ball and the nearer post. Objects
 * come from the dictionary through configured keys hashed with GetHashCode, and the posts are read
 * from the Stadium half matching the player side. ExecuteFreeKick places everything and
 * MoveBarrier extends the barrier from its first player.
 */
using System.Collections.Generic;

using UnityEngine;
using Schema;
using Utils;

namespace Schema
{
    public class FreeKickBehaviour : SchemaBehaviour
    {
        #region fields
        [SerializeField]
		private float displaceFromGoalPost = 0f;
		[SerializeField]
		public float distanceBetweenBallAndPlayer = 10.15f;
        [SerializeField]
        private float displaceBetweenPlayers = 0.85f;
        #endregion

        private void ExecuteFreeKick(Dictionary<int, List<GameObject>> dictObjects)
        {
			//initialize hash code of the reference objects 
			string ballKey = configuration["Ball"];
			string playerKey = configuration["Player"];
			string keeperKey = configuration["Keeper"];
			string barrierKey = configuration["Barrier"];
			
            //reference to Objects inside dictObjects
            Transform ball = dictObjects[ballKey.GetHashCode()][0].transform;
            
            GameObject go = MatchResourcesManager.Instance.GetObjectByID("Stadium");
            Stadium stadium = go.GetComponent<Stadium>();
			MatchResourcesManager.Instance.ReleaseObject(go);

            Vector3 posGoalMin = Vector3.zero;
            Vector3 posGoalMax = Vector3.zero;
            float displaceGoalPostSign;

            if (stadium.side == Stadium.PlayerSide.South)
            {
                posGoalMin = stadium.StadiumSouth.goalPostTR.position;
                posGoalMax = stadium.StadiumSouth.goalPostTL.position;
                // The negated sign of the x difference between the depth post and the bottom-right
                // post decides which way displaceFromGoalPost shifts the keeper along x.
                displaceGoalPostSign = -Mathf.Sign(stadium.StadiumSouth.goalPostDepthBR.position.x - stadium.StadiumSouth.goalPostBR.position.x);;
            }
            else
            {
                posGoalMin = stadium.StadiumNorth.goalPostTL.position;
                posGoalMax = stadium.StadiumNorth.goalPostTR.position;
                displaceGoalPostSign = -Mathf.Sign(stadium.StadiumNorth.goalPostDepthBR.position.x - stadium.StadiumNorth.goalPostBR.position.x);
            }

            Vector3 ballPosition = ball.position;
            float distanceMin = Vector3.Distance(ballPosition, posGoalMin);
            float distanceMax = Vector3.Distance(ballPosition, posGoalMax);

            Vector3 posGoalBase = Vector3.zero;
            Vector3 posGoalOpp = Vector3.zero;
            // The post nearer the ball becomes the base for the barrier, and the other post is
            // used for the keeper.
            if (distanceMin < distanceMax)
            {
                posGoalBase = posGoalMin;
                posGoalOpp = posGoalMax;
            }
            else
            {
                posGoalBase = posGoalMax;
                posGoalOpp = posGoalMin;
            }

            Vector3 posGoalCenter = Vector3.Lerp(posGoalMin, posGoalMax, 0.5f);
            // A point a quarter of the goal width in from the nearer post; the barrier's aim line
            // points at it.
            Vector3 posGoalBase75 = Vector3.Lerp(posGoalBase, posGoalCenter, 0.5f);

            GameObject player = dictObjects[playerKey.GetHashCode()][0];

            ball.LookAt(posGoalCenter);

            Vector3 playerPos = player.transform.position;
            float playerHeight = player.transform.position.y;
            playerPos.x = ballPosition.x;
            playerPos.z = ballPosition.z;
            player.transform.position = playerPos;
			player.transform.rotation = ball.rotation;

			// The kicker shares the ball's rotation, so stepping back along its forward puts it
			// 1.25 units behind the ball on the line to the goal centre; its height is restored
			// next because the ball's forward can be tilted toward the goal centre.
			player.transform.position += -player.transform.forward * 1.25f;

            playerPos = player.transform.position;
            playerPos.y = playerHeight;
            player.transform.position = playerPos;
            //end of player positioning           

            /**aggiusto keeper**/
            GameObject keeper = dictObjects[keeperKey.GetHashCode()][0];
            Vector3 keeperPos = keeper.transform.position;
            // Three quarters of the way from the far post to the goal centre; the keeper keeps its
            // own height.
            Vector3 goalPostPosition = Vector3.Lerp(posGoalOpp, posGoalCenter, 0.75f);
            keeperPos.x = goalPostPosition.x + displaceFromGoalPost * displaceGoalPostSign;
            keeperPos.z = goalPostPosition.z;
            keeper.transform.position = keeperPos;

            keeper.transform.LookAt(ball);
            /**end of keeper positioning**/

            /**barrier positioning**/
            List<GameObject> opponents = dictObjects[barrierKey.GetHashCode()];
            int firstOpponentIndex = 0;
            Vector3 direction = (posGoalBase75 - ballPosition).normalized;
			// w is the distance from the nearer post to a point distanceBetweenBallAndPlayer along
			// the aim line; the first barrier player is then put that far from the post on the
			// post-to-ball line, at the height of its SchemaPivot child.
			Vector3 a = ballPosition + distanceBetweenBallAndPlayer * direction;
            Vector3 b = a - posGoalBase;
            float w = b.magnitude;
            b = ballPosition - posGoalBase;
            Vector3 alpha = b / b.magnitude;
            Vector3 piv = Tools.FindTransform(opponents[firstOpponentIndex].transform, "SchemaPivot").transform.position;
            Vector3 firstOpponentPos = Vector3.right * (posGoalBase.x + alpha.x * w) + Vector3.up * (piv.y) + Vector3.forward * (posGoalBase.z + alpha.z * w);
            opponents[firstOpponentIndex].transform.position = firstOpponentPos;
            opponents[firstOpponentIndex].transform.forward = -direction;
            // Which post is the base picks the sign of the spacing, and so the side, along the
            // first player's right vector, that the rest of the barrier extends to.
            if (posGoalBase == posGoalMin)
            {
                MoveBarrier(opponents, firstOpponentIndex, firstOpponentPos, -displaceBetweenPlayers, direction, ballPosition);
            }
            else
            {
                MoveBarrier(opponents, firstOpponentIndex, firstOpponentPos, displaceBetweenPlayers, direction, ballPosition);
            }
            /**end of barrier positioning*/
        }

       private void MoveBarrier(List<GameObject> opponents, int firstIndexOpponent, Vector3 firstOpponentPos, float displace, Vector3 direction, Vector3 ballPosition)
        {
            // Each player takes the previous position's x and z, keeps its own pivot's height and
            // faces back along the aim line, and the next position is offset by displace along its
            // right; since all face the same way they form a straight line spaced |displace| apart
            // (0.85 by default), and a single-player barrier leaves the loop unused.
            Vector3 previousPosition = firstOpponentPos + opponents[firstIndexOpponent].transform.right * displace;
            for (int i = firstIndexOpponent + 1; i < opponents.Count; i++)
            {
                Vector3 pivPos = Tools.FindTransform(opponents[i].transform, "SchemaPivot").transform.position;
                pivPos.x = previousPosition.x;
                pivPos.z = previousPosition.z;
                opponents[i].transform.position = pivPos;
                opponents[i].transform.forward = -direction;
                previousPosition = opponents[i].transform.position + opponents[i].transform.right * displace;
            }
        }

        public override void Execute(Area schemaArea, Dictionary<int, List<GameObject>> args)
        {
            ExecuteFreeKick(args);
        }

        public override void Execute(Dictionary<int, List<GameObject>> args)
        {
            ExecuteFreeKick(args);
        }
    }  
}
