// Stand-in for the Unity engine: UnityEngine.Object, the base of every engine object, kept in memory.
using System;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId = 1;

		int m_InstanceID = s_NextId++;
		string m_Name = string.Empty;
		internal bool m_Destroyed;

		public string name
		{
			get { return NameCore; }
			set { NameCore = value; }
		}

		internal virtual string NameCore
		{
			get { return m_Name; }
			set { m_Name = value ?? string.Empty; }
		}

		/// <summary>
		/// The stub only stores hideFlags; in Unity they hide objects from the hierarchy and keep
		/// them from being saved.
		/// </summary>
		public HideFlags hideFlags { get; set; }

		public int GetInstanceID()
		{
			return m_InstanceID;
		}

		public override int GetHashCode()
		{
			return m_InstanceID;
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (o == null && other != null && !(other is Object))
				return false;
			return CompareBaseObjects(this, o);
		}

		public override string ToString()
		{
			return IsAlive(this) ? NameCore + " (" + GetType().FullName + ")" : "null";
		}

		internal static bool IsAlive(Object o)
		{
			return (object)o != null && !o.m_Destroyed;
		}

		static bool CompareBaseObjects(Object a, Object b)
		{
			bool aNull = !IsAlive(a);
			bool bNull = !IsAlive(b);
			if (aNull && bNull)
				return true;
			if (aNull || bNull)
				return false;
			return ReferenceEquals(a, b);
		}

		public static bool operator ==(Object x, Object y)
		{
			return CompareBaseObjects(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !CompareBaseObjects(x, y);
		}

		public static implicit operator bool(Object exists)
		{
			return IsAlive(exists);
		}

		// ---- destruction ----

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (!IsAlive(obj))
				return;
			StandIn.Host.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!IsAlive(obj))
				return;
			obj.DestroyNow();
		}

		// A field-by-field copy with an id of its own (Instantiate of an object that is not a GameObject or Component).
		internal Object CopyObject()
		{
			Object copy = (Object)MemberwiseClone();
			copy.m_InstanceID = s_NextId++;
			copy.m_Destroyed = false;
			return copy;
		}

		internal virtual void DestroyNow()
		{
			m_Destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component)
				go = ((Component)target).gameObject;
			if ((object)go != null)
				go.transform.root.gameObject.m_DontDestroyOnLoad = true;
		}

		// ---- instantiation ----

		public static Object Instantiate(Object original)
		{
			return StandIn.Cloner.Clone(original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return StandIn.Cloner.Clone(original, null, position, rotation);
		}

	}

	[Flags]
	public enum HideFlags
	{
		None = 0,
		HideInHierarchy = 1,
		HideAndDontSave = 61
	}

	internal class UnityException : Exception
	{
		internal UnityException(string message) : base(message)
		{
		}
	}
}
