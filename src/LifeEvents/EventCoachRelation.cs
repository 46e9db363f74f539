/*
 * Warns after a played match, on the match selector page, when the player's relation with the club
 * or national coach is below 35. The constructor fixes which contract the event watches.
 * IsAvailable combines the base requirements with the low-relation check and with a check that the
 * active match's home team is of the matching kind. SetCustomization reads the same relation again
 * to pick the text and title. Both choices disable the remaining after-match events, and Yes also
 * opens the relation tab of the status menu.
 */
using UnityEngine;
using LifeEvents;
using FootballManagement;

namespace LifeEvents
{
    public class EventCoachRelation : SoccerLifeEvent
    {

        public const string eventId = "EventCoachRelation";

        const LifeEventStyle eventStyle = LifeEventStyle.CharacterWithChoose;
        const SoccerEventType eventType = SoccerEventType.Default;
        const SoccerEventChoice eventChoice = SoccerEventChoice.Double;

        private SpecificTeamMacroType teamType;

        public EventCoachRelation(SpecificTeamMacroType teamMacroType) : base(eventId, eventStyle, eventType, eventChoice)
        {
            teamType = teamMacroType;
        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
            string text = string.Empty;
            string title = string.Empty;
            // Any team type other than Club reads the national contract.
            float relation;
            if(teamType == SpecificTeamMacroType.Club)
            {
                relation = LifeEventsUtils.GetPlayerClubContract().Data.relation;
            }
            else
            {
                relation = LifeEventsUtils.GetPlayerNationalContract().Data.relation;
            }
            // The relation is expected to be below 35 here because IsAvailable requires it; at 35
            // or above, text and title both stay empty.
            ConfigureText(ref text, relation, ref title);
            customization.SetPage("character_personalcoach", text, "character_personalcoach", string.Empty, title);
            customization.SetChoice(Choices.Yes, "lowCoachRelationEventYes");
            customization.SetChoice(Choices.No, "lowCoachRelationEventNo");
        }

        protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
        {
            requirements.ContentId = "PageMatchSelectorContent".GetHashCode();
            LifeEventsUtils.SetTeamRequirements(teamType, ref requirements);
            requirements.CheckPlayedMatch();
        }

        public override bool IsAvailable()
        {
            // The requirements (the match selector, a played match) come first, as in the other
            // events: the active match and the contracts are read only once they hold.
            return base.IsAvailable() && LowCoachRelation() && TeamOfActiveMatch();
        }

        private bool TeamOfActiveMatch()
        {
            bool match = false;
            // Only the home team's kind is checked. A national home team matches the National
            // setting, and any other kind matches Club.
            TeamMacroType teamMacroType = MatchPlayer.GetInstance().ActiveMatchInPlay.match.HomeTeam.Data.MacroType;
            if (teamType == SpecificTeamMacroType.National && teamMacroType == TeamMacroType.National)
            {
                match = true;
            }
            else if(teamType == SpecificTeamMacroType.Club && teamMacroType != TeamMacroType.National)
            {
                match = true;
            }
            return match;
        }

        private bool LowCoachRelation()
        {
            // The starting value of 100 is overwritten on both branches before it is compared.
            float relation = 100f;
            if(teamType == SpecificTeamMacroType.Club)
            {
                relation = LifeEventsUtils.GetPlayerClubContract().Data.relation;
            }
            else
            {
                relation = LifeEventsUtils.GetPlayerNationalContract().Data.relation;
            }
            float thereshold = 35f;
            return relation < thereshold;
        }

        protected override void SetYes(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
            UIMenu.PageStatusMenuContent content = UIController.Menu.GetMenuContent<UIMenu.PageStatusMenuContent>("PageStatusMenuContent".GetHashCode());
            content.SetContentGridToShow("PageRelationContent");
            choiceInfo.OpenMenuPage = "PageStatusMenuContent";
            choiceInfo.DisableAfterMatchEvents();
        }

        protected override void SetNo(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
            choiceInfo.DisableAfterMatchEvents();
        }

        private void ConfigureText(ref string text, float coachRel,ref string title)
        {
            // For example, a relation of 20 gives the unconvocable text, 30 gives the reserve
            // text, and 35 or more leaves text and title as they were passed in.
            float unconvocabeThereshold = 25f;
            float inStrategyThereshold = 35f;
            if (coachRel < unconvocabeThereshold)
            {
                text = LanguageLabelManager.Instance().GetText("lowCoachRelationEventUnconvocable");
                title = LanguageLabelManager.Instance().GetText("eventUnconvocableTitle");
            }
            else if (coachRel < inStrategyThereshold)
            {
                text = LanguageLabelManager.Instance().GetText("lowCoachRelationEventReserve");
                title = LanguageLabelManager.Instance().GetText("reserve");
            }
        }

    }
}
