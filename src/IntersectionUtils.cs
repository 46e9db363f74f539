using UnityEngine;

public static class IntersectionUtils
{
	/**
     * Test if point lies on line segment.
     * 
     * @param v1 vertex 1 of line segment
     * @param v2 vertex 2 of line segment
     * @param p  test point
     * @return true if point lies on segment, false otherwise
     */
	public static bool isPointOnTheLine (Vector2 v1, Vector2 v2, Vector2 p)
	{
		return isPointOnTheLine (v1, v2, p, 0f);
	}

	public static bool isPointOnTheLine (Vector2 v1, Vector2 v2, Vector2 p, float displace)
	{
		// dx is the line's x-leg (v2.x - v1.x) and dy is the line's y-leg (v2.y - v1.y)

		// if dy/dx does not equals (p.y - v1.y)/(p.x - v1.x), the
		// point (test point) is not on the line since the side triangles
		// are not similar    
		if (v2.x - v1.x == 0f || v2.y - v1.y == 0f) {
			return (v2.x - v1.x != 0f || Mathf.Abs (p.x - v1.x) <= MATH_CONSTANT.FLOAT_EPSILON + displace)
				&& (v2.y - v1.y != 0f || Mathf.Abs (p.y - v1.y) <= MATH_CONSTANT.FLOAT_EPSILON + displace);
		}
		float slopeXTest1 = (p.x - v1.x) / (v2.x - v1.x) - MATH_CONSTANT.FLOAT_EPSILON - displace;   
		float slopeYTest = (p.y - v1.y) / (v2.y - v1.y);
		float slopeXTest2 = (p.x - v1.x) / (v2.x - v1.x) + MATH_CONSTANT.FLOAT_EPSILON + displace;   

		// Passes when the y-fraction lies within epsilon plus displace of the x-fraction; the
		// fraction is not limited to 0..1, so points beyond the ends also pass.
		if (slopeXTest1 <= slopeYTest && slopeYTest <= slopeXTest2) {
			return  true;
		}
		return false;
	}

	// perpendicular dot product
	// aka:PDP pseudo-dot-product (another technical term for it is "Exterior Product")

	static float perpDotProduct (Vector2 a, Vector2 b, Vector2 c)
	{
		// Twice the signed area of triangle abc; zero when the three points are collinear.
		return((a.x - c.x) * (b.y - c.y)) - ((a.y - c.y) * (b.x - c.x));
	}

    // epsilon is a small distance threshold that the combination of the
    // floating-point unit's imprecision and methods such as single-precision
    // sqrt() may require for "short-distance" assumptions to function

    // 0.003 chosen as a balance to allow for end/corner-of-the-line cases
    // while minimizing error
	static float getEpsilon (Vector2 a, Vector2 b)
	{
		float dx = b.x - a.x;
		float dy = b.y - a.y;

		float hypoSquared = dx * dx + dy * dy;

		// The tolerance grows with the squared segment length, so it scales with segment size
		// rather than being a fixed distance.
		float epsilon = 0.003f * (hypoSquared);
		return epsilon;
	}

	static bool isPointOnLineviaPDP (Vector2 a, Vector2 b, Vector2 c)
	{ 	// by default, isPointOnLineviaPDP WILL detect points on the same line but outside
		// the actual line segment itself

		return(Mathf.Abs (perpDotProduct (a, b, c)) < getEpsilon (a, b));
	}

	public static bool isPointOnLineSegmentViaCrossProduct (Vector2 a, Vector2 b, Vector2 c)
	{  	// only useful if you want to know if a point lies on a LINE SEGMENT (as opposed
		// to isPointOnLineviaPDP; get the idea? there is a difference)
		if (((a.x <= c.x) && (c.x <= b.x)) || ((b.x <= c.x) && (c.x <= a.x))) {
			if (((a.y <= c.y) && (c.y <= b.y)) || ((b.y <= c.y) && (c.y <= a.y))) {
				return isPointOnLineviaPDP (a, b, c);
			}
		}

		return false;
	}

	private static bool onSegment (Vector2 p, Vector2 q, Vector2 r)
	{
		if (q.x <= Mathf.Max (p.x, r.x) && q.x >= Mathf.Min (p.x, r.x) &&
            q.y <= Mathf.Max (p.y, r.y) && q.y >= Mathf.Min (p.y, r.y))
			return true;
 
		return false;
	}

/*If the orientation is:
 0--> p, q and r are colinear 
 1--> Clockwise 
 2--> Counterclockwise/
 */
	private static int orientation (Vector2 p, Vector2 q, Vector2 r)
	{
		// Sign of the cross product of pq and qr; exact zero comparison means only exactly
		// collinear floats count as collinear.
		float val = (q.y - p.y) * (r.x - q.x) -
                (q.x - p.x) * (r.y - q.y);
 
		if (val == 0) return 0;  // colinear
 
		return (val > 0) ? 1 : 2;  // right or left
	}

	public static bool isSegmentsIntersect (Vector2 p1, Vector2 q1, Vector2 p2, Vector2 q2)
	{
        // Find the four orientations needed for general and
        // special cases
		int o1 = orientation (p1, q1, p2);
		int o2 = orientation (p1, q1, q2);
		int o3 = orientation (p2, q2, p1);
		int o4 = orientation (p2, q2, q1);

        // General case
		if (o1 != o2 && o3 != o4)
			return true;
 
        // Special Cases
        // p1, q1 and p2 are colinear and p2 lies on segment p1q1
		if (o1 == 0 && onSegment (p1, p2, q1)) return true;
	 
        // p1, q1 and p2 are colinear and q2 lies on segment p1q1
		if (o2 == 0 && onSegment (p1, q2, q1)) return true;
	 
        // p2, q2 and p1 are colinear and p1 lies on segment p2q2
		if (o3 == 0 && onSegment (p2, p1, q2)) return true;
	 
         // p2, q2 and q1 are colinear and q1 lies on segment p2q2
		if (o4 == 0 && onSegment (p2, q1, q2)) return true;
	 
		return false; // Doesn't fall in any of the above cases
	}

	// credits :http://stackoverflow.com/questions/563198/how-do-you-detect-where-two-line-segments-intersect
	public static bool isSegmentIntersectOnLine (Vector2 a, Vector2 b, Vector2 c, Vector2 d, ref Vector2 result)
	{
        // Get the segments' parameters.
		float dx12 = b.x - a.x;
		float dy12 = b.y - a.y;
		float dx34 = d.x - c.x;
		float dy34 = d.y - c.y;

        // Solve for t1
		float denominator = (dy34 * dx12 - dx34 * dy12);

		// The parallel check reuses the length-scaled tolerance of the first segment.
		if (Mathf.Abs (denominator) < getEpsilon (a, b)) {
			// The lines are parallel (or close enough).
			return false;
		}
		// t1 is computed from the first segment's vectors but applied along cd at 441, so it is
		// the parameter on the second segment.
		float t1 = (dx12 * (a.y - c.y) - dy12 * (a.x - c.x)) / denominator;
		if (t1 < 0 || t1 > 1) {
			//instersection outside the segment
			return false;
		}

		result = c + (d - c) * t1;

		return true;
	}
}
