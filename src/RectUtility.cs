/*
 * Static helpers for Unity Rects. Some build closed outlines of a rect placed in a world plane as
 * five points, with the first point repeated at the end. Others return the four corners of an
 * oriented rect or turn a screen rect into world points through camera rays. The rest test, clip
 * and split rects. Intersect, Contains, IntersectRect, GetRect and the two-rect SubRect assume
 * negative height, where yMin is the top edge and yMax lies below it.
 */
using System.Linq;
using UnityEngine;
using System;

public static class RectUtility
{
	public static Vector3[] RectWorldXZPoints(Rect rect)
	{
		return RectWorldXZPoints(rect,0);
	}


	public static Vector3[] RectWorldZYPoints(Rect rect)
	{
		return RectWorldZYPoints(rect,0);
	}
	/// <summary>
	/// Rect x maps to world z and rect y maps to world y, at the fixed world x given by xValue.
	/// </summary>
	public static Vector3[] RectWorldZYPoints(Rect rect, float xValue)
	{
		return new Vector3[5]{	Vector3.right * xValue + Vector3.forward * rect.xMin + Vector3.up * rect.yMin,
								Vector3.right * xValue + Vector3.forward * rect.xMax + Vector3.up * rect.yMin,
								Vector3.right * xValue + Vector3.forward * rect.xMax + Vector3.up * rect.yMax,
								Vector3.right * xValue + Vector3.forward * rect.xMin + Vector3.up * rect.yMax,
								Vector3.right * xValue + Vector3.forward * rect.xMin + Vector3.up * rect.yMin};
	}

	
	/// <summary>
	/// Rect x maps to world x and rect y maps to world z, at world y equal to height.
	/// </summary>
	public static Vector3[] RectWorldXZPoints(Rect rect , float height)
	{
		return new Vector3[5]{	Vector3.right * rect.x + Vector3.up	* height + Vector3.forward * rect.y,
								Vector3.right * (rect.x + rect.width)  + Vector3.up	* height + Vector3.forward * rect.y,
								Vector3.right * (rect.x + rect.width)  + Vector3.up	* height + Vector3.forward * (rect.y+rect.height),
								Vector3.right * rect.x + Vector3.up	* height + Vector3.forward * (rect.y+rect.height),
								Vector3.right * rect.x + Vector3.up * height + Vector3.forward * rect.y};
	}

	/// <summary>
	/// Rect x maps to world x and rect y maps to world y, at world z equal to zValue.
	/// </summary>
	public static Vector3[] RectWorldXYPoints(Rect rect , float zValue)
	{
		return new Vector3[5]{	Vector3.right * rect.x + Vector3.forward * zValue + Vector3.up * rect.y,
								Vector3.right * (rect.x + rect.width)  + Vector3.forward * zValue + Vector3.up * rect.y,
								Vector3.right * (rect.x + rect.width)  + Vector3.forward * zValue + Vector3.up * (rect.y+rect.height),
								Vector3.right * rect.x + Vector3.forward	* zValue + Vector3.up * (rect.y+rect.height),
								Vector3.right * rect.x + Vector3.forward * zValue + Vector3.up * rect.y};
	}
	
	/// <summary>
	/// Uses the z component as rect x and y as rect y. The height is bottom y minus top y, so it is
	/// negative when the top is higher: top-left (0,5,2) and bottom-right (0,1,6) give
	/// Rect(2,5,4,-4).
	/// </summary>
	public static Rect GetRect(Vector3 topLeftEdge, Vector3 bottomRightEdge)
	{
		Rect b;
		b = new Rect(topLeftEdge.z, topLeftEdge.y, Mathf.Abs(topLeftEdge.z-bottomRightEdge.z), -(topLeftEdge.y-bottomRightEdge.y));
		
		return b;
	}
	
	/// <summary>
	/// Returns four points, not closed, in the order (-w,+h), (+w,+h), (+w,-h), (-w,-h) along
	/// widthDir and heightDir.
	/// </summary>
	public static Vector3[] RectWorldPoints(Vector3 center,Vector3 widthDir,Vector3 heightDir,float halfWidth ,float  halfHeight)
	{		
		return new Vector3[]{ center + ( widthDir * -halfWidth + heightDir * halfHeight ),
					center + ( widthDir * halfWidth + heightDir * halfHeight ),
					center + ( widthDir * halfWidth + heightDir * -halfHeight ),
					center + ( widthDir * -halfWidth + heightDir * -halfHeight )};
	}
	
	public static bool Intersect(Rect a, Rect b)
	{
		// Returns false when the x ranges are apart or the y ranges are apart; the y tests assume
		// negative height.
		return !(
				(( b.xMin > a.xMax ) || ( b.xMax < a.xMin ))
				|| (( b.yMin < a.yMax) || (b.yMax > a.yMin ))
				);
	}

	/// <summary>
	/// All four comparisons are strict, so a rect that shares any edge with a is not contained. The
	/// y tests follow the negative-height convention.
	/// </summary>
	public static bool Contains( this Rect a , Rect b )
	{
		return ( a.xMin < b.xMin && a.xMax > b.xMax && a.yMin > b.yMin && a.yMax < b.yMax);
	}

