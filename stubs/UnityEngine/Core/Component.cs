// Stand-in for the Unity engine: Component, Behaviour and MonoBehaviour, with the game's callbacks run by reflection.
using System;
using System.Collections;

namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public partial class Component : Object
	{
		internal GameObject m_GameObject;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return (object)m_GameObject == null ? null : m_GameObject.transform; }
		}

		public string tag
		{
			get { return m_GameObject.tag; }
			set { m_GameObject.tag = value; }
		}

		internal override string NameCore
		{
			get { return (object)m_GameObject == null ? base.NameCore : m_GameObject.NameCore; }
			set
			{
				if ((object)m_GameObject == null)
					base.NameCore = value;
				else
					m_GameObject.NameCore = value;
			}
		}

		public bool CompareTag(string tag)
		{
			return m_GameObject.CompareTag(tag);
		}

		public Component GetComponent(Type type)
		{
			return m_GameObject.GetComponent(type);
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public Component GetComponent(string type)
		{
			return m_GameObject.GetComponent(type);
		}

		public Component[] GetComponents(Type type)
		{
			return m_GameObject.GetComponents(type);
		}

		public T[] GetComponents<T>()
		{
			return m_GameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return m_GameObject.GetComponentInChildren<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return m_GameObject.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_GameObject.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return m_GameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public T GetComponentInParent<T>()
		{
			return m_GameObject.GetComponentInParent<T>();
		}

		public void SendMessage(string methodName)
		{
			m_GameObject.SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			m_GameObject.SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			m_GameObject.SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			m_GameObject.SendMessage(methodName, value, options);
		}

		internal override void DestroyNow()
		{
			if (m_Destroyed)
				return;
			// Destroying a transform here destroys its whole game object. Unity refuses this and
			// logs an error telling you to destroy the game object instead.
			if (this is Transform)
			{
				// A transform goes with its game object.
				if ((object)m_GameObject != null)
					m_GameObject.DestroyNow();
				return;
			}
			OnRemoving();
			base.DestroyNow();
			if ((object)m_GameObject != null)
				m_GameObject.m_Components.RemoveAll(c => (object)c == this);
		}

		// Called before the component leaves (destroyed alone or with its game object).
		internal virtual void OnRemoving()
		{
		}
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				OnEnabledChanged();
			}
		}

		internal bool isActiveAndEnabled
		{
			get { return m_Enabled && (object)m_GameObject != null && m_GameObject.activeInHierarchy; }
		}

		internal bool EnabledField
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		internal virtual void OnEnabledChanged()
		{
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_Live;   // OnEnable has run and OnDisable not since

		public static void print(object message)
		{
			Debug.Log(message);
		}

		// ---- coroutines ----

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StandIn.Host.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			object result = value == null
				? StandIn.Callbacks.Call(this, methodName)
				: StandIn.Callbacks.Call(this, methodName, value);
			IEnumerator routine = result as IEnumerator;
			if (routine == null)
				return null;
			return StandIn.Host.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			StandIn.Host.StopCoroutines(this, c => c.MethodName == methodName);
		}

		public void StopCoroutine(Coroutine routine)
		{
			StandIn.Host.StopCoroutines(this, c => ReferenceEquals(c, routine));
		}

		public void StopAllCoroutines()
		{
			StandIn.Host.StopCoroutines(this, c => true);
		}

		// ---- invoke ----

		public void Invoke(string methodName, float time)
		{
			StandIn.Host.AddInvoke(this, methodName, time);
		}

		// ---- lifecycle, driven by GameObject and the host ----

		internal void RunAwake()
		{
			if (m_Awoken)
				return;
			m_Awoken = true;
			StandIn.Callbacks.Message(this, "Awake");
		}

		internal void RunEnable()
		{
			if (m_Live || !EnabledField)
				return;
			m_Live = true;
			StandIn.Host.RegisterLive(this);
			StandIn.Callbacks.Message(this, "OnEnable");
		}

		internal void RunDisable()
		{
			if (!m_Live)
				return;
			m_Live = false;
			StandIn.Callbacks.Message(this, "OnDisable");
		}

		internal override void OnEnabledChanged()
		{
			if (m_Destroyed || (object)m_GameObject == null || !m_GameObject.activeInHierarchy)
				return;
			if (EnabledField)
			{
				RunAwake();
				RunEnable();
			}
			else
			{
				RunDisable();
			}
		}

		internal override void OnRemoving()
		{
			RunDisable();
			StandIn.Host.StopCoroutines(this, c => true);
			StandIn.Host.CancelInvoke(this, null);
			if (m_Awoken)
				StandIn.Callbacks.Message(this, "OnDestroy");
		}
	}
}
