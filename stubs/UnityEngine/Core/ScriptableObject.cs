// Stand-in for the Unity engine: ScriptableObject, a data object that is not on a game object.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			StandIn.Callbacks.Message(so, "Awake");
			StandIn.Callbacks.Message(so, "OnEnable");
			return so;
		}

		public static ScriptableObject CreateInstance(string className)
		{
			Type t = StandIn.Host.FindType(className);
			return t == null ? null : CreateInstance(t);
		}

		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}
	}
}
