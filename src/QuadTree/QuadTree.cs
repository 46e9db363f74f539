/*
 * Indexes items on a two-axis projection of a 3D box, so that a point query returns the items of
 * the one leaf holding that point. The tree keeps one item per Parent and listens to each item's
 * Move and Destroy events. A move takes the item out of every node and inserts it again from the
 * root. A leaf splits once it holds more than MaxItems, and nodes never merge back.
 */
#region Usings

using System.Collections.Generic;
using UnityEngine;

#endregion

namespace QuadTree
{
	/// <summary>
	/// Quad tree over one plane of a bounding box. A node holds up to MaxItems items; one more
	/// splits it into four and its items move to the children that overlap them. Items that move
	/// are placed again; deleted items leave the tree.
	/// </summary>
	public class QuadTree<T>
	{
		#region Fields

		private QuadTreeBoundAlignment boundAlign;
		private int maxItems;
		private QuadTreeNode root;
		/// <summary>
		/// One item per parent value; Scale re-places the items listed here, not the ones held in
		/// the nodes.
		/// </summary>
		private Dictionary<T, QuadTreePositionItem<T>> itemsByParent = new Dictionary<T, QuadTreePositionItem<T>>();

		#endregion

		#region Constructors

		public QuadTree(QuadTreeBoundAlignment align, Bounds bounds, int maxItems)
		{
			this.boundAlign = align;
			this.maxItems = maxItems;
			Vector2 min = To2D(bounds.min);
			Vector2 size = To2D(bounds.size);
			root = new QuadTreeNode(this, new QuadRect(min.x, min.y, size.x, size.y));
		}

		#endregion

		#region PublicProperties

		public int MaxItems
		{
			get
			{
				return maxItems;
			}
		}

		public QuadTreeBoundAlignment BoundAlign
		{
			get
			{
				return boundAlign;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Scales the covered area about its centre; the items are placed again.
		/// </summary>
		public void Scale(float scale)
		{
			// For a root from (0,0) to (10,10) and a scale of 2, the centre is (5,5) and the size
			// is (20,20), so the new root runs from (-5,-5) to (15,15).
			Vector2 center = (root.Rect.TopLeft + root.Rect.BottomRight) * 0.5f;
			Vector2 size = root.Rect.Size * scale;
			List<QuadTreePositionItem<T>> items = new List<QuadTreePositionItem<T>>(itemsByParent.Values);
			root = new QuadTreeNode(this, new QuadRect(center.x - size.x * 0.5f, center.y - size.y * 0.5f, size.x, size.y));
			foreach (QuadTreePositionItem<T> item in items)
			{
				// root.Insert is used because the items are still in itemsByParent and still have
				// their handlers; Insert would return at once for each of them.
				root.Insert(item);
			}
		}

		public void Insert(QuadTreePositionItem<T> item)
		{
			// A second item for a parent that is already present is ignored, and no handlers are
			// added for it.
			if (itemsByParent.ContainsKey(item.Parent))
			{
				return;
			}
			itemsByParent.Add(item.Parent, item);
			item.Move += OnItemMove;
			item.Destroy += OnItemDestroy;
			root.Insert(item);
		}

		public QuadTreePositionItem<T> GetItem(T parent)
		{
			QuadTreePositionItem<T> item;
			return itemsByParent.TryGetValue(parent, out item) ? item : null;
		}

		/// <summary>
		/// Fills items (cleared first) with the items of the leaf that holds the point.
		/// </summary>
		public void GetItems(Vector3 point, ref List<QuadTreePositionItem<T>> items)
		{
			items.Clear();
			root.GetItems(To2D(point), items);
		}

		#endregion

		private void OnItemMove(QuadTreePositionItem<T> item)
		{
			root.Remove(item);
			root.Insert(item);
		}

		private void OnItemDestroy(QuadTreePositionItem<T> item)
		{
			root.Remove(item);
			itemsByParent.Remove(item.Parent);
			item.Move -= OnItemMove;
			item.Destroy -= OnItemDestroy;
		}

		private Vector2 To2D(Vector3 point)
		{
			switch (boundAlign)
			{
				case QuadTreeBoundAlignment.XY:
					return new Vector2(point.x, point.y);
				case QuadTreeBoundAlignment.YZ:
					return new Vector2(point.y, point.z);
				default:
					return new Vector2(point.x, point.z);
			}
		}

		private class QuadTreeNode
		{
			private QuadTree<T> tree;
			private QuadRect rect;
			private List<QuadTreePositionItem<T>> items = new List<QuadTreePositionItem<T>>();
			private QuadTreeNode[] children;

			public QuadTreeNode(QuadTree<T> tree, QuadRect rect)
			{
				this.tree = tree;
				this.rect = rect;
			}

			public QuadRect Rect
			{
				get
				{
					return rect;
				}
			}

			public void Insert(QuadTreePositionItem<T> item)
			{
				if (children != null)
				{
					foreach (QuadTreeNode child in children)
					{
						// An item that overlaps several quadrants is stored in each of them, so
						// one item can sit in many leaves.
						if (child.rect.Intersects(item.Rect))
						{
							child.Insert(item);
						}
					}
					return;
				}
				items.Add(item);
				// A node no larger than its items stops splitting, so stacked items cannot split
				// it forever.
				if (items.Count > tree.maxItems && rect.Size.x > 0.01f && rect.Size.x > item.Rect.Size.x && rect.Size.y > item.Rect.Size.y)
				{
					// With MaxItems 4, the fifth item in a leaf causes the split.
					Split();
				}
			}

			public void Remove(QuadTreePositionItem<T> item)
			{
				// Every child is searched without checking its rect, because the item may sit in
				// several leaves; nodes that empty out stay split.
				items.Remove(item);
				if (children != null)
				{
					foreach (QuadTreeNode child in children)
					{
						child.Remove(item);
					}
				}
			}

			public void GetItems(Vector2 point, List<QuadTreePositionItem<T>> result)
			{
				if (children != null)
				{
					foreach (QuadTreeNode child in children)
					{
						// Edges count as inside, so a point on a shared edge goes to the first
						// matching child in array order.
						if (child.rect.Contains(point))
						{
							child.GetItems(point, result);
							return;
						}
					}
					return;
				}
				// A leaf returns all its items, not only those whose rect holds the point; a root
				// that has never split does so even for a point outside it.
				result.AddRange(items);
			}

			private void Split()
			{
				Vector2 half = rect.Size * 0.5f;
				// For a node at (0,0) of size (8,8), the children start at (0,0), (4,0), (0,4) and
				// (4,4), each of size (4,4).
				children = new QuadTreeNode[] {
					new QuadTreeNode(tree, new QuadRect(rect.TopLeft.x, rect.TopLeft.y, half.x, half.y)),
					new QuadTreeNode(tree, new QuadRect(rect.TopLeft.x + half.x, rect.TopLeft.y, half.x, half.y)),
					new QuadTreeNode(tree, new QuadRect(rect.TopLeft.x, rect.TopLeft.y + half.y, half.x, half.y)),
					new QuadTreeNode(tree, new QuadRect(rect.TopLeft.x + half.x, rect.TopLeft.y + half.y, half.x, half.y))
				};
				// The list is swapped out first, so that Insert, which now sees children, sends
				// each old item down to them rather than back here; the children may split in
				// turn.
				List<QuadTreePositionItem<T>> moved = items;
				items = new List<QuadTreePositionItem<T>>();
				foreach (QuadTreePositionItem<T> item in moved)
				{
					Insert(item);
				}
			}
		}
	}
}
