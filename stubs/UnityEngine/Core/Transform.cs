// Stand-in for the Unity engine: Transform, the parent/child tree of game objects (positions are in TransformSpace.cs).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Transform : Component, IEnumerable
	{
		Transform m_Parent;
		readonly List<Transform> m_Children = new List<Transform>();

		internal Transform()
		{
		}

		internal Transform[] ChildrenCopy()
		{
			return m_Children.ToArray();
		}

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while ((object)t.m_Parent != null)
					t = t.m_Parent;
				return t;
			}
		}

		public int childCount
		{
			get { return m_Children.Count; }
		}

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= m_Children.Count)
				throw new UnityException("Transform child out of bounds");
			return m_Children[index];
		}

		public IEnumerator GetEnumerator()
		{
			// Enumeration walks a copy taken when it starts, so children added or moved during the
			// loop are not seen; Unity's enumerator reads the live children by index.
			return ChildrenCopy().GetEnumerator();
		}

		internal void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, m_Parent))
				return;
			for (Transform t = p; (object)t != null; t = t.m_Parent)
				if (ReferenceEquals(t, this))
					return;
			bool wasActive = gameObject.activeInHierarchy;
			KeepWorld(worldPositionStays, () =>
			{
				DetachFromParent();
				m_Parent = p;
				if ((object)p != null)
					p.m_Children.Add(this);
			});
			bool nowActive = gameObject.activeInHierarchy;
			if (wasActive && !nowActive)
				gameObject.DeactivateTree();
			else if (!wasActive && nowActive)
				gameObject.ActivateTree();
		}

		internal void DetachFromParent()
		{
			if ((object)m_Parent != null)
				m_Parent.m_Children.Remove(this);
			m_Parent = null;
		}

		public void DetachChildren()
		{
			foreach (Transform child in ChildrenCopy())
				child.SetParent(null, true);
		}

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0)
					continue;
				Transform next = null;
				foreach (Transform child in t.m_Children)
				{
					if (child.gameObject.NameCore == part)
					{
						next = child;
						break;
					}
				}
				if ((object)next == null)
					return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

	}
}
