/*
 * Registers two fan-performance conclusion events, one with a positive value and a true flag and
 * one with a negative value and a false flag, each with a single page key.
 */
using LifeEvents;
using UnityEngine;
using FansEvents;

namespace LifeEventsConfigurators
{
    public class ConclusiveEventsConfigurator : LifeEventsConfigurator
    {

        public ConclusiveEventsConfigurator()
        { }

        protected override void Configure()
        {
            RegisterEvent(new EventFansPerformanceConclusion("NegativeFansMeetingConclusionPositive", 25f, true, new string[]{"fansPerformanceConclusionPositivePage"}));
            RegisterEvent(new EventFansPerformanceConclusion("NegativeFansMeetingConclusionNegative", -25f, false, new string[] { "fansPerformanceConclusionNegativePage" }));
        }
    }
}
