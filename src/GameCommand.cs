/*
 * Base class for every command: subclasses implement Execute, and each instance carries a
 * string-keyed property bag that can be read and written by name or through the indexer.
 */
using System.Collections.Generic;

public abstract class GameCommand
{
	Dictionary<string,object> customProp;
	
	public GameCommand()
	{
		customProp = new Dictionary<string, object>();
	}
	
	public void SetProp(string propName, object propValue)
	{
		if(customProp.ContainsKey(propName) == false)
		{
			customProp.Add(propName, null);			
		}
		customProp[propName] = propValue;
	}
	
	public object GetProp(string propName)
	{
		if(customProp.ContainsKey(propName))
		{
			return customProp[propName];
		}
		// A missing key returns null, just as a key stored with a null value does; HasProp tells
		// the two apart.
		return null;
	}
	
	public bool HasProp(string propName)
	{
		return customProp.ContainsKey(propName);
	}
	
	public object this[ string propName ]
	{
		get{
			return GetProp(propName);
		}
		set{
			SetProp(propName, value);
		}
	}
	
	public abstract void Execute();
	
	~GameCommand()
	{
		customProp.Clear();
	}
}
