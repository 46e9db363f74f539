/*
 * Opens the training page after a played match, on the stadium continue page. The constructor
 * chooses the club or national team, and SetRequirements applies the matching base requirements
 * plus a false MatchManStatus. SetOk opens the training page and disables random events.
 */
using UnityEngine;
using LifeEvents;
using FootballManagement;

namespace LifeEvents
{
    public class EventCoachTraining : SoccerLifeEvent
    {

        public const string eventId = "CoachTraining";

        private const LifeEventStyle eventStyle = LifeEventStyle.Default;
        private const SoccerEventType eventType = SoccerEventType.Default;
        private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

        /// <summary>
        /// Club is only the initial value; the constructor always overwrites it.
        /// </summary>
        private TeamType selectedType = TeamType.Club;

        public EventCoachTraining(TeamType teamType) : base(eventId, eventStyle, eventType, eventChoice)
        {
            selectedType = teamType;
        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
            customization.SetPage("coachTrainingTitle1", "coachTrainingPage1", "icon_coach");
        }

        protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
        {
            requirements.ContentId = "PageContinueMenuStadiumContent".GetHashCode();
            // A team type other than Club or National adds no team requirements, which leaves only
            // the page, MatchManStatus and played-match checks.
            if(selectedType == TeamType.Club)
            {
                LifeEventsUtils.SetClubBaseRequirements(ref requirements);
            }
            else if(selectedType == TeamType.National)
            {
                LifeEventsUtils.SetNationalBaseRequirements(ref requirements);
            }
            requirements.MatchManStatus = false;
            requirements.CheckPlayedMatch();
            requirements.CheckRandomEventsAvailables();
        }

        protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
            choiceInfo.OpenMenuPage = "PageTrainingContent";
            choiceInfo.DisableRandomEvents();
        }
    }
}
