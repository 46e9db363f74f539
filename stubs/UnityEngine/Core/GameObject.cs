// Stand-in for the Unity engine: GameObject, holding its components in memory.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_DontDestroyOnLoad;
		string m_Tag = "Untagged";
		Transform m_Transform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			NameCore = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			StandIn.Host.Register(this);
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		/// <summary>
		/// Any int is stored here. Unity accepts only layers 0 to 31 and logs an error for anything
		/// else.
		/// </summary>
		public int layer { get; set; }

		public string tag
		{
			get { return m_Tag; }
			// Any string is accepted as a tag here. Unity throws when the tag is not defined in
			// its tag manager.
			set { m_Tag = value; }
		}

		public bool CompareTag(string tag)
		{
			// A tag that is not defined simply gives false here, while Unity logs an error for it.
			return m_Tag == tag;
		}

		// ---- activity ----

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!m_ActiveSelf || m_Destroyed)
					return false;
				Transform parent = m_Transform.parent;
				return (object)parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value || m_Destroyed)
				return;
			bool wasActive = activeInHierarchy;
			m_ActiveSelf = value;
			bool nowActive = activeInHierarchy;
			if (wasActive == nowActive)
				return;
			if (nowActive)
				ActivateTree();
			else
				DeactivateTree();
		}

		// Runs Awake and OnEnable on every behaviour that has just become active, this object first.
		internal void ActivateTree()
		{
			foreach (Component c in m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && !mb.m_Destroyed && activeInHierarchy)
				{
					mb.RunAwake();
					if (mb.enabled)
						mb.RunEnable();
				}
			}
			foreach (Transform child in m_Transform.ChildrenCopy())
				if (child.gameObject.m_ActiveSelf && activeInHierarchy)
					child.gameObject.ActivateTree();
		}

		internal void DeactivateTree()
		{
			foreach (Component c in m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null)
				{
					mb.RunDisable();
					StandIn.Host.StopCoroutines(mb, co => true);
				}
			}
			foreach (Transform child in m_Transform.ChildrenCopy())
				if (child.gameObject.m_ActiveSelf)
					child.gameObject.DeactivateTree();
		}

		// ---- components ----

		public Component AddComponent(Type componentType)
		{
			if (!typeof(Component).IsAssignableFrom(componentType))
				throw new ArgumentException("AddComponent: " + componentType + " is not a Component");
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (t != null && (object)GetComponent(t) == null)
						AddComponent(t);
			}
			if (componentType == typeof(Transform))
				return m_Transform;
			Component c = (Component)Activator.CreateInstance(componentType, true);
			AttachComponent(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null && activeInHierarchy)
			{
				mb.RunAwake();
				if (!mb.m_Destroyed && mb.enabled && activeInHierarchy)
					mb.RunEnable();
			}
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(string className)
		{
			Type t = StandIn.Host.FindType(className);
			return t == null ? null : AddComponent(t);
		}

		internal void AttachComponent(Component c)
		{
			c.m_GameObject = this;
			m_Components.Add(c);
		}

		IEnumerable<Component> Live()
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed)
					yield return c;
		}

		public Component GetComponent(Type type)
		{
			return Live().FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		public T GetComponent<T>()
		{
			foreach (Component c in Live())
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(string type)
		{
			return Live().FirstOrDefault(c => StandIn.Host.TypeIsNamed(c.GetType(), type));
		}

		public Component[] GetComponents(Type type)
		{
			return Live().Where(c => type.IsInstanceOfType(c)).ToArray();
		}

		public T[] GetComponents<T>()
		{
			return Live().OfType<T>().ToArray();
		}

		// This object and its descendants, depth first; inactive ones only when asked.
		internal IEnumerable<GameObject> Tree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				yield break;
			yield return this;
			foreach (Transform child in m_Transform.ChildrenCopy())
				foreach (GameObject go in child.gameObject.Tree(includeInactive))
					yield return go;
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return Tree(includeInactive).SelectMany(go => go.Live()).OfType<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return Tree(includeInactive).SelectMany(go => go.Live()).OfType<T>().ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; (object)t != null; t = t.parent)
			{
				if (!t.gameObject.activeInHierarchy)
					continue;
				T found = t.gameObject.GetComponent<T>();
				if (found != null)
					return found;
			}
			return default(T);
		}

		// ---- messages ----

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			Deliver(new[] { this }, methodName, value, options);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Deliver(new[] { this }, methodName, null, options);
		}

		static void Deliver(GameObject[] targets, string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in targets)
				foreach (Component c in go.m_Components.ToArray())
					if (c is MonoBehaviour && !c.m_Destroyed)
						received |= StandIn.Callbacks.TrySend(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver && targets.Length > 0)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// ---- finding ----

		public static GameObject Find(string name)
		{
			return StandIn.Host.FindGameObject(name);
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub. Unity throws an exception
		/// instead.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return StandIn.Host.AllGameObjects().Where(go => go.activeInHierarchy && go.m_Tag == tag).ToArray();
		}

		// ---- destruction ----

		internal override void DestroyNow()
		{
			if (m_Destroyed)
				return;
			foreach (Transform child in m_Transform.ChildrenCopy())
				child.gameObject.DestroyNow();
			foreach (Component c in m_Components.ToArray())
				if (!(c is Transform))
					c.DestroyNow();
			m_Destroyed = true;
			m_Transform.m_Destroyed = true;
			m_Transform.DetachFromParent();
			StandIn.Host.Unregister(this);
		}
	}
}
