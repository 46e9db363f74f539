// Stand-in for NGUI: EventDelegate, a callback kept in a list (a delegate, or a script's method by name, which a
// prefab's copy serializes).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	// A script's method is serialized by its target and name (so a copy of a prefab calls its own copy's method).
	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[System.NonSerialized] Callback mCachedCallback;

	public EventDelegate(Callback call)
	{
		Set(call);
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		Set(target, methodName);
	}

	public bool isValid
	{
		get { return mCachedCallback != null || ((object)mTarget != null && !string.IsNullOrEmpty(mMethodName)); }
	}

	void Set(Callback call)
	{
		mCachedCallback = call;
		mTarget = call == null ? null : call.Target as MonoBehaviour;
		mMethodName = call == null ? null : call.Method.Name;
	}

	void Set(MonoBehaviour target, string methodName)
	{
		mTarget = target;
		mMethodName = methodName;
		mCachedCallback = null;
	}

	// Runs the callback; a target and method name are looked up on the target's type (any access level).
	public bool Execute()
	{
		// A copy whose target is another script than the cached callback's calls its own target's method.
		if (mCachedCallback != null && (object)mTarget != null && mCachedCallback.Target != (object)mTarget)
			mCachedCallback = null;
		if (mCachedCallback == null && mTarget != null && !string.IsNullOrEmpty(mMethodName))
		{
			for (System.Type t = mTarget.GetType(); t != null && mCachedCallback == null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
				if (m != null)
					mCachedCallback = (Callback)System.Delegate.CreateDelegate(typeof(Callback), mTarget, m);
			}
			if (mCachedCallback == null)
			{
				Debug.LogError("EventDelegate: " + mTarget.GetType() + " has no method " + mMethodName + "()");
				return false;
			}
		}
		if (mCachedCallback == null)
			return false;
		mCachedCallback();
		return true;
	}

	bool Matches(Callback call)
	{
		if (call == null)
			return false;
		if (mCachedCallback != null)
			return mCachedCallback == call;
		return call.Target == (object)mTarget && call.Method.Name == mMethodName;
	}

	// Runs each delegate that is in the list when the call starts (one added meanwhile waits for the next call).
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null)
			return;
		foreach (EventDelegate del in list.ToArray())
		{
			if (del == null)
				continue;
			del.Execute();
		}
	}

	public static bool IsValid(List<EventDelegate> list)
	{
		if (list == null)
			return false;
		foreach (EventDelegate del in list)
			if (del != null && del.isValid)
				return true;
		return false;
	}

	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null)
			return null;
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	// A callback already in the list is not added twice.
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		if (list == null)
			return null;
		foreach (EventDelegate existing in list)
			if (existing != null && existing.Matches(callback))
				return existing;
		EventDelegate del = new EventDelegate(callback);
		list.Add(del);
		return del;
	}

	public static void Add(List<EventDelegate> list, EventDelegate ev)
	{
		if (list != null && ev != null)
			list.Add(ev);
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null)
			return false;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].Matches(callback))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}
}
