/*
 * Positions opponents around each team mate, covering the roles listed in the man-marking
 * teamMates configuration one after another. For every team mate, the opponents are taken from the
 * end of the opponent list in two batches. The first batch is placed on the line between the ball
 * and a point behind the team mate. The second batch is spread across the team mate's right axis.
 * Each opponent is placed at most once, and placement stops once the pool runs out. The settings
 * for each role come from the serialized ManMarkingInfo entry whose AreaId matches the role name.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Schema
{
    public class ManMarkingFrontBehaviour : SchemaBehaviour 
    {
        /// <summary>
        /// The length of each array sets how many opponents that step takes, and each element is a
        /// blend fraction for one opponent; the Range attribute only limits the inspector slider.
        /// </summary>
        [System.Serializable]
        public class ManMarkingInfo
        {
            [SerializeField]
            private string areaId;
            public string AreaId
            {
                get
                {
                    return areaId;
                }
            }
            [Range(0, 1)]
            [SerializeField]
            private float[] distanceMateBall;
            public float[] DistanceMateBall
            {
                get
                {
                    return distanceMateBall;
                }
            }
            [Range(0, 1)]
            [SerializeField]
            private float[] distanceMateRight;
            public float[] DistanceMateRight
            {
                get
                {
                    return distanceMateRight;
                }
            }
            [SerializeField]
            private float maxDistancePlayerRight = 20f;
            public float MaxDistancePlayerRight
            {
                get
                {
                    return maxDistancePlayerRight;
                }
            }
        }

        [SerializeField]
        private List<ManMarkingInfo> manMarkingInfo;

		private void ManMarkingFront(Dictionary<int, List<GameObject>> dictObjects) {
			string ball = configuration["Ball"];
			Transform ballTransform = dictObjects [ball.GetHashCode()] [0].transform;
			string opponent = configuration["Opponent"];
			List<GameObject> opponentList = dictObjects [opponent.GetHashCode()];
			int currOpponentAmount = opponentList.Count;

			List<GameObject> opponentBuffer = new List<GameObject>();
            foreach (string role in StaticConf.SchemaBehaviorConfID.ManMarkingBehaviour.teamMates.Keys)
            {
                int roleInt = role.GetHashCode();
                // Roles with no objects in the dictionary are skipped, and so is every role once
                // all opponents have been assigned.
                if (currOpponentAmount > 0 && dictObjects.ContainsKey(roleInt))
                {
                    List<GameObject> teamMates = dictObjects[roleInt];
                    for(int t = 0; t < teamMates.Count; t++)
                    {
                        Transform teamMateTransform = teamMates[t].transform;
                        // Every role that is present in the dictionary needs a matching
                        // ManMarkingInfo entry, because GetManMarkingList returns null when there
                        // is no match.
                        ManMarkingInfo info = GetManMarkingList(role);
                        SetOpponentList(ref opponentBuffer, opponentList, ref currOpponentAmount, info.DistanceMateBall.Length);
                        RepositionOpponentFromMateBall(teamMateTransform, opponentBuffer, info, ballTransform);
                        // The buffer is cleared after each step so that the next batch holds only
                        // newly taken opponents.
                        opponentBuffer.Clear();

                        SetOpponentList(ref opponentBuffer, opponentList, ref currOpponentAmount, info.DistanceMateRight.Length);
                        RepositionOpponentFromMateRight(teamMateTransform, opponentBuffer, info, ballTransform);
                        opponentBuffer.Clear();
                    }
                }
            }
		}

		/// <summary>
		/// The far point reflects the ball through the team mate, and the opponent is blended
		/// between that point and the ball. For example, with the ball at (10,0,0) and the mate at
		/// the origin, a fraction of 1 gives (-10,0,0), 0.5 puts the opponent on the mate, and 0.75
		/// gives (-5,0,0). The height is forced to 0, and the opponent faces from the mate toward
		/// the ball.
		/// </summary>
		private void RepositionOpponentFromMateBall(Transform teamMate, List<GameObject> opponents, ManMarkingInfo manMarkingInfo, Transform ball) {
			for (int o = 0, d = 0; o < opponents.Count && d < manMarkingInfo.DistanceMateBall.Length; o++, d++) {
				Transform opponentTransform = opponents [o].transform;
				Vector3 opPosBuffer = opponentTransform.position;
				Vector3 forward = (ball.position - teamMate.position).normalized; 
				opponentTransform.forward = forward;
				Vector3 distance = teamMate.transform.position + forward * - Vector3.Distance(ball.position, teamMate.position);

				opPosBuffer = distance * (manMarkingInfo.DistanceMateBall [d]) + ball.position * (1 - manMarkingInfo.DistanceMateBall [d]);
				opPosBuffer.y = 0;
				opponentTransform.position = opPosBuffer;
			}
		}

		/// <summary>
		/// The fraction blends between the mate's position minus right × MaxDistancePlayerRight (at
		/// fraction 1) and plus right × MaxDistancePlayerRight (at fraction 0). With the default 20
		/// and a fraction of 0.25, the opponent ends up 10 units along the mate's right. The facing
		/// set first is overwritten at the end, so the opponent finally faces from the mate toward
		/// the ball.
		/// </summary>
		private void RepositionOpponentFromMateRight(Transform teamMate, List<GameObject> opponents, ManMarkingInfo manMarkingInfo, Transform ball) {
			for (int o = 0, d = 0; o < opponents.Count && d < manMarkingInfo.DistanceMateRight.Length; o++, d++) {
				Transform opponentTransform = opponents [o].transform;
				Vector3 opPosBuffer = opponentTransform.position;
				opponentTransform.forward = teamMate.forward;
				Vector3 rightDistance = teamMate.position + teamMate.right * -manMarkingInfo.MaxDistancePlayerRight;
				Vector3 leftDistance = teamMate.position + teamMate.right * manMarkingInfo.MaxDistancePlayerRight;

				opPosBuffer = rightDistance * (manMarkingInfo.DistanceMateRight [d]) + leftDistance * (1 - manMarkingInfo.DistanceMateRight[d]);
				opPosBuffer.y = 0;
				opponentTransform.position = opPosBuffer;

				Vector3 forward = (ball.position - teamMate.position).normalized; 
				opponentTransform.forward = forward;
			}
		}

        /// <summary>
        /// Linear search; when two entries share an AreaId, the first one wins.
        /// </summary>
        private ManMarkingInfo GetManMarkingList(string areaId)
        {
            for(int i = 0; i < manMarkingInfo.Count; i++)
            {
                if (manMarkingInfo[i].AreaId == areaId)
                {
                    return manMarkingInfo[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Takes min(requested, remaining) items from the tail, from the highest index down, and
        /// reduces the remaining count by that amount; for example, with 5 remaining and 3
        /// requested, it adds indices 4, 3 and 2 and leaves 2 remaining.
        /// </summary>
        private void SetOpponentList(ref List<GameObject> opponentBuffer, List<GameObject> opponentList, ref int opponentAmount, int opponentAmountRequested)
        {
            int amountToAdd = opponentAmountRequested > opponentAmount ? opponentAmount : opponentAmountRequested;
            for (int i = opponentAmount-1; i >= (opponentAmount - amountToAdd); i--)
            {
                opponentBuffer.Add(opponentList[i]);
            }
            opponentAmount = opponentAmount - amountToAdd;
        }

        public override void Execute(Area schemaArea, Dictionary<int, List<GameObject>> args)
        {
            ManMarkingFront(args);
        }

        public override void Execute(Dictionary<int, List<GameObject>> args)
        {
            ManMarkingFront(args);
        }
    }
}
