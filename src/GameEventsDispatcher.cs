/*
 * Delivers GameEvent notifications to subscribers whose integer filter shares a bit with the
 * event's value, so GameEvent values act as bit flags. Optional cardinality limits, keyed by a
 * combined event mask, cap how many notifications that touch the mask get through until the
 * counters are reset. A notifying flag covers the whole delivery loop. While it is set, further
 * notifications and any change to subscribers or limits are silently ignored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class GameEventsDispatcher {
	
	/// <summary>
	/// Delivery follows this list's insertion order, and the two dictionaries use the same ids as
	/// keys.
	/// </summary>
	private List<int> subscribersId;
	private Dictionary<int, int> subscribersFilter;
	private Dictionary<int, Action<GameEvent, object>> subscribersCallback;
	
	/// <summary>
	/// Keyed by the same masks: the limit in one dictionary, and the number of notifications
	/// delivered so far in the other.
	/// </summary>
	private Dictionary<int, int> eventsMaxCardinality;
	private Dictionary<int, int> eventsCurrentCardinality;
	
	private bool notifying = false;
	
	public GameEventsDispatcher() {
		subscribersId = new List<int>();
		subscribersFilter = new Dictionary<int, int>();
		subscribersCallback = new Dictionary<int, Action<GameEvent, object>>();
		
		eventsMaxCardinality = new Dictionary<int, int>();
		eventsCurrentCardinality = new Dictionary<int, int>();
	}
	
	public void ConfigureEvent(int cardinality, params GameEvent[] gameEvents) {
		int flagsMask = GameEventsUtils.GetFlagsByEvents(gameEvents);
		
		ConfigureEvent(cardinality, flagsMask);
	}
	
	public void ConfigureEvent(int cardinality, int flagsMask) {
		// Registering a mask a second time keeps the first limit, and the new counter starts at 0.
		if(!notifying && !eventsMaxCardinality.ContainsKey(flagsMask)) {
			eventsMaxCardinality.Add(flagsMask, cardinality);
			eventsCurrentCardinality.Add(flagsMask, 0);
		}
	}
	
	public void ResetConfiguration() {
		if(!notifying) {
			eventsMaxCardinality.Clear();
			eventsCurrentCardinality.Clear();
		}		
	}

	/// <summary>
	/// Zeroes the count for every configured mask and leaves the limits in place.
	/// </summary>
	public bool ResetNotificationCounter() {
		if(eventsCurrentCardinality != null && eventsMaxCardinality != null) {
			foreach(int key in eventsMaxCardinality.Keys) {
				eventsCurrentCardinality[key] = 0;
			}
			
			return true;
		}
		return false;
	}
	
	public void Subscribe(int subscriberId, int eventFilter, Action<GameEvent, object> onEvent) {
		if(!notifying && !this.subscribersId.Contains(subscriberId)) {
			this.subscribersId.Add(subscriberId);
			subscribersFilter.Add(subscriberId, eventFilter);
			subscribersCallback.Add(subscriberId, onEvent);
		}
	}
	
	public void Unsubscribe(int subscriberId) {
		if(!notifying && this.subscribersId.Contains(subscriberId)) {
			this.subscribersId.Remove(subscriberId);
			subscribersFilter.Remove(subscriberId);
			subscribersCallback.Remove(subscriberId);
		}
	}
	
	/// <summary>
	/// The limit check and the counter increment both happen before delivery. Example: Goal and
	/// Timeout share a mask with limit 1. Goal passes and the count becomes 1; a later Timeout
	/// meets 1 &gt;= 1 and is dropped. The finally block clears the flag even if a callback throws.
	/// </summary>
	public void NotifyEvent(GameEvent gameEvent, object eventParam = null) {
		if(!notifying && AllowedNotification(gameEvent)) {
			IncreaseNotificationCount(gameEvent);
			
			notifying = true;
			try {
				for(int i=0; i<subscribersId.Count; ++i) {
					NotifyEventToSubscriber(gameEvent, subscribersId[i], eventParam);
				}
			} finally {
				notifying = false;
			}
		}
	}
	
	private void NotifyEventToSubscriber(GameEvent gameEvent, int subscriberId, object eventParam) {
		int eventFlag = (int) gameEvent;
		int subcriberFilter = subscribersFilter[subscriberId];
		
		// An event reaches a subscriber only if the AND of its value and the filter is positive,
		// so a filter of 0 receives nothing.
		if((subcriberFilter & eventFlag) > 0) {
			subscribersCallback[subscriberId](gameEvent, eventParam);
		}
	}
	
	/// <summary>
	/// A single event raises the counter of every mask it overlaps, so it can use up several limits
	/// at once.
	/// </summary>
	private void IncreaseNotificationCount(GameEvent gameEvent) {
		foreach(int cardinalityMask in eventsMaxCardinality.Keys) {
			if((cardinalityMask & (int) gameEvent) > 0) {
				eventsCurrentCardinality[cardinalityMask]++;
			}
		}
	}

	/// <summary>
	/// An event is blocked if any overlapping mask has hit its limit. An event that overlaps no
	/// configured mask, or any event when no limits exist, is always allowed.
	/// </summary>
	private bool AllowedNotification(GameEvent gameEvent) {
		bool foundAvailableCardinality = true;
		
		foreach(int cardinalityMask in eventsCurrentCardinality.Keys) {
			int cardinalityValue = eventsCurrentCardinality[cardinalityMask];
			
			if((cardinalityMask & (int) gameEvent) > 0 && cardinalityValue >= eventsMaxCardinality[cardinalityMask]) {
				foundAvailableCardinality = false;
				break;
			}
		}
		
		return foundAvailableCardinality;
	}
	
	/// <summary>
	/// Same effect as ResetNotificationCounter, but without a result; subscribers and limits are
	/// kept.
	/// </summary>
	public void Reset() {
		foreach(int cardinalityMask in eventsMaxCardinality.Keys) {
			eventsCurrentCardinality[cardinalityMask] = 0;
		}
	}
	
	public bool Notifying {
		get { return notifying; }
	}
	
	public bool IsSubscribed(int subscriberId) {
		return subscribersId.Contains(subscriberId);
	}
	
	~GameEventsDispatcher() {
		subscribersId.Clear();
		subscribersFilter.Clear();
		subscribersCallback.Clear();
		
		eventsMaxCardinality.Clear();
		eventsCurrentCardinality.Clear();
	}
}
