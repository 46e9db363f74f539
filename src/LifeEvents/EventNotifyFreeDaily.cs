/*
 * Single-choice daily event notice whose page uses the dailyEvent text, description and icon.
 */
namespace LifeEvents
{
    public class EventNotifyFreeDaily : SoccerLifeEvent
    {
        public const string eventId = "EventNotifyFreeDaily";
        const LifeEventStyle eventStyle = LifeEventStyle.Default;
        const SoccerEventType eventType = SoccerEventType.AutoDisable;
        const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

        public EventNotifyFreeDaily()
            : base(eventId, eventStyle, eventType, eventChoice)
        {
        }

        /// <summary>
        /// Returns false on every call, so any selection that relies on IsAvailable skips this
        /// event.
        /// </summary>
        public override bool IsAvailable()
        {
            return false;
        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
            customization.SetPage("dailyEvent", "dailyEventDesc", "icon_dailyEvent");
        }
    }
}
