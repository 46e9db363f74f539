/*
 * Shows a one-page calendar tutorial story that IsAvailable never reports as available, so it
 * appears only when something raises it directly. Confirming it writes the tutorial_calendar_ui
 * preference and disables the event, and Reset deletes that preference.
 */
using System;


namespace LifeEvents
{
    public class EventTutorialCalendarPopup : SoccerLifeEvent
    {
        public const string eventId = "EventTutorialCalendarPopup";
        private const LifeEventStyle eventStyle = LifeEventStyle.Story;
        private const SoccerEventType eventType = SoccerEventType.AutoDisable;
        private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

        public EventTutorialCalendarPopup()
            : base(eventId, eventStyle, eventType, eventChoice)
        {
        }

        public override bool IsAvailable()
        {
            return false;
        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
            customization.SetPage(
                "eventTutorialCalendarTitle",
                "eventTutorialCalendarPage",
                "character_girl");
        }

        protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
            // Reset deletes this same key, so the two strings must change together.
            choiceInfo.CreateLocalPref = "tutorial_calendar_ui";
            this.enabled = false;
        }

        public override void Reset()
        {
            LifeEventModifiers.DeletePlayerPref("tutorial_calendar_ui");
        }
    }
}
