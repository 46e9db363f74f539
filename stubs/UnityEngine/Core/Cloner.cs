// Stand-in for the Unity engine: Instantiate's copy of a game object with its components and children (a copy of
// each component's serialized fields, [Serializable] classes by value; references into the copied tree point at the copies).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
	internal static class Cloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original, Transform parent)
		{
			return Clone(original, parent, null, null);
		}

		// A copy; placed at position/rotation (world) when given, else where the original is (or at its local place under parent).
		internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
		{
			if (!Object.IsAlive(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if ((object)go == null && (object)comp == null)
			{
				Object copy = original.CopyObject();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject source = (object)go != null ? go : comp.gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CopyTree(source, map);
			clone.NameCore = source.NameCore + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			if ((object)parent != null)
				clone.transform.SetParent(parent, false);
			else
			{
				clone.transform.position = source.transform.position;
				clone.transform.rotation = source.transform.rotation;
			}
			if (position.HasValue)
				clone.transform.position = position.Value;
			if (rotation.HasValue)
				clone.transform.rotation = rotation.Value;
			if (clone.activeInHierarchy)
				clone.ActivateTree();
			return (object)go != null ? clone : (Object)map[comp];
		}

		// Makes the objects and components (not yet awake, inactive while built) and maps each original to its copy.
		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.NameCore);
			bool active = source.m_ActiveSelf;
			copy.m_ActiveSelf = false;
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.CopyLocal(source.transform);
			foreach (Component c in source.m_Components)
			{
				if (c is Transform || c.m_Destroyed)
					continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.AttachComponent(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.ChildrenCopy())
			{
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.SetParent(copy.transform, false);
			}
			copy.m_ActiveSelf = active;
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					// As Unity: the serialized fields (public or [SerializeField], not [NonSerialized]) are copied;
					// the others keep what the new component's constructor gave them.
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
						continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
			Behaviour b = from as Behaviour;
			if ((object)b != null)
				((Behaviour)to).EnabledField = b.EnabledField;
		}

		// References into the copied tree point at the copies; arrays and lists of engine objects are new lists; as
		// Unity, a [Serializable] class is copied by value, its serialized fields remapped (so are arrays and lists of them).
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if ((object)o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			if (value != null && ByValue(value.GetType()))
			{
				object copy = s_MemberwiseClone.Invoke(value, null);
				for (Type t = value.GetType(); t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Fields))
						if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
							f.SetValue(copy, Remap(f.GetValue(value), map));
				return copy;
			}
			Array arr = value as Array;
			if (arr != null && (typeof(Object).IsAssignableFrom(arr.GetType().GetElementType()) || ByValue(arr.GetType().GetElementType())))
			{
				Array copy = (Array)arr.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>)
				&& (typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]) || ByValue(value.GetType().GetGenericArguments()[0])))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}

		static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static bool ByValue(Type type)
		{
			// The runtime's own classes (strings, lists) are not scripts' data.
			return type.IsClass && type.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type)
				&& type.IsDefined(typeof(SerializableAttribute), false);
		}
	}
}
