/*
 * Holds a set of life events and picks which of them fire on request. The constructor copies the
 * events, and lists of their indices per group, from a configurator. GetAvailables first rebuilds
 * the list of available indices. It does this either by a flat scan or by a grouped pass that cuts
 * each nonzero group down to one event. It then returns all of them, or one random pick gated by
 * an activation chance. Enable and Disable gate GetAvailables, and Dispose releases the stored
 * events.
 */
using System;
using System.Collections.Generic;
using FootballManagement;
using UnityEngine;


namespace LifeEvents
{
    public class LifeEventsExtractor
    {
        private const float DEFAULT_ACTIVATION_CHANCE = 1.0f;
        private const ExtractorType DEFAULT_EXTRACTOR_TYPE = ExtractorType.SingleExtractor;
        private const RegroupType DEFAULT_REGROUP_TYPE = RegroupType.RegroupRandom;

		/// <summary>
		/// SingleExtractor yields at most one event per call, while MultiExtractor yields every
		/// available one.
		/// </summary>
		private ExtractorType type;
        private List<LifeEvent> allEvents;
        /// <summary>
        /// Holds indices into allEvents and is rebuilt on every GetAvailables call. An index can
        /// appear more than once if it sits in several groups that each pass it through.
        /// </summary>
        private List<int> availableEvents;
        /// <summary>
        /// Maps a group key to indices into allEvents. Key 0 is the ungrouped pool whose available
        /// events all pass through; other keys contribute one event each in the grouped pass.
        /// </summary>
        private Dictionary<int, List<int>> groupsEventsIdx;
        private RegroupType regroup = DEFAULT_REGROUP_TYPE;
        /// <summary>
        /// Compared against a float roll in the inclusive range [0, 1], so 1 always passes and 0
        /// passes only on an exact 0 roll.
        /// </summary>
        private float activationChance = DEFAULT_ACTIVATION_CHANCE;
		
        // METHODS --------------------------------------------------------------------------------
        public LifeEventsExtractor(LifeEventsConfigurator configurator,
                                   float activation = DEFAULT_ACTIVATION_CHANCE,
                                   ExtractorType extractorType = DEFAULT_EXTRACTOR_TYPE,
                                   RegroupType regroupType = DEFAULT_REGROUP_TYPE)
        {
            type = extractorType;
            activationChance = activation;
            regroup = regroupType;

            allEvents = new List<LifeEvent>();
            availableEvents = new List<int>(allEvents.Count);
            groupsEventsIdx = new Dictionary<int, List<int>>();

            if (configurator != null)
            {
                // The configurator fills these through ref. With a null configurator the extractor
                // has no events, so lookups find nothing and extraction yields nothing.
                configurator.CopyEvents(ref allEvents, ref groupsEventsIdx);
            }

            enabled = true;
        }

        public bool enabled
        {
            get; private set;
        }

        public void Dispose()
        {
            // Each event is disposed and its slot nulled before the list is cleared. Afterwards
            // GetEventById returns null for any id.
            for (int i = 0; i < allEvents.Count; ++i)
            {
                allEvents[i].Dispose();
                allEvents[i] = null;
            }
            allEvents.Clear();
        }

        ~LifeEventsExtractor()
        {
            Dispose();
        }

        public void Enable()
        {
            enabled = true;
        }

        public void Disable()
        {
            enabled = false;
        }

        public LifeEvent GetEventById(string eventId)
        {
            for (int i = 0; i < allEvents.Count; ++i)
            {
                // Linear scan by string equality; if ids repeat, the first match wins.
                if (allEvents[i].EventID == eventId)
                    return allEvents[i];
            }
            return null;
        }


        private void SingleGroupUpdateAvailables()
        {
            availableEvents.Clear();
            for (int i = 0; i < allEvents.Count; ++i)
            {
                if (allEvents[i].enabled && allEvents[i].IsAvailable())
                {
                    availableEvents.Add(i);
                }
            }
        }

        private void MultiGroupsUpdateAvailables()
        {
            availableEvents.Clear();
            // Per-call cache, so an event listed in several groups is checked with IsAvailable
            // only once.
            Dictionary<int, bool> availabilities = new Dictionary<int, bool>(allEvents.Count);
            Dictionary<int, List<int>>.Enumerator groupsEventsIdxEnum = groupsEventsIdx.GetEnumerator();
            List<int> groupAvailables = new List<int>();
            while (groupsEventsIdxEnum.MoveNext())
            {
                int key = groupsEventsIdxEnum.Current.Key;
                groupAvailables.Clear();
                for (int i = 0; i < groupsEventsIdxEnum.Current.Value.Count; ++i)
                {
                    int eventIdx = groupsEventsIdxEnum.Current.Value[i];

                    bool isAvailable = false;
                    if (availabilities.ContainsKey(eventIdx))
                    {
                        isAvailable = availabilities[eventIdx];
                    }
                    else
                    {
                        isAvailable = allEvents[eventIdx].enabled && allEvents[eventIdx].IsAvailable();
                        availabilities.Add(eventIdx, isAvailable);
                    }

                    if (isAvailable)
                    {
                        groupAvailables.Add(eventIdx);
                        // Under RegroupPriority a nonzero group stops at its first available event
                        // in list order, so it yields exactly that one.
                        if (key != 0 && regroup == RegroupType.RegroupPriority)
                        {
                            break;
                        }
                    }
                }

                // A nonzero group with several candidates contributes one random pick. For
                // example, candidates [4, 7, 9] and Range(0, 3) returning 2 adds 9. Group 0, or a
                // group with zero or one candidate, adds everything it collected.
                if (key != 0 && groupAvailables.Count > 1)
                {
                    int newSelected = UnityEngine.Random.Range(0, groupAvailables.Count);
                    availableEvents.Add(groupAvailables[newSelected]);
                }
                else
                {
                    for (int i = 0; i < groupAvailables.Count; ++i)
                    {
                        availableEvents.Add(groupAvailables[i]);
                    }
                }
            }

            groupsEventsIdxEnum.Dispose();
        }

        private void UpdateAvailables()
        {
            // The grouped pass runs only with more than one group and a regroup mode other than
            // RegroupNone. A single group falls back to the flat scan over all events.
            if (groupsEventsIdx.Count > 1 && regroup != RegroupType.RegroupNone)
            {
                MultiGroupsUpdateAvailables();
            }
            else
            {
                SingleGroupUpdateAvailables();
            }
        }

        public LifeEvent[] GetAvailables()
        {
            // Stays null when disabled, or in single mode when nothing is available or the
            // activation roll fails. Multi mode returns an array that may be empty.
            LifeEvent[] ret = null;
            if (enabled)
            {
                UpdateAvailables();
                if (type == ExtractorType.MultiExtractor)
                {
                    ret = new LifeEvent[availableEvents.Count];
                    for (int i = 0; i < availableEvents.Count; ++i)
                    {
                        ret[i] = allEvents[availableEvents[i]];
                    }
                }
                else if (availableEvents.Count > 0)
                {
                    // For example, with activationChance 0.3 a roll of 0.25 yields one event and a
                    // roll of 0.5 yields null.
                    if (UnityEngine.Random.Range(0.0f, 1.0f) <= activationChance)
                    {
                        ret = new LifeEvent[1];
                        // Integer Range excludes its upper bound, so the index is always within
                        // availableEvents.
                        int selectedIdx = UnityEngine.Random.Range(0, availableEvents.Count);
                        ret[0] = allEvents[availableEvents[selectedIdx]];
                    }
                }
            }
            return ret;
        }
    }
}