	/// <summary>
	/// The corners are taken in the order left-top, right-top, right-bottom, left-bottom in screen
	/// y-up terms, then the first is repeated. Each point lies 0.1 units along its ray from the
	/// camera.
	/// </summary>
	public static Vector3[] RectScreenToWorldPoints( Rect rect , Camera camera)
	{
		Ray[] r = new Ray[]{
			camera.ScreenPointToRay (((Vector2.right * (rect.center.x - rect.width / 2)) + (Vector2.up * (rect.center.y + rect.height / 2)))),
			camera.ScreenPointToRay (((Vector2.right * (rect.center.x + rect.width / 2)) + (Vector2.up * (rect.center.y + rect.height / 2)))),
			camera.ScreenPointToRay (((Vector2.right * (rect.center.x + rect.width / 2)) + (Vector2.up * (rect.center.y - rect.height / 2)))),
			camera.ScreenPointToRay (((Vector2.right * (rect.center.x - rect.width / 2)) + (Vector2.up * (rect.center.y - rect.height / 2))))
			};
		
		return new Vector3[]{
			r[0].GetPoint(0.1f),
			r[1].GetPoint(0.1f),
			r[2].GetPoint(0.1f),
			r[3].GetPoint(0.1f),r[0].GetPoint(0.1f)};
	}
	
	/// <summary>
	/// Splits the rect into four quarters. The width is halved as an absolute value, but the height
	/// keeps its sign, so a negative-height rect gives negative-height quarters.
	/// </summary>
	public static Rect[] SubRect( this Rect iRect )
	{

		Rect[] returnValue = new Rect[4];
	
		float halfWidth = Mathf.Abs(iRect.width/2);

		float halfHeight = iRect.height/2;
		returnValue[0].Set( iRect.xMin, iRect.yMin, halfWidth, halfHeight);
		returnValue[1].Set( iRect.xMin + halfWidth, iRect.yMin, halfWidth, halfHeight);
		returnValue[2].Set( iRect.xMin, iRect.yMin + halfHeight, halfWidth, halfHeight);
		returnValue[3].Set( iRect.xMin + halfWidth, iRect.yMin + halfHeight, halfWidth, halfHeight);
		
		return returnValue;
	}

	/// <summary>
	/// When the rects neither overlap nor nest, returns a zero-size rect at iRect's (xMin, yMin).
	/// </summary>
	public static Rect IntersectRect( Rect iRect , Rect iRectToSub  )
	{
		bool intersects = Intersect(iRectToSub,iRect);
		bool contains = iRect.Contains( iRectToSub );
		
		Rect intersectRect = new Rect( iRect.xMin, iRect.yMin, 0,0);
		if (intersects || contains)
		{
			// Takes the tighter edge on each side. Under negative height the top is the smaller
			// yMin and the bottom is the larger yMax. Example: x 0..10, y 10..0 clipped by x
			// 5..15, y 8..-2 gives x 5..10, y 8..0.
			intersectRect.xMin = Mathf.Max(iRect.xMin, iRectToSub.xMin);
				intersectRect.yMin = Mathf.Min(iRect.yMin, iRectToSub.yMin);
				intersectRect.xMax = Mathf.Min(iRect.xMax, iRectToSub.xMax);
				intersectRect.yMax = Mathf.Max(iRect.yMax, iRectToSub.yMax);
		}

		return intersectRect;
	}

	/// <summary>
	/// Clips iRectToSub to iRect, then returns the eight parts of iRect that surround it, as a 3x3
	/// grid without its center. Indices 0 to 2 are the left column from top to bottom, 3 and 4 are
	/// the middle column's top and bottom, and 5 to 7 are the right column. A cut that touches an
	/// edge yields zero-size parts.
	/// </summary>
	public static Rect[] SubRect( Rect iRect , Rect iRectToSub  )
	{
		Rect[] returnValue = new Rect[8];

		iRectToSub = IntersectRect(iRect, iRectToSub);

		

		// Example: iRect x 0..10, y 10..0 and a cut at x 2..6, y 8..3 give 2, -2, -3 and 4. Part 0
		// is then (0,10,2,-2) and part 7 is (6,3,4,-3).
		float distLeftTop = Mathf.Abs(iRectToSub.xMin - iRect.xMin);
		float distTopLeft = -Mathf.Abs(iRect.yMin - iRectToSub.yMin);
		float distRightBottom = -Mathf.Abs(iRectToSub.yMax- iRect.yMax);
		float distBottomRight = Mathf.Abs(iRect.xMax - iRectToSub.xMax);

		returnValue[0].Set(iRect.xMin,iRect.yMin, distLeftTop, distTopLeft);
		returnValue[1].Set(iRect.xMin, iRectToSub.yMin, distLeftTop, iRectToSub.height);
		returnValue[2].Set(iRect.xMin, iRectToSub.yMax, distLeftTop, distRightBottom);

		returnValue[3].Set(iRectToSub.xMin, iRect.yMin, iRectToSub.width, distTopLeft);
		returnValue[4].Set(iRectToSub.xMin, iRectToSub.yMax, iRectToSub.width, distRightBottom);
		
		returnValue[5].Set(iRectToSub.xMax, iRect.yMin, distBottomRight, distTopLeft);
		returnValue[6].Set(iRectToSub.xMax, iRectToSub.yMin, distBottomRight, iRectToSub.height);
		returnValue[7].Set(iRectToSub.xMax, iRectToSub.yMax, distBottomRight, distRightBottom);

		return returnValue;
	}
}
