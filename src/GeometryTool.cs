/*
 * Small 2D geometry tests on Vector2 and on the XZ plane of Vector3: circle and line contact,
 * which side of a line a point lies on, and a horizontal perpendicular.
 */
using UnityEngine;

public static class GeometryTool
{
	static readonly Vector3 up = Vector3.up;

	public static bool CircleLineIntersectXZ (Vector3 pointA, Vector3 pointB, Vector3 centerCircle, float radius)
	{
		// Moving the circle to the origin lets CircleLineIntersect assume a centre at (0,0); z
		// becomes the 2D y.
		Vector3 shiftedPointA = (pointA - centerCircle);
		Vector3 shiftedPointB = (pointB - centerCircle);
		return CircleLineIntersect(Vector2.right*shiftedPointA.x+Vector2.up*shiftedPointA.z, 
		                           Vector2.right*shiftedPointB.x+Vector2.up*shiftedPointB.z, radius);
	}

	//from  http://mathworld.wolfram.com/Circle-LineIntersection.html
	public static bool CircleLineIntersect (Vector2 pointA, Vector2 pointB, float radius)
	{
		float rr = (radius * radius);
		float dx = pointB.x - pointA.x;
		float dy = pointB.y - pointA.y;
		float dr = (dx * dx + dy * dy);
		float D = pointA.x * pointB.y - pointB.x * pointA.y;
		// Tests the infinite line, not the segment: A(-2,1), B(2,1) and r=1 give dr=16 and D=-4,
		// so delta is 16-16=0, a tangent, and the result is true.
		float delta = rr * dr - D * D;
		return delta >= 0f;
	}

	public static float SideOfLine (Vector2 linePoint1, Vector2 linePoint2, Vector2 pointToCheck)
	{
		// Mathf.Sign returns 1 for zero, so points on the line count as the positive side.
		return Mathf.Sign ((linePoint2.x - linePoint1.x) * (pointToCheck.y - linePoint1.y) - (linePoint2.y - linePoint1.y) * (pointToCheck.x - linePoint1.x));
	}

	public static bool BetweenTwoLine (Vector2 line1Point1, Vector2 line1Point2, Vector2 line2Point1, Vector2 line2Point2, Vector2 pointToCheck)
	{
		float side1 = SideOfLine (line1Point1, line1Point2, pointToCheck);
		float side2 = SideOfLine (line2Point1, line2Point2, pointToCheck); 
		
		return !(side1 == side2);
	}

	// restituisce un vettore perpendicolare a quello in input
	public static void PerpendicularVector (Vector3 iNorm, ref  Vector3 oNorm)
	{
		iNorm.Normalize ();
		// The cross with up is perpendicular to both iNorm and up; if iNorm is parallel to up,
		// oNorm is the zero vector.
		oNorm =  Vector3.Cross (iNorm, up);
	}
}
