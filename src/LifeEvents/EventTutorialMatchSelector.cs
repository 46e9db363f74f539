/*
 * Runs an indicator tutorial for the match selector content, where PageIdx names five indicator
 * slots and COUNT gives their number. SetCustomization adds no pages, so the event shows only what
 * is registered through AddIndicator.
 */
using System;

namespace LifeEvents
{
    public class EventTutorialMatchSelector : EventWithIndicator
    {
        public enum PageIdx
        {
            Intro,
            TRAINING,
            MATCH,
            DRINKS,
            PLAY,
            COUNT
        }

        private const string eventId = "EventTutorialMatchSelector";
        private const LifeEventStyle eventStyle = LifeEventStyle.IndicatorAndStory;
        private const SoccerEventType eventType = SoccerEventType.AutoDisable;
        private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

        public EventTutorialMatchSelector()
            : base(eventId, eventStyle, eventType, eventChoice)
        {
        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
        }

        protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
        {
            requirements.ContentId = "PageMatchSelectorContent".GetHashCode();
        }

        public void AddIndicator(IndicatorInfo nIndicatorInfo, PageIdx nIdx)
        {
            // Forwards to AddOrReplaceIndicator with the enum cast to int, so MATCH becomes slot
            // 2.
            AddOrReplaceIndicator(nIndicatorInfo, (int)nIdx);
        }

        public IndicatorInfo GetIndicator(PageIdx nIdx)
        {
            return GetIndicator((int)nIdx);
        }
    }
}
