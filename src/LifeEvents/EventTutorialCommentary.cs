/*
 * Shows an eight-page commentary tutorial with indicators, once per profile. The requirements
 * limit it to the commentary content in the match_start FSM state, for a player in the street
 * setup with initial league level 2, while the tutorial_commentary_ui preference is missing.
 * Confirming creates that preference and disables the event, and Reset deletes it so the tutorial
 * can show again. The PageIdx overloads cast the index to int and pass it to the base indicator
 * methods.
 */
using System;
using FootballManagement;


namespace LifeEvents
{
    public class EventTutorialCommentary : EventWithIndicator
    {
        /// <summary>
        /// The values follow the order of the SetPage calls, so Intro is page 0 and Play is page 7;
        /// COUNT equals the page count, 8.
        /// </summary>
        public enum PageIdx
        {
            Intro,
            EnergyBar,
            Pacing,
            Pause,
            Speed,
            Medikit,
            EnergyDrink,
            Play,
            COUNT
        }

        private const string eventId = "EventTutorialCommentary";
        private const LifeEventStyle eventStyle = LifeEventStyle.IndicatorAndStory;
        private const SoccerEventType eventType = SoccerEventType.AutoDisable;
        private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

        public EventTutorialCommentary()
            : base(eventId, eventStyle, eventType, eventChoice)
        {
        }

     
        /// <summary>
        /// Pages are appended in call order, so reordering these lines without reordering PageIdx
        /// would attach indicators to the wrong page.
        /// </summary>
        protected override void SetCustomization(ref EventCustomization customization)
        {
            customization.SetPage ("eventTutorialCommTitle", "eventTutorialCommPage", "character_girl");
            customization.SetPage ("eventTutorialCommEnergyBarTitle", "eventTutorialCommEnergyBarPage", "character_girl");
            customization.SetPage ("eventTutorialCommPacingTitle", "eventTutorialCommPacingPage", "character_girl");
            customization.SetPage ("eventTutorialCommPauseTitle", "eventTutorialCommPausePage", "character_girl");
            customization.SetPage ("eventTutorialCommSpeedTitle", "eventTutorialCommSpeedPage", "character_girl");
            customization.SetPage ("eventTutorialCommMedikitTitle", "eventTutorialCommMedikitPage", "character_girl");
            customization.SetPage ("eventTutorialCommEnergyDrinkTitle", "eventTutorialCommEnergyDrinkPage", "character_girl");
            customization.SetPage ("eventTutorialCommPlayTitle", "eventTutorialCommPlayPage", "character_girl");
        }

        protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
        {
            requirements.ContentId = "CommentaryMenuContent".GetHashCode();
            requirements.CheckFsmState("match_start");
            requirements.LocalPrefNotExists = "tutorial_commentary_ui";
            // This helper applies the street setup, which sets level 1, and then overrides
            // InitialLeagueLevel to 2.
            LifeEventsUtils.SetFavelasBaseRequirements(ref requirements);
        }

        public void AddOrReplaceIndicator(IndicatorInfo nIndicatorInfo, PageIdx nIdx)
        {
            AddOrReplaceIndicator(nIndicatorInfo, (int)nIdx);
        }

        public IndicatorInfo GetIndicator(PageIdx nIdx)
        {
            return GetIndicator((int)nIdx);
        }

        protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
            choiceInfo.CreateLocalPref = "tutorial_commentary_ui";
            this.enabled = false;
        }

        public override void Reset()
        {
            LifeEventModifiers.DeletePlayerPref("tutorial_commentary_ui");
        }
    }
}
