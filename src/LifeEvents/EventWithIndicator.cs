using FootballManagement;
using System.Collections.Generic;
using UnityEngine;

namespace LifeEvents
{
    /// <summary>
    /// Example of event using the IndicatorView in customization. Supports several indicators for one time page.
    /// How to implement in derivatives:
    /// Override SetCustomization() and use AddOrReplaceIndicator()
    /// </summary>
    public class EventWithIndicator : SoccerLifeEvent
    {
        /// <summary>
        /// Keyed by page index, with at most one indicator per page.
        /// </summary>
        protected Dictionary<int, IndicatorInfo> indicators;

        public EventWithIndicator(string eventId, LifeEventStyle style, SoccerEventType type, SoccerEventChoice choice) : base(eventId, style, type, choice)
        {
            indicators = new Dictionary<int, IndicatorInfo>();
        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
            base.SetCustomization(ref customization);
        }

        /// <summary>
        /// Set indicator to indicatorInfo
        /// </summary>
        public void AddOrReplaceIndicator(IndicatorInfo indicatorInfo, int pageIndex = 0)
        {
            // A later call for the same page overwrites the earlier indicator and never adds a
            // duplicate.
            if (indicators.ContainsKey(pageIndex))
            {
                indicators[pageIndex] = indicatorInfo;
            }
            else
            {
                indicators.Add(pageIndex, indicatorInfo);
            }
        }

        /// <summary>
        /// Get all current indicators for this event
        /// </summary>
        public Dictionary<int, IndicatorInfo> GetAllIndicators()
        {
            // Returns the live dictionary, so callers that change it change this event's state.
            return indicators;
        }

        /// <summary>
        /// Remove all indicators from this event
        /// </summary>
        public void ClearIndicator()
        {
            indicators.Clear();
        } 

        /// <summary>
        /// Return current indicator for pageIndex if exists
        /// </summary>
        public IndicatorInfo GetIndicator(int pageIndex = 0)
        {
            if (indicators.ContainsKey(pageIndex))
            {
                return indicators[pageIndex];
            }
            // Returns null when the page has no indicator.
            return null;
        }

        /// <summary>
        /// Resets indicators and call base
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            // Reset may run before the constructor has set the dictionary, through base calls,
            // hence the null check.
            if (indicators != null)
            {
                indicators.Clear();
            }
        }

        /// <summary>
        /// Finalizer, cleans up indicators dictionary
        /// </summary>
        ~EventWithIndicator()
        {
            if (indicators != null)
            {
                indicators.Clear();
            }

            indicators = null;
        }
    }
}
