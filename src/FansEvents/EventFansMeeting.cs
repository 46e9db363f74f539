/*
 * Defines a two-choice fan meeting event for one team type. It is offered after a played match and
 * can also require a minimum fan relation and player performance. Both constructors pass through
 * Init, which stores the amounts, the two flags and the candidate page texts. SetRequirements,
 * SetCustomization and the choice handlers later read those stored values. Accepting sets energy
 * and a relation amount, while refusing sets only the relation loss. Either choice opens the
 * status menu on its relation grid and disables random events.
 */
namespace FansEvents
{
    using FootballManagement;
    using LifeEvents;
    using UIMenu;
    using UnityEngine;
    using TeamType = FootballManagement.TeamType;

    public class EventFansMeeting : SoccerLifeEvent
    {
        const LifeEventStyle eventStyle = LifeEventStyle.Default;
        const SoccerEventType eventType = SoccerEventType.Default;
        const SoccerEventChoice eventChoice = SoccerEventChoice.Double;

        /// <summary>
        /// These amounts are split by choice: energyGain and relGain are read only by SetYes, and
        /// relLoss only by SetNo.
        /// </summary>
        float energyGain;
        float relGain;
        float relLoss;

        /// <summary>
        /// SetRequirements writes these thresholds only when the matching flag below is true. With
        /// the first constructor both stay 0 and are never written.
        /// </summary>
        float relRequired;
        float perfRequired;

        /// <summary>
        /// These are the candidate text keys. SetCustomization picks one at random each time it
        /// runs, so the array needs at least one entry.
        /// </summary>
        string[] pagesText;

        bool isRelRequired = false;
        bool isPerfRequired = false;
        TeamType selectedType = TeamType.Club;


        public EventFansMeeting(string eventId, float energyPercent, float relationGain, float relationLoss, TeamType teamType, params string[] randomPages)
            : base(eventId, eventStyle, eventType, eventChoice)
        {
            // Without thresholds both flags are false. The event then asks only for a played match
            // and for random events being available.
            Init(eventId, energyPercent, relationGain, relationLoss, 0, false, 0, false, teamType, randomPages);
        }

        public EventFansMeeting(string eventId, float energyPercent, float relationGain, float relationLoss, float relationRequired, float performanceRequired, TeamType teamType, params string[] randomPages)
            : base(eventId, eventStyle, eventType, eventChoice)
        {
            // This overload sets both flags together, so it cannot require a relation without also
            // requiring performance.
            Init(eventId, energyPercent, relationGain, relationLoss, relationRequired, true, performanceRequired, true, teamType, randomPages);
        }

        void Init(string eventId, float energyPercent, float relationGain, float relationLoss, float relationRequired, bool isRelationRequired, float performanceRequired, bool isPerformanceRequired, TeamType teamType, params string[] pages)
        {
            energyGain = energyPercent;
            isRelRequired = isRelationRequired;
            isPerfRequired = isPerformanceRequired;
            relRequired = relationRequired;
            perfRequired = performanceRequired;
            relGain = relationGain;
            relLoss = relationLoss;
            pagesText = pages;
            selectedType = teamType;
        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
            // Random.Range with int bounds excludes the maximum, so three pages give an index of
            // 0, 1 or 2. An empty array gives index 0, which throws IndexOutOfRangeException.
            customization.SetPage("eventFanMeetingTitle", pagesText[Random.Range(0, pagesText.Length)], "icon_fans");
            customization.SetChoice(Choices.Yes, "eventChoiceAccept");
            customization.SetChoice(Choices.No, "eventChoiceRefuse");
        }

        protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
        {
            // The event is tied to the stadium continue content, identified by the hash code of
            // that MenuContentsId value.
            requirements.ContentId = StaticConf.Game.MenuContentsId.PageContinueMenuStadiumContent.GetHashCode();

            LifeEventsUtils.SetTeamRequirements(selectedType, ref requirements);

            if (isRelRequired)
            {
                requirements.FanRelation = relRequired;
            }
            if (isPerfRequired)
            {
                requirements.PlayerPerformance = perfRequired;

                // A performance requirement also demands a match played for the chosen team type.
                // National uses the national-match check, while Club and Street both use the
                // club-match check.
                if (selectedType == TeamType.National)
                {
                    requirements.CheckPlayedNationalMatch();
                }
                else
                {
                    requirements.CheckPlayedClubMatch();
                }
            }

            // This check runs whether or not any thresholds were given.
            requirements.CheckPlayedMatch();

            requirements.CheckRandomEventsAvailables();

        }

        protected override void SetYes(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {


            // The relation grid is selected on the status menu content, so the page the choice
            // opens shows fan relation.
            PageStatusMenuContent menuContent = UIController.Menu.GetMenuContent<PageStatusMenuContent>(StaticConf.Game.MenuContentsId.PageStatusMenuContent.GetHashCode());
            menuContent.SetContentGridToShow(StaticConf.Game.MenuContentsId.PageRelationContent.ToString());
            choiceInfo.OpenMenuPage = StaticConf.Game.MenuContentsId.PageStatusMenuContent;

            // The team id comes from the InvolvedTeam of the inherited requirements member, not
            // from selectedType.
            choiceInfo.AffectedTeamId = requirements.InvolvedTeam.Data.CompleteId;
            choiceInfo.Energy = energyGain;
            choiceInfo.FanRel = relGain;

            // Production-001 - Fan en el estadio. Pedir ganar
            choiceInfo.DisableRandomEvents();
        }

        protected override void SetNo(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
            // Refusing opens the same relation page but sets only FanRel, from relLoss. Energy is
            // not assigned in this handler.
            PageStatusMenuContent menuContent = UIController.Menu.GetMenuContent<PageStatusMenuContent>(StaticConf.Game.MenuContentsId.PageStatusMenuContent.GetHashCode());
            menuContent.SetContentGridToShow(StaticConf.Game.MenuContentsId.PageRelationContent.ToString());
            choiceInfo.OpenMenuPage = StaticConf.Game.MenuContentsId.PageStatusMenuContent;

            choiceInfo.AffectedTeamId = requirements.InvolvedTeam.Data.CompleteId;
            choiceInfo.FanRel = relLoss;

            // Production-001 - Fan en el estadio. Pedir ganar
            choiceInfo.DisableRandomEvents();
        }
    }
}
