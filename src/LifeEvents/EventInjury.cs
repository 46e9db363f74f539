/*
 * Tells the player about their injury after a played match, on the match selector page.
 * SetRequirements asks for an injured player and for the tutorial_injuried local preference to
 * exist. SetCustomization puts the player's injury level into the injuriedEvent text, and SetOk
 * disables the after-match events.
 */
using UnityEngine;
using LifeEvents;
using FootballManagement;

namespace LifeEvents
{
    public class EventInjury : SoccerLifeEvent
    {

        public const string eventId = "EventInjury";

        const LifeEventStyle eventStyle = LifeEventStyle.Default;
        const SoccerEventType eventType = SoccerEventType.Default;
        const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

        public EventInjury() : base(eventId, eventStyle, eventType, eventChoice)
        {

        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
            Player player = ManagementDataManager.GetInstance().MainPlayer;
            string pageText = LanguageLabelManager.Instance().GetText("injuriedEvent");
            // The level replaces the <injury> placeholder as its ToString text; a text without the
            // placeholder is shown unchanged.
            string injuryDesc = player.Data.Stats.injuryLevel.ToString();
            pageText = pageText.Replace("<injury>", injuryDesc);
            customization.SetPage("eventTutorialInjuriedTitle", pageText);
        }

        protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
        {
            requirements.LocalPrefExists = "tutorial_injuried";
            requirements.ContentId = "PageMatchSelectorContent".GetHashCode();
            requirements.PlayerInjuried = true;
            requirements.CheckPlayedMatch();
        }

        protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
            choiceInfo.DisableAfterMatchEvents();
        }

        public override bool IsAvailable()
        {
            return base.IsAvailable();
        }
    }
}
