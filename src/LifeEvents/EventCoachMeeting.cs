/*
 * Builds a configurable coach-meeting event shown after a played match. The constructor stores the
 * event id, the energy and relation gains, a performance requirement, the team type and a set of
 * page text keys. SetRequirements limits the event to that team type and performance, and
 * SetCustomization picks one of the texts at random. SetOk opens the relation tab of the status
 * menu and passes the gains to the choice info for the involved team.
 */
using UnityEngine;
using LifeEvents;
using FootballManagement;

namespace LifeEvents
{
    public class EventCoachMeeting : SoccerLifeEvent
    {

        private const LifeEventStyle eventStyle = LifeEventStyle.Default;
        private const SoccerEventType eventType = SoccerEventType.Default;
        private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

        private TeamType selectedType;
        private float energyGain;
        private float relationGain;
        private float playerPerformance;
        private string[] pagesText;

        public EventCoachMeeting(string eventId, float energyPercent, 
            float relationPercent, float playerPerformance,
            TeamType teamType, string[] pagesText) : base(eventId, eventStyle, eventType, eventChoice)
        {
            energyGain = energyPercent;
            relationGain = relationPercent;
            this.pagesText = pagesText;
            selectedType = teamType;
            this.playerPerformance = playerPerformance;
        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
            // Random.Range with int arguments excludes the upper bound, so with three keys the
            // index is 0, 1 or 2; pagesText must hold at least one key.
            customization.SetPage("coachMeetingTitle1", pagesText[Random.Range(0, pagesText.Length)], "icon_coach");
        }

        protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
        {
            requirements.ContentId = "PageContinueMenuStadiumContent".GetHashCode();
            LifeEventsUtils.SetTeamRequirements(selectedType, ref requirements);
            requirements.PlayerPerformance = playerPerformance;
            requirements.CheckPlayedMatch();
            requirements.CheckRandomEventsAvailables();
        }

        public override bool IsAvailable()
        {
            return base.IsAvailable();
        }

        protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
            UIMenu.PageStatusMenuContent content = UIController.Menu.GetMenuContent<UIMenu.PageStatusMenuContent>("PageStatusMenuContent".GetHashCode());
            content.SetContentGridToShow("PageRelationContent");
            choiceInfo.OpenMenuPage = "PageStatusMenuContent";
            // The team comes from the requirements filled in by SetRequirements, so an involved
            // team must have been resolved there before Ok is handled.
            choiceInfo.AffectedTeamId = requirements.InvolvedTeam.Data.CompleteId;
            choiceInfo.Energy = energyGain;
            choiceInfo.CoachRel = relationGain;
            choiceInfo.DisableRandomEvents();
        }

    }
}
