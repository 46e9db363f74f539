/*
 * Keeps a registry of life event extractors, each tagged with an id and a group bitmask, and runs
 * the events they yield one at a time through a popup. Callers extract from one extractor by id,
 * or from every extractor whose group shares a bit with a mask, and then pass the results to
 * BeginEvents. BeginEvent shows a popup for the first event and queues the rest while
 * runningEventsCount is above zero. The popup's yes and no callbacks call CompleteEvent, which
 * applies the choice and then begins either a chained next event or the head of the queue. Init
 * must run before extraction, because the constructor leaves the registry empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FootballManagement;
using UnityEngine;

namespace LifeEvents
{
    /// <summary>
    /// Contaier class responsible of storing all the life events extractors and initializing other classes that raise events
    /// when some events appears.
    /// Responsible to extract an available event and Begin the Event.
    /// </summary>
    public class LifeEventsManager
    {
        /// <summary>
        /// Backing field for Instance, created on first access; Reset clears the manager's state
        /// but keeps the same object.
        /// </summary>
        private static LifeEventsManager instance;

        /// <summary>
        /// Registry entry pairing an extractor with its lookup id and a group bitmask; all three
        /// are readonly, so changing a group means removing the entry and adding it again.
        /// </summary>
        public class ExtractorConfig
        {
            public readonly LifeEventsExtractor extractor;
            public readonly int group;
            public readonly int id;

            public ExtractorConfig(int id, LifeEventsExtractor extractor, int group)
            {
                this.id = id;
                this.extractor = extractor;
                this.group = group;
            }
        }

        /// <summary>
        /// Registry in insertion order; an id lookup returns the first entry with that id, and
        /// extraction by mask tries extractors in this order.
        /// </summary>
        List<ExtractorConfig> extractors;
        /// <summary>
        /// Shared scratch list used by GetExtractorsByMask and ExtractEventFrom: each call clears
        /// and refills it, so a list returned earlier is changed by the next call.
        /// </summary>
        List<LifeEventsExtractor> filteredExtractors;
        /// <summary>
        /// Total opened events without resolve.
        /// </summary>
        private int runningEventsCount;
        /// <summary>
        /// Events begun while another was running, kept in arrival order; ProcessQueue starts them
        /// oldest first, one after each completion.
        /// </summary>
        List<LifeEvent> eventsQueue;

        /// <summary>
        /// The last event that was completed.
        /// </summary>
        private LifeEvent lastCompletedEvent;

        /// <summary>
        /// The event that is running now.
        /// </summary>
        private LifeEvent runningEvent;

        /// <summary>
        /// Was the manager initialized ?
        /// </summary>
        private bool initialized;
        /// <summary>
        /// A list of ids of pages that were already accomplished and shouldn't be proced again.
        /// </summary>
        private List<int> exaustedPages;

        /// <summary>
        /// Only creates empty collections; no extractors exist until Init or AddExtractor is
        /// called.
        /// </summary>
        public LifeEventsManager()
        {
            extractors = new List<ExtractorConfig>();
            filteredExtractors = new List<LifeEventsExtractor>();
            eventsQueue = new List<LifeEvent>();
            exaustedPages = new List<int>();
        }

        /// <summary>
        /// Raises when some events was extracted and is ready to be put in queue to show event popup.
        /// </summary>
        public event Action<LifeEventsError> OnLifeEventExtractionComplete;
        /// <summary>
        /// Raised once per event in an extraction result, after OnLifeEventExtractionComplete.
        /// </summary>
        public event Action<LifeEvent> OnLifeEventExtracted;
        /// <summary>
        /// Raised when an event becomes the running one, just before its popup is shown.
        /// </summary>
        public event Action<LifeEvent> OnLifeEventBegin;
        /// <summary>
        /// Raised when an event arrives while another is running and is put in eventsQueue instead.
        /// </summary>
        public event Action<LifeEvent> OnLifeEventEnqueued;
        /// <summary>
        /// Raised when a completed event does not chain to a next event, before the queue is
        /// advanced.
        /// </summary>
        public event Action<LifeEvent, LifeEventChoice> OnLifeEventCompleted;
        /// <summary>
        /// Raised when a completed event choice came with a next event action, so the current event was completed and a new is being Opened.
        /// </summary>
        public event Action<LifeEvent, LifeEventChoice> OnLifeEventContinue;
        /// <summary>
        /// Raised from the popup's yes callback, as OnLifeEventRefused is from its no callback,
        /// each before the event is completed; both carry the event info rather than the event.
        /// </summary>
        public event Action<LifeEventInfo, LifeEventChoice> OnLifeEventAccepted;
        public event Action<LifeEventInfo, LifeEventChoice> OnLifeEventRefused;

        /// <summary>
        /// The manager instance
        /// </summary>
        public static LifeEventsManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LifeEventsManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// Was the manager initialized ?
        /// </summary>
        public bool Initialized
        {
            get { return initialized; }
        }

        /// <summary>
        /// Disposes and drops every extractor, empties the queue, LifeEventsCache and the exhausted
        /// pages, and clears the running state, so a later Init builds a fresh registry; it does
        /// nothing when not initialized.
        /// </summary>
        public void Reset()
        {
            if (initialized)
            {
                initialized = false;
                for (int i = 0; i < extractors.Count; i++)
                {
                    extractors[i].extractor.Dispose();
                }
                extractors.Clear();
                filteredExtractors.Clear();
                eventsQueue.Clear();
                LifeEventsCache.Clear();
                exaustedPages.Clear();
                runningEventsCount = 0;
                runningEvent = null;
            }
        }

        /// <summary>
        /// Initializes the manager with all needed extractors.
        /// </summary>
        public void Init()
        {
            // The initialized flag turns repeated calls into no-ops, so extractors are registered
            // only once until Reset.
            if (!initialized)
            {
                initialized = true;
                // Every extractor built here uses RegroupType.RegroupRandom; the fixed ones use
                // MultiExtractor with a value of 1.
                var storyExtractor = new LifeEventsExtractor(new LifeEventsStoryConfigurator(), 1,
                    ExtractorType.MultiExtractor, RegroupType.RegroupRandom);
                var tutorialExtractor = new LifeEventsExtractor(new LifeEventsTutorialConfigurator(), 1,
                    ExtractorType.MultiExtractor, RegroupType.RegroupRandom);
                var mandatoryExtractor = new LifeEventsExtractor(new LifeEventsMandatoryConfigurator(), 1,
                    ExtractorType.MultiExtractor, RegroupType.RegroupRandom);
                var competitionsExtractor = new LifeEventsExtractor(new LifeEventsCompetitionsConfigurator(), 1,
                    ExtractorType.MultiExtractor, RegroupType.RegroupRandom);
                var matchExtractor = new LifeEventsExtractor(new LifeEventsMatchConfigurator(), 1,
                    ExtractorType.MultiExtractor, RegroupType.RegroupRandom);
                var actionExtractor = new LifeEventsExtractor(new LifeEventsActionEventsConfigurator(), 1,
                    ExtractorType.MultiExtractor, RegroupType.RegroupRandom);

                var repositoryExtractor = new LifeEventsExtractor(new LifeEventsRepositoryConfigurator(), 1,
                    ExtractorType.MultiExtractor, RegroupType.RegroupRandom);

                // The four random extractors share this 0.3f value and use SingleExtractor
                // instead.
                var randomProbability = 0.3f;
                var randomExtractor = new LifeEventsExtractor(new LifeEventsRandomConfigurator(), randomProbability,
                    ExtractorType.SingleExtractor, RegroupType.RegroupRandom);
                var fansRandomExtractor = new LifeEventsExtractor(
                    new LifeEventsConfigurators.FansEventsConfigurator(), randomProbability,
                    ExtractorType.SingleExtractor, RegroupType.RegroupRandom);
                var teamRandomExtractor = new LifeEventsExtractor(
                    new LifeEventsConfigurators.TeamEventsConfigurator(), randomProbability,
                    ExtractorType.SingleExtractor, RegroupType.RegroupRandom);
                var newsRandomExtractor = new LifeEventsExtractor(
                    new LifeEventsConfigurators.NewspaperEventsConfigurator(), randomProbability,
                    ExtractorType.SingleExtractor, RegroupType.RegroupRandom);
                var conclusiveExtractor = new LifeEventsExtractor(
                    new LifeEventsConfigurators.ConclusiveEventsConfigurator(), 1,
                    ExtractorType.MultiExtractor, RegroupType.RegroupRandom);

                // Group bits split the extractors into three sets: 0x01 for the fixed ones,
                // 0x10000 for the random ones and 0x1000000 for the conclusive one. A mask such as
                // 0x01 | 0x10000 selects the first two sets.
                AddExtractor(StaticConf.LifeEvents.ExtractorId.Story, 0x01, storyExtractor);
                AddExtractor(StaticConf.LifeEvents.ExtractorId.Tutorial, 0x01, tutorialExtractor);
                AddExtractor(StaticConf.LifeEvents.ExtractorId.Mandatory, 0x01, mandatoryExtractor);
                // EndCompetition, EndMatch and Repository start disabled; LifeEventsMatchListener
                // enables EndCompetition and EndMatch when a competition or match completes.
                AddExtractor(StaticConf.LifeEvents.ExtractorId.EndCompetition, 0x01, competitionsExtractor, false);
                AddExtractor(StaticConf.LifeEvents.ExtractorId.EndMatch, 0x01, matchExtractor, false);
                AddExtractor(StaticConf.LifeEvents.ExtractorId.ActionTutorial, 0x01, actionExtractor);
                AddExtractor(StaticConf.LifeEvents.ExtractorId.Repository, 0x01, repositoryExtractor, false);

                AddExtractor(StaticConf.LifeEvents.ExtractorId.Rand, 0x10000, randomExtractor);
                AddExtractor(StaticConf.LifeEvents.ExtractorId.Random_Fans, 0x10000, fansRandomExtractor);
                AddExtractor(StaticConf.LifeEvents.ExtractorId.Random_Team, 0x10000, teamRandomExtractor);
                AddExtractor(StaticConf.LifeEvents.ExtractorId.Random_News, 0x10000, newsRandomExtractor);

                AddExtractor(StaticConf.LifeEvents.ExtractorId.Conclusive, 0x1000000, conclusiveExtractor);
            }
        }

        /// <summary>
        /// Appends without checking the id; if that id is already registered, id lookups keep
        /// finding the earlier entry. Disable is called only when enabled is false; otherwise the
        /// extractor keeps its own initial state.
        /// </summary>
        public void AddExtractor(int extractorId, int extractorMask, LifeEventsExtractor extractor, bool enabled = true)
        {
            var extractorConfig = new ExtractorConfig(extractorId, extractor, extractorMask);
            extractors.Add(extractorConfig);
            if (!enabled)
            {
                extractor.Disable();
            }
        }

        /// <summary>
        /// Removes the entry only while no event is running; otherwise the call is ignored, as it
        /// is for an unknown id.
        /// </summary>
        public void RemoveExtractor(int extractorId)
        {
            int index = GetExtractorIndexById(extractorId);
            if (runningEventsCount <= 0 && index != -1)
            {
                extractors.RemoveAt(index);
            }
        }

        public bool ExtractorExists(int extractorId)
        {
            return GetExtractorIndexById(extractorId) != -1;
        }

        /// <summary>
        /// Enables, or in DisableExtractor disables, the first extractor with this id; an unknown
        /// id does nothing.
        /// </summary>
        public void EnableExtractor(int extractorId)
        {
            var extractor = GetExtractorById(extractorId);
            if (extractor != null)
            {
                extractor.Enable();
            }
        }

        public void DisableExtractor(int extractorId)
        {
            var extractor = GetExtractorById(extractorId);
            if (extractor != null)
            {
                extractor.Disable();
            }
        }

        /// <summary>
        /// Applies to every extractor whose group shares at least one bit with tag; for example,
        /// tag 0x10000 reaches all four random extractors registered by Init.
        /// </summary>
        public void EnableExtractorByTag(int tag)
        {
            var extractors = GetExtractorsByMask(tag);
            for (int i = 0; i < extractors.Count; i++)
            {
                extractors[i].Enable();
            }
        }

        public void DisableExtractorByTag(int tag)
        {
            var extractors = GetExtractorsByMask(tag);
            for (int i = 0; i < extractors.Count; i++)
            {
                extractors[i].Disable();
            }
        }

        /// <summary>
        /// Linear scan that returns the first matching index, or -1 when the id is absent.
        /// </summary>
        private int GetExtractorIndexById(int extractorId)
        {
            for (int i = 0; i < extractors.Count; i++)
            {
                if (extractors[i].id == extractorId)
                {
                    return i;
                }
            }
            return -1;
        }

        private LifeEventsExtractor GetExtractorById(int extractorId)
        {
            var index = GetExtractorIndexById(extractorId);
            return index != -1 ? extractors[index].extractor : null;
        }

        /// <summary>
        /// An extractor matches when its group and the mask share any bit; for example, mask
        /// 0x1000001 picks the 0x01 and 0x1000000 groups but not 0x10000. A mask of 0 matches
        /// nothing.
        /// </summary>
        private List<LifeEventsExtractor> GetExtractorsByMask(int mask)
        {
            filteredExtractors.Clear();
            for (int i = 0; i < extractors.Count; i++)
            {
                if ((extractors[i].group & mask) > 0)
                {
                    filteredExtractors.Add(extractors[i].extractor);
                }
            }
            return filteredExtractors;
        }

        /// <summary>
        /// Returns null for an unknown extractor id, and otherwise whatever that extractor returns
        /// for the event id.
        /// </summary>
        public LifeEvent GetEventById(int extractorId, string eventId)
        {
            if (ExtractorExists(extractorId))
            {
                return GetExtractorById(extractorId).GetEventById(eventId);
            }
            return null;
        }
        /// <summary>
        /// Asks each extractor in registration order and returns the first non-null hit, so an
        /// event id present in two extractors resolves to the earlier one.
        /// </summary>
        public LifeEvent GetEventById(string eventId)
        {
            for (int i = 0; i < extractors.Count; i++)
            {
                var evt = extractors[i].extractor.GetEventById(eventId);
                if (evt != null)
                {
                    return evt;
                }
            }
            return null;
        }

        /// <summary>
        /// Extracts an event from an extractor
        /// </summary>
        /// <param name="extractorId">Id of extractor to extract from</param>
        /// <param name="extractedEvent">Out parameter with extracted event(s)</param>
        /// <returns>The extraction operation result</returns>
        public LifeEventsError ExtractEventFrom(int extractorId, out LifeEvent[] extractedEvent)
        {
            // Reuses the shared scratch list with at most one entry; an unknown id leaves it
            // empty, so ExtractEvent reports NotAvailable.
            filteredExtractors.Clear();
            var extractor = GetExtractorById(extractorId);
            if (extractor != null)
            {
                filteredExtractors.Add(extractor);
            }
            return ExtractEvent(filteredExtractors, out extractedEvent);
        }

        /// <summary>
        /// Extract an event from a group of extractors.
        /// </summary>
        /// <param name="mask">The group used to choose extractors</param>
        /// <param name="extractedEvent">Out parameter with extracted event(s)</param>
        public LifeEventsError ExtractEventWithTags(int mask, out LifeEvent[] extractedEvent)
        {
            return ExtractEvent(GetExtractorsByMask(mask), out extractedEvent);
        }

        /// <summary>
        /// Effectively extracts the event and compares the results with the expected values.
        /// </summary>
        /// <returns>The resulting operation</returns>
        private LifeEventsError ExtractEvent(List<LifeEventsExtractor> chosenExtractors, out LifeEvent[] extractedEvent)
        {
            // Tries extractors in order and stops at the first that yields a non-empty array. If
            // none does, extractedEvent keeps the last extractor's result, which may be null or
            // empty, and the error stays NotAvailable.
            extractedEvent = null;
            LifeEventsError error = LifeEventsError.NotAvailable;

            for (int i = 0; i < chosenExtractors.Count; i++)
            {
                extractedEvent = chosenExtractors[i].GetAvailables();
                if (extractedEvent != null && extractedEvent.Length > 0)
                {
                    error = LifeEventsError.Available;
                    break;
                }
            }

            // The completion notice goes out first, then one OnLifeEventExtracted per event; an
            // empty array raises none.
            RaiseEventExtractionCompleted(error);

            if (extractedEvent != null)
            {
                for (int i = 0; i < extractedEvent.Length; i++)
                {
                    RaiseEventExtracted(extractedEvent[i]);
                }
            }

            return error;
        }

        /// <summary>
        /// Adds an id of a page that should not bee seen again.
        /// </summary>
        /// <param name="id">The id of a page always as described in exaustedPages.</param>
        public bool ExaustPage(int id)
        {
            // Returns true only when the id was newly added; a repeated id leaves the list
            // unchanged and yields false.
            if (!exaustedPages.Contains(id))
            {
                exaustedPages.Add(id);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Restores the exaustedpages to an empty list.
        /// </summary>
        public void RestoreExaustedPages()
        {
            exaustedPages.Clear();
        }

        /// <summary>
        /// Matches by EventUID rather than by reference, scanning a copy of the queue.
        /// </summary>
        private bool IsEventEnqueued(int eventUid)
        {
            var queue = eventsQueue.ToArray();
            for (int i = 0; i < queue.Length; i++)
            {
                if (queue[i].EventUID == eventUid)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// False when no event is running.
        /// </summary>
        private bool IsEventRunning(int eventUid)
        {
            return runningEvent != null ? runningEvent.EventUID == eventUid : false;
        }

        /// <summary>
        /// Begins all events that was extracted with same parameters
        /// </summary>
        /// <param name="lifeEvents">The events to be added.</param>
        /// <returns>Returns first possible result after extracting all events.</returns>
        public LifeEventsError BeginEvents(LifeEvent[] lifeEvents)
        {
            // Once any event returns Begin the result stays Begin; otherwise it is the last
            // event's result. With nothing running, [A, B] gives Begin for A and PopupNotAvailable
            // for the queued B, so Begin. If A is already running, [A, B] gives AlreadyRunning,
            // then PopupNotAvailable, so PopupNotAvailable. A null or empty array gives
            // NotAvailable.
            LifeEventsError result = LifeEventsError.NotAvailable;
            if (lifeEvents != null && lifeEvents.Length > 0)
            {
                for (int i = 0; i < lifeEvents.Length; i++)
                {
                    LifeEventsError currentRes = this.BeginEvent(lifeEvents[i]);
                    result = (result == LifeEventsError.Begin ||
                              currentRes == LifeEventsError.Begin) ? LifeEventsError.Begin : currentRes;
                }
            }
            return result;
        }

        /// <summary>
        /// Resolves the id through GetEventById(string), so an unknown id yields NotAvailable.
        /// </summary>
        public LifeEventsError BeginEvent(string eventId)
        {
            var evt = GetEventById(eventId);
            return BeginEvent(evt);
        }

        /// <summary>
        /// Begins an event
        /// </summary>
        /// <param name="lifeEvent">The event to be added</param>
        /// <returns>Error value in case any issue goes with event</returns>
        public LifeEventsError BeginEvent(LifeEvent lifeEvent)
        {
            // Checks run in order: running, then queued, then the running count. An event already
            // running or queued is refused by UID; any other event that arrives while one runs is
            // queued and reported as PopupNotAvailable.
            if (lifeEvent != null)
            {
                if (IsEventRunning(lifeEvent.EventUID))
                {
                    return LifeEventsError.AlreadyRunning;
                }

                //Remove this to re-enable same event add twice/thrice.
                if (IsEventEnqueued(lifeEvent.EventUID))
                {
                    return LifeEventsError.AlreadyEnqueued;
                }

                if (runningEventsCount > 0)
                {
                    //Add to queue
                    eventsQueue.Add(lifeEvent);
                    RaiseEventEnqueued(lifeEvent);
                    return LifeEventsError.PopupNotAvailable;
                }
                else
                {
                    // The count rises before OnLifeEventBegin fires, so a BeginEvent made from a
                    // handler of that event is queued rather than shown.
                    runningEventsCount++;
                    runningEvent = lifeEvent;
                    RaiseEventBegin(lifeEvent);
                    // The returned code comes from ShowPopup, which returns Begin here because the
                    // event is non-null.
                    return ShowPopup(lifeEvent);
                }
            }
            else
            {
                return LifeEventsError.NotAvailable;
            }
        }

        /// <summary>
        /// Child events of the last completed event are not reachable through the extractors, so a
        /// failed lookup falls back to lastCompletedEvent.GetChildEvent; if both give null the
        /// result is NotAvailable.
        /// </summary>
        public LifeEventsError CompleteEvent(string eventId, LifeEventChoice choice)
        {
            LifeEvent evt = GetEventById(eventId);
            if (evt == null && lastCompletedEvent != null)
            {
                evt = lastCompletedEvent.GetChildEvent(eventId);
            }
            return CompleteEvent(evt, choice);
        }

        /// <summary>
        /// Applies the choice and releases the running slot first, so the following BeginEvent for
        /// a chained event starts it at once instead of queuing it.
        /// </summary>
        public LifeEventsError CompleteEvent(LifeEvent currentEvent, LifeEventChoice choice)
        {
            if (currentEvent != null)
            {
                Debug.Log("LifeEventsManager.CompleteEvent: " + currentEvent.EventID);
                currentEvent.ApplyChoice(choice);
                runningEventsCount--;
                lastCompletedEvent = currentEvent;
                runningEvent = null;
                if (choice != null && choice.nextEventId != string.Empty)
                {
                    // A child event attached to the current one takes priority over looking up the
                    // id among the extractors. When a next event is found, OnLifeEventContinue
                    // fires instead of OnLifeEventCompleted and the queue is not advanced; the
                    // result is whatever BeginEvent returns for that event.
                    var nextEvent = currentEvent.NextChildEvent != null
                        ? currentEvent.NextChildEvent
                        : GetEventById(choice.nextEventId);
                    if (nextEvent != null)
                    {
                        RaiseEventContinue(currentEvent, choice);
                        return BeginEvent(nextEvent);
                    }
                }

                // Reached when there is no choice, no next id, or a next id that resolves to
                // nothing.
                RaiseEventCompleted(currentEvent, choice);
                ProcessQueue();
                return LifeEventsError.Completed;
            }
            else
            {
                return LifeEventsError.NotAvailable;
            }
        }

        /// <summary>
        /// Starts at most one queued event, oldest first, and removes it before BeginEvent so the
        /// queued-UID check does not refuse it. Later events wait for the next completion.
        /// </summary>
        private void ProcessQueue()
        {
            if (eventsQueue.Count > 0)
            {
                LifeEvent evt = eventsQueue[0];
                eventsQueue.RemoveAt(0);
                BeginEvent(evt);
            }
        }

        /// <summary>
        /// Each Raise helper invokes its event only when it has subscribers.
        /// </summary>
        private void RaiseEventExtracted(LifeEvent lifeEvent)
        {
            if (OnLifeEventExtracted != null)
            {
                OnLifeEventExtracted(lifeEvent);
            }
        }

        private void RaiseEventBegin(LifeEvent lifeEvent)
        {
            if (OnLifeEventBegin != null)
            {
                OnLifeEventBegin(lifeEvent);
            }
        }

        private void RaiseEventEnqueued(LifeEvent lifeEvent)
        {
            if (OnLifeEventEnqueued != null)
            {
                OnLifeEventEnqueued(lifeEvent);
            }
        }

        private void RaiseEventCompleted(LifeEvent lifeEvent, LifeEventChoice choice)
        {
            if (OnLifeEventCompleted != null)
            {
                OnLifeEventCompleted(lifeEvent, choice);
            }
        }

        private void RaiseEventContinue(LifeEvent lifeEvent, LifeEventChoice choice)
        {
            if (OnLifeEventContinue != null)
            {
                OnLifeEventContinue(lifeEvent, choice);
            }
        }

        private void RaiseEventExtractionCompleted(LifeEventsError err)
        {
            if (OnLifeEventExtractionComplete != null)
            {
                OnLifeEventExtractionComplete(err);
            }
        }

        private void RaiseEventAccepted(LifeEventInfo eventInfo, LifeEventChoice choice)
        {
            if (OnLifeEventAccepted != null)
            {
                OnLifeEventAccepted(eventInfo, choice);
            }
        }

        private void RaiseEventRefused(LifeEventInfo eventInfo, LifeEventChoice choice)
        {
            if (OnLifeEventRefused != null)
            {
                OnLifeEventRefused(eventInfo, choice);
            }
        }

        /// <summary>
        /// Shows the popup to the player.
        /// </summary>
        /// <param name="currentEvent">The event that is going to be Raised.</param>
        /// <returns>Begin or NotAvailable</returns>
        private LifeEventsError ShowPopup(LifeEvent currentEvent)
        {
            Debug.Log("LifeEventsManager.ShowPopup: " + currentEvent.EventID);
            var result = true;
            if (result)
            {
                if (currentEvent != null)
                {
                    // The popup carries the event id, its info and two callbacks; the user's
                    // answer comes back through OnEventAccepted or OnEventRefused, and both
                    // complete the event.
                    LifeEventInfo info = currentEvent.GetInfo();
                    UIMenu.PopupEventParam popup = new UIMenu.PopupEventParam();
                    popup.eventId = currentEvent.EventID;
                    popup.eventInfo = info;
                    popup.callbackYes = OnEventAccepted;
                    popup.callbackNo = OnEventRefused;
                    string popupName = string.Empty;
                    // The style picks the popup name; the two indicator styles also pass the
                    // event's indicators, reading the event as EventWithIndicator.
                    switch (currentEvent.Style)
                    {
                        case LifeEventStyle.Default:
                            popupName = "PopupEventSimple";
                            break;
                        case LifeEventStyle.Newspaper:
                            popupName = "PopupEventNewspaper";
                            break;
                        case LifeEventStyle.Story:
                            popupName = "PopupEventStory";
                            break;
                        case LifeEventStyle.IndicatorAndStory:
                            popupName = "PopupEventStoryIndicator";
                            popup.indicators = (currentEvent as EventWithIndicator).GetAllIndicators();
                            break;
                        case LifeEventStyle.Indicator:
                            popupName = "PopupEventIndicator";
                            popup.indicators = (currentEvent as EventWithIndicator).GetAllIndicators();
                            break;
                        case LifeEventStyle.CharacterWithChoose:
                            popupName = "PopupEventChooseWithCharaMenu";
                            break;
                        case LifeEventStyle.TrainTutorial:
                            popupName = "PopupEventTrainTutorial";
                            break;
                        case LifeEventStyle.WinCompetition:
                            popupName = "PopupEventWinCompetition";
                            break;
                        case LifeEventStyle.TicketQuest:
                            popupName = "PopupEventTicketQuest";
                            break;
                        default:
                            break;
                    }
                    // The popup is keyed by the hash code of its name string.
                    UIController.Menu.ShowPopup(popupName.GetHashCode(), popup);
                    return LifeEventsError.Begin;
                }
                else
                {
                    return LifeEventsError.NotAvailable;
                }
            }
            else
            {
                return LifeEventsError.PopupNotAvailable;
            }
        }

        /// <summary>
        /// Raises OnLifeEventAccepted, then completes the event by id, which may begin a chained
        /// event or the next queued one.
        /// </summary>
        public void OnEventAccepted(string eventId, LifeEventInfo info, LifeEventChoice choice)
        {
            RaiseEventAccepted(info, choice);
            CompleteEvent(eventId, choice);
        }

        /// <summary>
        /// Same as OnEventAccepted but raises OnLifeEventRefused; the choice passed in still
        /// decides what runs next.
        /// </summary>
        private void OnEventRefused(string eventId, LifeEventInfo info, LifeEventChoice choice)
        {
            RaiseEventRefused(info, choice);
            CompleteEvent(eventId, choice);
        }

        /// <summary>
        /// ORs the groups into one mask; for example, (0x01, 0x10000) gives 0x10001, and no groups
        /// gives 0.
        /// </summary>
        public static int GetFlagsByGroups(params int[] groups)
        {
            int result = 0;
            for (int i = 0; i < groups.Length; i++)
            {
                result |= groups[i];
            }
            return result;
        }

        /// <summary>
        /// Starts from int.MaxValue, which has every bit set except the sign bit, and toggles off
        /// each group's bits with XOR; for example, (0x01, 0x10000) gives 0x7FFEFFFE. XOR toggles
        /// rather than clears, so a group passed twice ends up included again.
        /// </summary>
        public static int GetFlagsExceptGroups(params int[] groups)
        {
            int result = int.MaxValue;
            for (int i = 0; i < groups.Length; i++)
            {
                result ^= groups[i];
            }
            return result;
        }

        /// <summary>
        /// Extracts Events from an Extractor and Begins all extracted events
        /// </summary>
        /// <param name="extractorId">The extractor id</param>
        /// <returns>Total Extracted Events</returns>
        public static int BeginEventsFrom(int extractorId)
        {
            // Runs on the shared Instance and returns how many events were extracted, not how many
            // began, so queued or refused events still count. Returns zero when extraction is not
            // Available.
            LifeEvent[] extractedEvent = null;
            if (Instance.ExtractEventFrom(extractorId, out extractedEvent) == LifeEventsError.Available)
            {
                Instance.BeginEvents(extractedEvent);
                return extractedEvent.Length;
            }
            return 0;
        }
    }
}
