/*
 * Pairs an owner of type T with a 2D center position and size, and keeps a QuadRect whose corners
 * lie half the size to either side of that center. Setting Position or Size recomputes the rect
 * and then raises Move, so listeners always see the updated rect. Delete raises Destroy. The
 * second constructor projects a 3D position and bounds size onto the plane picked by the
 * alignment.
 */
#region Usings

using UnityEngine;

#endregion

namespace QuadTree
{
	public class QuadTreePositionItem<T>
	{
		#region Fields

		private Vector2 position;
		private Vector2 size;
		private QuadRect rect;
		private T parent;

		#endregion

		#region Constructors

		public QuadTreePositionItem(T parent, Vector2 position, Vector2 size)
		{
			// The rect must exist before OnMove runs, because OnMove writes its corners instead of
			// creating it.
			rect = new QuadRect(0, 0, 1, 1);

			this.parent = parent;
			this.position = position;
			this.size = size;

			// No handler can be attached while the constructor runs, so this call only fills the
			// rect.
			OnMove();
		}

		public QuadTreePositionItem(T parent, QuadTreeBoundAlignment align, Vector3 position, Bounds bound)
		{
			rect = new QuadRect(0, 0, 1, 1);

			this.parent = parent;
			this.position = Convert3Dto2D(align, position);
			this.size = Convert3Dto2D(align, bound.size);

			OnMove();
		}

		#endregion

		#region Events

		public event MoveHandler Move;
		public event DestroyHandler Destroy;

		#endregion

		#region Delegates

		public delegate void MoveHandler(QuadTreePositionItem<T> positionItem);
		public delegate void DestroyHandler(QuadTreePositionItem<T> positionItem);

		#endregion

		protected void OnMove()
		{
			// Example: position (10,4) and size (2,6) give TopLeft (9,1) and BottomRight (11,7).
			rect.TopLeft = position - (size * 0.5f);
			rect.BottomRight = position + (size * 0.5f);

			if (Move != null)
			{
				Move(this);
			}
		}

		protected void OnDestroy()
		{
			if (Destroy != null)
			{
				Destroy(this);
			}
		}

		#region PublicProperties

		public Vector2 Position
		{
			get
			{
				return position;
			}

			set
			{
				position = value;
				OnMove();
			}
		}

		public Vector2 Size
		{
			get
			{
				return size;
			}

			set
			{
				size = value;
				rect.TopLeft = position - (size / 2);
				rect.BottomRight = position + (size / 2);
				OnMove();
			}
		}

		public QuadRect Rect
		{
			get
			{
				return rect;
			}
		}

		public T Parent
		{
			get
			{
				return parent;
			}
		}

		#endregion

		/// <summary>
		/// Keeps two of the three axes in the order the alignment names them; an alignment outside
		/// the three cases returns (0,0).
		/// </summary>
		private Vector2 Convert3Dto2D(QuadTreeBoundAlignment align, Vector3 point)
		{
			Vector2 returnvalue = Vector2.zero;
			switch (align)
			{
				case QuadTreeBoundAlignment.XY:
					returnvalue.x = point.x;
					returnvalue.y = point.y;
					break;
				case QuadTreeBoundAlignment.XZ:
					returnvalue.x = point.x;
					returnvalue.y = point.z;
					break;
				case QuadTreeBoundAlignment.YZ:
					returnvalue.x = point.y;
					returnvalue.y = point.z;
					break;
			}
			return returnvalue;
		}

		#region Public Methods

		public void Delete()
		{
			OnDestroy();
		}

		#endregion
	}
}
