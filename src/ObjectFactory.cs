/*
 * Maps keys to creation delegates so callers can build a new object from an id.
 * BehaviourDispatcherBuilder also enumerates it to build one instance per key.
 */
using System;
using System.Collections.Generic;

public class ObjectFactory<TKey, TObj>
{
	private Dictionary<TKey, Func<TObj>> createRegistry		= new Dictionary<TKey, Func<TObj>>();

	public ObjectFactory()
	{}

	~ObjectFactory()
	{
		createRegistry.Clear();
		createRegistry			= null;
	}

	public void Register(TKey key, Func<TObj> create)
	{
		// Throws ArgumentException if the key is already registered.
		createRegistry.Add(key, create);
	}

	public TObj New(TKey key)
	{
		// Throws KeyNotFoundException for an unregistered key; the creator runs again on every
		// call.
		Func<TObj> instanceCreator	= createRegistry[key];
		return instanceCreator();
	}

	public Dictionary<TKey, Func<TObj>>.Enumerator GetEnumerator()
	{
		return createRegistry.GetEnumerator();
	}
}
