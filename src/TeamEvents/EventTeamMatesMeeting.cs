/*
 * A two-choice team event in which the player is asked to join a team mates' meeting. Its page
 * text is picked at random from the pages given to the constructor. Its requirements tie it to a
 * team type, a minimum team relation, a played match and the availability of random events.
 * Accepting costs energy, changes the relation by relationGain and opens the relation grid of the
 * status menu. Refusing applies relationLoss. Both choices turn off random events.
 */
using UnityEngine;
using LifeEvents;
using UIMenu;
using FootballManagement;

namespace TeamEvents
{
    public class EventTeamMatesMeeting : SoccerLifeEvent
    {
        const LifeEventStyle eventStyle = LifeEventStyle.Default;
        const SoccerEventType eventType = SoccerEventType.Default;
        const SoccerEventChoice eventChoice = SoccerEventChoice.Double;

        LifeEvents.SpecificTeamMacroType selectedType;

        float energyLoss;
        float relationGain;
        float relationLoss;
        float relationRequired = 50f;
        /// <summary>
        /// Candidate page texts passed to the constructor; one is chosen each time the event info
        /// is built.
        /// </summary>
        string[] pages;

        public EventTeamMatesMeeting(string eventId, float energyLoss, float relationGain, float relationLoss, float relationRequired, SpecificTeamMacroType teamMacroType, params string[] randomPages) :
            base(eventId, eventStyle, eventType, eventChoice)
        {
            this.energyLoss = energyLoss;
            this.relationGain = relationGain;
            this.relationLoss = relationLoss;
            this.relationRequired = relationRequired;
            this.pages = randomPages;
            selectedType = teamMacroType;
        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
            // The int overload of Random.Range excludes the max value, so the index stays within
            // the array; an empty array would throw.
            customization.SetPage("EventTeamMatesMeetingTitle", pages[Random.Range(0, pages.Length)], "icon_team");

            customization.SetChoice(Choices.Yes, "eventChoiceAccept");
            customization.SetChoice(Choices.No, "eventChoiceRefuse");
        }

        protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
        {
            // The event only appears with the stadium continue page, matched by the hash of its
            // name.
            requirements.ContentId = "PageContinueMenuStadiumContent".GetHashCode();

            // The team requirements are set here, and SetYes later reads the team they resolve to.
            LifeEventsUtils.SetTeamRequirements(selectedType, ref requirements);
            requirements.TeamRelation = relationRequired;
            requirements.CheckPlayedMatch();

            requirements.CheckRandomEventsAvailables();
        }

        protected override void SetYes(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
			// The relation grid is chosen before the status page is opened, so the page shows
			// relations as soon as it opens.
			UIController.Menu.GetMenuContent<UIMenu.PageStatusMenuContent>("PageStatusMenuContent".GetHashCode()).SetContentGridToShow("PageRelationContent");
			choiceInfo.OpenMenuPage = "PageStatusMenuContent";

            // Reads the team from the event's requirements, so InvolvedTeam must already be
            // resolved when the event info is built.
            choiceInfo.AffectedTeamId = requirements.InvolvedTeam.Data.CompleteId;
            choiceInfo.Energy = energyLoss;
            choiceInfo.TeamRel = relationGain;

            choiceInfo.DisableRandomEvents();
        }

        protected override void SetNo(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
            // Refusing changes only the team relation; energy is left as it is.
            choiceInfo.TeamRel = relationLoss;
            choiceInfo.DisableRandomEvents();
        }
    }
}
