// Stand-in for the Unity engine: how the engine finds and calls a script's message methods (Awake, Update, ...) by name.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Reflection;

namespace UnityEngine.StandIn
{
	internal static class Callbacks
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly ConcurrentDictionary<(Type, string, int), MethodInfo> s_Methods = new ConcurrentDictionary<(Type, string, int), MethodInfo>();

		// The most derived method of that name taking paramCount parameters (-1: none or one), or null.
		internal static MethodInfo Find(Type type, string name, int paramCount)
		{
			return s_Methods.GetOrAdd((type, name, paramCount), key =>
			{
				for (Type t = key.Item1; t != null && t != typeof(Object); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(Flags))
					{
						if (m.Name != key.Item2 || m.IsGenericMethodDefinition)
							continue;
						int n = m.GetParameters().Length;
						if (n == key.Item3 || (key.Item3 == -1 && n <= 1))
							return m;
					}
				}
				return null;
			});
		}

		internal static bool Has(object target, string name)
		{
			return Find(target.GetType(), name, 0) != null;
		}

		// An engine message: runs the method if the script has one; an IEnumerator result runs as a coroutine.
		internal static void Message(object target, string name, params object[] args)
		{
			MethodInfo m = Find(target.GetType(), name, args.Length);
			if (m == null)
				return;
			object result = Invoke(m, target, args);
			IEnumerator routine = result as IEnumerator;
			MonoBehaviour mb = target as MonoBehaviour;
			if (routine != null && (object)mb != null)
				Host.StartCoroutine(mb, routine, name);
		}

		// Calls the method by name and returns what it returns (null if missing).
		internal static object Call(object target, string name, params object[] args)
		{
			MethodInfo m = Find(target.GetType(), name, args.Length);
			if (m == null)
			{
				Debug.LogError("Method " + name + " not found on " + target.GetType().Name);
				return null;
			}
			return Invoke(m, target, args);
		}

		// SendMessage: a method of that name with no parameter or one; true if there was one.
		internal static bool TrySend(object target, string name, object value)
		{
			MethodInfo m = Find(target.GetType(), name, -1);
			if (m == null)
				return false;
			object[] args = m.GetParameters().Length == 0 ? new object[0] : new object[] { value };
			Invoke(m, target, args);
			return true;
		}

		static object Invoke(MethodInfo m, object target, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}
	}
}
