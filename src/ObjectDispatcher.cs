/*
 * Registry of prebuilt instances keyed by an int id, used to share one object per id. Lookups scan
 * the entries and return null rather than throwing when an id is absent.
 */
using System.Collections.Generic;

public class ObjectDispatcher<T1> where T1:class
{
	private Dictionary<int, T1> instances;

	public ObjectDispatcher()
	{
		instances				= new Dictionary<int, T1>();
	}

	public void Add(int id, T1 item)
	{
		// Keeps the first item registered for an id and silently ignores later ones.
		if (!Contains(id))
		{
			instances.Add(id, item);
		}
	}

	public T1 Get(int id)
	{
		Dictionary<int, T1>.Enumerator e	= instances.GetEnumerator();
		while (e.MoveNext())
		{
			KeyValuePair<int, T1> kp		= e.Current;
			if (id == kp.Key)
			{
				return kp.Value;
			}
		}

		return null;
	}

	public bool Contains(int id)
	{
		Dictionary<int, T1>.Enumerator e	= instances.GetEnumerator();
		while (e.MoveNext())
		{
			KeyValuePair<int, T1> kp		= e.Current;
			if (id == kp.Key)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Returns the dictionary's struct enumerator so that callers such as ActorBuilder can walk
	/// every entry.
	/// </summary>
	public Dictionary<int, T1>.Enumerator GetEnumerator()
	{
		return instances.GetEnumerator();
	}

	~ObjectDispatcher()
	{
		foreach (var item in new List<int>(instances.Keys))
		{
			instances[item]		= null;
		}

		instances.Clear();
	}
}
