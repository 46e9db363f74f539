/*
 * String-keyed property bag for commands. SetProp inserts or overwrites, and Reset clears it for
 * reuse.
 */
using System.Collections.Generic;

namespace MatchSimulator
{
public sealed class CmdProps
{
	private Dictionary<string, object> props = new Dictionary<string,object>();

	public CmdProps() {}

	public void SetProp(string propKey, object propValue)
	{
	    if (props.ContainsKey(propKey))
	        props[propKey] = propValue;
	    else
			props.Add(propKey, propValue);
	}

	/// <summary>
	/// A missing key returns null, the same as a stored null; HasProp tells them apart.
	/// </summary>
	public object GetProp(string propKey)
	{
		if (props.ContainsKey(propKey))
		{   
			return props[propKey];
		}

		return null;
	}

	public bool HasProp(string propKey)
	{
		return props.ContainsKey(propKey);
	}

	public void Reset()
	{
		props.Clear();
	}
}
}
