/*
 * Defines an indicator-style tutorial event that leads into a calendar popup. The constructor
 * attaches an EventTutorialCalendarPopup as a child event. SetRequirements gates the event on a
 * content id, a played first match and a missing tutorial_calendar_ui local pref, and SetNextEvent
 * passes control to the popup's id.
 */
namespace LifeEvents
{
	public class EventTutorialCalendar : EventWithIndicator
	{
		private const string eventId = "EventTutorialCalendar";

		private const LifeEvents.LifeEventStyle eventStyle = LifeEvents.LifeEventStyle.Indicator;

		private const LifeEvents.SoccerLifeEvent.SoccerEventType eventType = LifeEvents.SoccerLifeEvent.SoccerEventType.AutoDisable;

		private const LifeEvents.SoccerLifeEvent.SoccerEventChoice eventChoice = LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single;

		public EventTutorialCalendar()
			: base("EventTutorialCalendar", LifeEvents.LifeEventStyle.Indicator, LifeEvents.SoccerLifeEvent.SoccerEventType.AutoDisable, LifeEvents.SoccerLifeEvent.SoccerEventChoice.Single)
		{
			EventTutorialCalendarPopup eventTutorialCalendarPopup = new EventTutorialCalendarPopup();
			AddChildEvent(eventTutorialCalendarPopup);
		}

		protected override void SetRequirements(ref LifeEvents.LifeEventDefaultRequirements requirements)
		{
			// ContentId holds the runtime hash of the content name, so any comparison must hash
			// the same string in the same runtime.
			requirements.ContentId = "PageContinueMenuStadiumContent".GetHashCode();
			requirements.PlayedFirstMatch = true;
			requirements.LocalPrefNotExists = "tutorial_calendar_ui";
		}

		protected override void SetNextEvent(Choices choice, ref string nextEventId)
		{
			// The choice is ignored: every answer leads to the popup's id, which names the child
			// added in the constructor.
			nextEventId = "EventTutorialCalendarPopup";
		}
	}
}
