using UnityEngine;
using System.Collections.Generic;

namespace Utils
{
    /// <summary>
    /// Samples the Bezier curve of any number of control points.
    /// </summary>
    public static class BezieCurveCalculator
    {
        /// <summary>
        /// Points of the curve from t = 0 to t = 1, step apart in t (step must be above 0); the
        /// first and last control points are always included.
        /// </summary>
        public static List<Vector3> BezieCurve(Vector3[] controlPoints, float step)
        {
            List<Vector3> curve = new List<Vector3>();
            int count = Mathf.CeilToInt(1.0f / step);
            for (int i = 0; i < count; i++)
            {
                curve.Add(GetPoint(controlPoints, i * step));
            }
            curve.Add(controlPoints[controlPoints.Length - 1]);
            return curve;
        }

        /// <summary>
        /// De Casteljau: the control polygon is cut at t until one point is left.
        /// </summary>
        static Vector3 GetPoint(Vector3[] controlPoints, float t)
        {
            Vector3[] points = (Vector3[])controlPoints.Clone();
            for (int level = points.Length - 1; level > 0; level--)
            {
                for (int i = 0; i < level; i++)
                {
                    points[i] = Vector3.Lerp(points[i], points[i + 1], t);
                }
            }
            return points[0];
        }
    }
}
