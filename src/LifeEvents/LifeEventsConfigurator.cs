/*
 * Collects enabled life events into parallel lists of events and group ids. The base constructor
 * calls Configure, before the derived constructor's body runs. CopyEvents then appends the events
 * to a caller's list and indexes them by group.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;


using FootballManagement;

namespace LifeEvents
{
	// Inherit from this class and override Configure to register the life events.
	public abstract class LifeEventsConfigurator
	{
		private List<LifeEvent> registry;
		private List<int> groups;

		protected abstract void Configure();

		public LifeEventsConfigurator()
		{
			registry = new List<LifeEvent>();
			groups = new List<int>();

			Configure();
		}

		protected void RegisterEvent(LifeEvent lifeEvent, int regroupId = 0)
		{
			if(lifeEvent.enabled == true && !registry.Contains(lifeEvent))
			{
				registry.Add(lifeEvent);
				groups.Add(regroupId);
				lifeEvent.Initialize();
			}
		}

		public void CopyEvents(ref List<LifeEvent> events, ref Dictionary<int, List<int>> groupsEventsIdx)
		{
			for(int i = 0; i < registry.Count; i++)
			{
				events.Add(registry[i]);

				if(!groupsEventsIdx.ContainsKey(groups[i])) {
					groupsEventsIdx.Add(groups[i], new List<int>());
				}

				// Records positions in the caller's list, so indices stay valid when several
				// configurators append to the same list.
				groupsEventsIdx[groups[i]].Add(events.Count - 1);
			}
		}

	}
}
