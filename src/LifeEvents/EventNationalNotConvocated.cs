/*
 * Single-choice notice for a scheduled national-team match. It requires ScheduledMatchConvocation
 * to be false. SetRequirements needs a valid convocation_timestamp key, and acknowledging through
 * SetOk invalidates that same key.
 */
namespace LifeEvents
{
    public class EventNationalNotConvocated : SoccerLifeEvent
    {
        public const string eventId = "EventNationalNotConvocated";
        const LifeEventStyle eventStyle = LifeEventStyle.Default;
        const SoccerEventType eventType = SoccerEventType.Default;
        const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

        public EventNationalNotConvocated()
            : base(eventId, eventStyle, eventType, eventChoice)
        {
        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
            customization.SetPage("eventNationalNotConvocatedTitle", "eventNationalNotConvocated");
        }

        protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
        {
            // Special Ok layout
            requirements.ContentId = StaticConf.Game.MenuContentsId.PageContinueMenuStadiumContent.GetHashCode();

            LifeEventsUtils.SetTeamRequirements(FootballManagement.TeamType.National, ref requirements);
            // Together with the national team requirement, these two flags ask for a scheduled
            // national match with no convocation set.
            requirements.ScheduledNationalTeamMatch = true;
            requirements.ScheduledMatchConvocation = false;
            requirements.CheckValidTimestamp("convocation_timestamp");
        }

        protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
            choiceInfo.InvalidateTimestamp("convocation_timestamp");
        }
    }
}
