#region Usings

using UnityEngine;

#endregion

namespace QuadTree
{
	/// <summary>
	/// Axis-aligned rectangle of the quad tree's plane, kept as its two corners (TopLeft has the
	/// smaller coordinates).
	/// </summary>
	public class QuadRect
	{
		public Vector2 TopLeft;
		public Vector2 BottomRight;

		public QuadRect(float x, float y, float width, float height)
		{
			TopLeft = new Vector2(x, y);
			BottomRight = new Vector2(x + width, y + height);
		}

		public Vector2 Size
		{
			get
			{
				return BottomRight - TopLeft;
			}
		}

		/// <summary>
		/// Edges count as inside.
		/// </summary>
		public bool Contains(Vector2 point)
		{
			return point.x >= TopLeft.x && point.x <= BottomRight.x && point.y >= TopLeft.y && point.y <= BottomRight.y;
		}

		public bool Intersects(QuadRect other)
		{
			return TopLeft.x <= other.BottomRight.x && other.TopLeft.x <= BottomRight.x && TopLeft.y <= other.BottomRight.y && other.TopLeft.y <= BottomRight.y;
		}
	}
}
