/*
 * Shows a one-page pre-match tutorial story on the match selector content. It appears only after
 * the first match has been played and while the tutorial_pre_match_ui preference is missing.
 * Confirming creates that preference and disables the event, and Reset deletes it so the
 * requirements can pass again.
 */
using System;


namespace LifeEvents
{
    public class EventTutorialPreMatch : EventWithIndicator
    {
        private const string eventId = "EventTutorialPreMatch";
        private const LifeEventStyle eventStyle = LifeEventStyle.IndicatorAndStory;
        private const SoccerEventType eventType = SoccerEventType.AutoDisable;
        private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

        public EventTutorialPreMatch()
            : base(eventId, eventStyle, eventType, eventChoice)
        {
        }

        protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
        {
            requirements.ContentId = "PageMatchSelectorContent".GetHashCode();
            requirements.PlayedFirstMatch = true;
            requirements.LocalPrefNotExists = "tutorial_pre_match_ui";
        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
            customization.SetPage(
                "eventTutorialPreMatchTitle", 
                "eventTutorialPreMatchPage", 
                "character_girl");
        }

        protected override void SetOk(
            ref EventCustomization customization,
            ref LifeEventChoiceInfo choiceInfo)
        {
            // This key must match the one in SetRequirements and Reset; if they differ, the
            // tutorial would keep showing or never reset.
            choiceInfo.CreateLocalPref = "tutorial_pre_match_ui";
            this.enabled = false;
        }

        public override void Reset()
        {
            LifeEventModifiers.DeletePlayerPref("tutorial_pre_match_ui");
        }
    }
}
