/*
 * Builds an interception drill: two opponents are placed at the ends of a random segment centred
 * on a random point inside the game area, and a rectangular lane around that segment is computed
 * in the XZ plane. Any further opponents and all teammates are then deactivated if they fall
 * inside the lane and activated otherwise. The private fields carry the point, direction and lane
 * corners from SetupTheInterceptScene through PrepareLines to IntersectThePath, so PrepareLines
 * must run after the opponent points are set and before any check. The two Execute overloads
 * differ only in how stadiumGameObject is found.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Schema;
using Utils;

namespace Schema
{
    public class InterceptSetupBehaviour : SchemaBehaviour
    {
        #region fields
        [SerializeField]
        private float minMidDistanceBetweenOpponent;
        [SerializeField]
        private float maxMidDistanceBetweenOpponent;
        [SerializeField]
        private float displaceField;
        [SerializeField]
        private float halfWidthOfIntersect;
        [SerializeField]
        private float halfHeightOfIntersect;
        [SerializeField]
        private string stadiumId_editorTime = "Stadio_street";
        /// <summary>
        /// Set by Execute before each setup; GetStadiumComponent reads it.
        /// </summary>
        private GameObject stadiumGameObject;
        private Stadium stadiumBehaviour;

        private Vector3 pointInField = Vector3.zero;
        private Vector3 perpedicularVector = Vector3.zero;
        private Vector2 line1Point1;
        private Vector2 line1Point2;
        private Vector2 line2Point1;
        private Vector2 line2Point2;
        private Vector2 pointToCheck;
        private Vector3 direction;
        private Vector3 pointOpp1;
        private Vector3 pointOpp2;
        #endregion

        #region methods
        private void SetupTheInterceptScene(Dictionary<int, List<GameObject>> dictObjects)
        {
            int opponentKey = configuration["Opponent"].GetHashCode();
            int teammateKey = configuration["Teammate"].GetHashCode();
            
            GetStadiumComponent();
            List<GameObject> opponents;
            // If no opponents are registered under the key, nothing is moved or toggled; teammates
            // are checked only when opponents exist.
            if (dictObjects.TryGetValue(opponentKey, out opponents)) 
            {
                stadiumBehaviour.StadiumBorder.GetPointInGameArea(ref pointInField, displaceField);
                pointInField.y = opponents[0].transform.position.y;
                // A random horizontal direction: the sphere sample is flattened to y 0 and
                // renormalized.
                direction = UnityEngine.Random.onUnitSphere;
                direction.y = 0;
                direction.Normalize();
                GeometryTool.PerpendicularVector(direction, ref perpedicularVector);
                // magOpp is half the spacing, so a range of 3 to 5 puts the two opponents 6 to 10
                // units apart on either side of pointInField.
                float magOpp = (UnityEngine.Random.Range(minMidDistanceBetweenOpponent, maxMidDistanceBetweenOpponent));
                pointOpp1 = pointInField + direction * magOpp;
                pointOpp2 = pointInField + -direction * magOpp;
                PrepareLines();
                // The first two opponents form the lane ends, so the list needs at least two
                // entries; entries from index 2 on are only shown or hidden.
                opponents[0].transform.position = pointOpp1;
                opponents[1].transform.position = pointOpp2;
                Debug.DrawLine(opponents[0].transform.position, opponents[1].transform.position, Color.blue, 5.0f);
                
                for (int i = 2; i < opponents.Count; i++)
                {
                    IntersectThePath(opponents[i]);
                }
                
                List<GameObject> teammates;
                if (dictObjects.TryGetValue(teammateKey, out teammates))
                {
                    for (int i = 0; i < teammates.Count; i++)
                    {
                        IntersectThePath(teammates[i]);
                    }
                }
            }
        }

        private void PrepareLines()
        {
            // Corners are stored as 2D points with world x in x and world z in y; line1 lies on
            // the +perpedicularVector side and line2 on the other, and each end reaches
            // halfHeightOfIntersect past its opponent. With magOpp 5, halfHeight 1 and halfWidth
            // 2, the lane is 12 long and 4 wide.
            line1Point1.x = pointOpp1.x + perpedicularVector.x * halfWidthOfIntersect + direction.x * halfHeightOfIntersect;
            line1Point1.y = pointOpp1.z + perpedicularVector.z * halfWidthOfIntersect + direction.z * halfHeightOfIntersect;
            line1Point2.x = pointOpp2.x + perpedicularVector.x * halfWidthOfIntersect + (-direction.x) * halfHeightOfIntersect;
            line1Point2.y = pointOpp2.z + perpedicularVector.z * halfWidthOfIntersect + (-direction.z) * halfHeightOfIntersect;
            line2Point1.x = pointOpp1.x + (-perpedicularVector.x) * halfWidthOfIntersect + direction.x * halfHeightOfIntersect;
            line2Point1.y = pointOpp1.z + (-perpedicularVector.z) * halfWidthOfIntersect + direction.z * halfHeightOfIntersect;
            line2Point2.x = pointOpp2.x + (-perpedicularVector.x) * halfWidthOfIntersect + (-direction.x) * halfHeightOfIntersect;
            line2Point2.y = pointOpp2.z + (-perpedicularVector.z) * halfWidthOfIntersect + (-direction.z) * halfHeightOfIntersect;
            
            // Outline drawn at height 0 for five seconds so the lane can be seen in the editor.
            Debug.DrawLine(new Vector3(line1Point1.x, 0, line1Point1.y), new Vector3(line1Point2.x, 0, line1Point2.y), Color.magenta, 5.0f);
            Debug.DrawLine(new Vector3(line2Point1.x, 0, line2Point1.y), new Vector3(line2Point2.x, 0, line2Point2.y), Color.magenta, 5.0f);
            Debug.DrawLine(new Vector3(line1Point1.x, 0, line1Point1.y), new Vector3(line2Point1.x, 0, line2Point1.y), Color.magenta, 5.0f);
            Debug.DrawLine(new Vector3(line1Point2.x, 0, line1Point2.y), new Vector3(line2Point2.x, 0, line2Point2.y), Color.magenta, 5.0f);
        }

        private void IntersectThePath(GameObject obj)
        {
            // Only x and z are tested, so an object's height never affects whether it is inside
            // the lane.
            pointToCheck.x = obj.transform.position.x;
            pointToCheck.y = obj.transform.position.z;

            // An object is hidden when it lies inside the lane, between both pairs of opposite sides,
            // so it cannot block the pass; anything outside is made active again.
            bool toDeactivate = (GeometryTool.BetweenTwoLine(line1Point1, line2Point1, line1Point2, line2Point2, pointToCheck) && GeometryTool.BetweenTwoLine(line1Point1, line1Point2, line2Point1, line2Point2, pointToCheck));
            obj.SetActive(!toDeactivate);
        }

        private void GetStadiumComponent()
        {
            stadiumBehaviour = stadiumGameObject.GetComponent<Stadium>();
        }

        public override void Execute(Area schemaArea, Dictionary<int, List<GameObject>> args)
        {
            stadiumGameObject = MatchResourcesManager.Instance.GetObjectByID("Stadium");
            MatchResourcesManager.Instance.ReleaseObject(stadiumGameObject);
            SetupTheInterceptScene(args);
        }

        public override void Execute(Dictionary<int, List<GameObject>> args)
        {
            stadiumGameObject = GameObject.Find(this.stadiumId_editorTime);
            SetupTheInterceptScene(args);
        }

        #endregion
    }
}
