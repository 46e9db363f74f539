/*
 * Calls each creator in a factory once and stores the result under its key, so the returned
 * dispatcher holds a single shared instance per behaviour id.
 */
using System;
using System.Collections.Generic;

public static class BehaviourDispatcherBuilder
{
	public static ObjectDispatcher<T> Build<T>(ObjectFactory<int, T> factory) where T:class
	{
		ObjectDispatcher<T> dispatcher = new ObjectDispatcher<T>();
		Dictionary<int, Func<T>>.Enumerator e = factory.GetEnumerator();
		while (e.MoveNext())
		{
			KeyValuePair<int, Func<T>> kp = e.Current;
			int behaviourId = kp.Key;
			Func<T> create = kp.Value;

			dispatcher.Add(behaviourId, create());
		}

		return dispatcher;
	}
}
