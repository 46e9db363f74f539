// Stand-in helper for the native plug-ins' manager objects: a plug-in answers on a later frame, as the
// device's callbacks do, so each answer is queued here and raised from Update of a hidden manager object.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class PluginEventManager<T> : MonoBehaviour where T : PluginEventManager<T>
{
	static T instance;
	static readonly Queue<Action> pending = new Queue<Action>();

	/// <summary>Raises answer on the next frame (the manager object is made when missing). Answers still pending
	/// for a manager object that was destroyed are dropped with it, as the device's messages to it would be.</summary>
	protected static void Post(Action answer)
	{
		if (instance == null)
		{
			pending.Clear();
			GameObject host = new GameObject(typeof(T).Name);
			DontDestroyOnLoad(host);
			instance = host.AddComponent<T>();
		}
		pending.Enqueue(answer);
	}

	void Update()
	{
		int count = pending.Count;
		for (int i = 0; i < count; i++)
			pending.Dequeue()();
	}
}
