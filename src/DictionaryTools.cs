using UnityEngine;
using System.Collections.Generic;

// DICTIONARY TOOLS: set of tools for work faster on dictionaries.
public static class DictionaryTool
{
	public static T GetValueClass<T>(Dictionary<string, object> iDictionary, string iKey, T defaultValue) where T : class
	{
		object val = null;
		if (iDictionary.TryGetValue(iKey, out val))
		{
			// A value of the wrong type yields null, not defaultValue.
			return val as T;
		}
		return defaultValue;
	}
	
	public static T GetValueStruct<T>(Dictionary<string, object> iDictionary, string iKey, T defaultValue) where T : struct
	{
		object val = null;
		if (iDictionary.TryGetValue(iKey, out val))
		{
			// An unboxing cast, which throws if the stored type is not exactly T. A null value
			// throws as well.
			return (T)val;
		}
		return defaultValue;
	}
	
	/// <summary>
	/// The stored value as it is, or defaultValue when the key is missing.
	/// </summary>
	public static object GetValue(Dictionary<string, object> iDictionary, string iKey, object defaultValue)
	{
		object val = null;
		if (iDictionary.TryGetValue(iKey, out val))
		{
			return val;
		}
		return defaultValue;
	}
	
	public static string GetValueString(Dictionary<string, object> iDictionary, string iKey, string defaultValue)
	{
		object val = null;
		if (iDictionary.TryGetValue(iKey, out val))
		{
			// A key whose value is null throws here.
			return val.ToString();
		}
		return defaultValue;
	}

}
