/*
 * Keeps one process-wide registry that maps integer ids to arbitrary objects, plus an optional
 * message per id. Callers add an object once, look it up by id with an optional cast, and remove
 * it or clear everything.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class GameplayComponents
{
	private Dictionary<int, object> components = new Dictionary<int, object>();
	private Dictionary<int, string> customAsserts = new Dictionary<int, string>();
	
	private GameplayComponents ()
	{}



	private static readonly GameplayComponents instance = new GameplayComponents();
	
	~GameplayComponents (){
		components.Clear();
		components = null;
	}
	
	public static GameplayComponents Instance
	{
		get
		{
			return instance;
		}
	}

	public void SetComponentCustomError (int componentId, string customAssert)
	{
		if(customAssert != string.Empty)
		{
			customAsserts.Add(componentId, customAssert);
		}
	}

	/// <summary>
	/// Dictionary.Add throws ArgumentException if the id is already registered, so remove the old
	/// entry before re-adding.
	/// </summary>
	public void AddComponent(int componentId, object componetObj)
	{
		components.Add(componentId , componetObj);
	}
	
	public void RemoveComponent(int componentId)
	{
		components.Remove(componentId);

		if(customAsserts.ContainsKey(componentId))
		{
			customAsserts.Remove(componentId);
		}
	}

	public void RemoveAll()
	{
		components.Clear();
		customAsserts.Clear();
	}
	
	/// <summary>
	/// Throws KeyNotFoundException for an unregistered id; check Contains first when the entry may
	/// be absent.
	/// </summary>
	public object GetComponent (int componentId)
	{
		return components[componentId];
	}
	
	public TComponentType GetComponentAs<TComponentType>(int componentId) where TComponentType: class
	{
		return (TComponentType)components[componentId];
	}

	/// <summary>
	/// The stored object must be a GameObject, or the cast throws InvalidCastException.
	/// </summary>
	public TUnityComponent GetObjectComponent<TUnityComponent>(int componentId) where TUnityComponent: UnityEngine.Component
	{
		return ((GameObject)components[componentId]).GetComponent<TUnityComponent>();
	}

	public bool Contains (int componentId)
	{
		return components.ContainsKey(componentId);
	}
}
