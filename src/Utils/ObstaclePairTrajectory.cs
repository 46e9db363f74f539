using UnityEngine;
using System.Collections.Generic;

namespace Utils
{
    /// <summary>
    /// Control points of a path that starts at a point and passes through the gap of every
    /// obstacle pair (two poles or cones).
    /// </summary>
    public static class ObstaclePairTrajectory
    {
        /// <summary>
        /// The start point, then the middle of each pair raised by height, taking each time the
        /// pair nearest to the last point, so the path visits the gaps in the order the ball
        /// would meet them.
        /// </summary>
        public static List<Vector3> SearchControlPoint(PairOfTarget<Vector3>[] obstacles, Vector3 startPoint, float height)
        {
            List<Vector3> controlPoints = new List<Vector3>();
            controlPoints.Add(startPoint);

            List<Vector3> gaps = new List<Vector3>();
            for (int i = 0; i < obstacles.Length; i++)
            {
                gaps.Add(Vector3.Lerp(obstacles[i].first, obstacles[i].second, 0.5f) + Vector3.up * height);
            }

            Vector3 current = startPoint;
            while (gaps.Count > 0)
            {
                int nearest = 0;
                for (int i = 1; i < gaps.Count; i++)
                {
                    if ((gaps[i] - current).sqrMagnitude < (gaps[nearest] - current).sqrMagnitude)
                    {
                        nearest = i;
                    }
                }
                current = gaps[nearest];
                controlPoints.Add(current);
                gaps.RemoveAt(nearest);
            }

            return controlPoints;
        }
    }
}
