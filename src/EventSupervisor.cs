using System;
using System.Collections.Generic;

/// <summary>
/// Hands an EventInfo to every subscriber whose mask bits are all set in the event's AnimMask.
/// Subscribers may unsubscribe from inside their callback.
/// </summary>
public class EventSupervisor
{
	private List<int> subscribersId = new List<int>();
	private Dictionary<int, uint> subscribersMask = new Dictionary<int, uint>();
	private Dictionary<int, Action<EventInfo>> subscribersCallback = new Dictionary<int, Action<EventInfo>>();

	/// <summary>
	/// Subscribing again with the same id replaces the mask and the callback.
	/// </summary>
	public void Subscribe(int iID, uint iMask, Action<EventInfo> iAction)
	{
		if(!subscribersId.Contains(iID)) {
			subscribersId.Add(iID);
		}
		subscribersMask[iID] = iMask;
		subscribersCallback[iID] = iAction;
	}

	public void Unsubscribe(int iID)
	{
		if(subscribersId.Remove(iID)) {
			subscribersMask.Remove(iID);
			subscribersCallback.Remove(iID);
		}
	}

	public void OnEvent(EventInfo iInfo)
	{
		// A copy of the ids is walked, so callbacks may change the subscriptions.
		int[] ids = subscribersId.ToArray();
		for(int i = 0; i < ids.Length; ++i) {
			uint mask;
			Action<EventInfo> callback;
			if(subscribersMask.TryGetValue(ids[i], out mask) && (iInfo.AnimMask & mask) == mask
				&& subscribersCallback.TryGetValue(ids[i], out callback) && callback != null) {
				callback(iInfo);
			}
		}
	}
}
