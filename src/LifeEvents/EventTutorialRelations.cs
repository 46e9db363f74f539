/*
 * Shows a three-page indicator tutorial on the relations content while the tutorial_relations_page
 * preference is missing. Pages are built from shared language keys in Intro, Coach, Fans order,
 * which matches PageIdx. The PageIdx overloads cast to int before calling the base indicator
 * methods. Confirming writes the preference and disables the event, and Reset deletes it.
 */
using System;


namespace LifeEvents
{
    public class EventTutorialRelations : EventWithIndicator
    {
        /// <summary>
        /// Each value is the index of the matching SetPage call, and COUNT is 3, the page count.
        /// </summary>
        public enum PageIdx
        {
            Intro,
            Coach,
            Fans,
            COUNT
        }

        private const string eventId = "EventTutorialRelations";
        private const LifeEventStyle eventStyle = LifeEventStyle.IndicatorAndStory;
        private const SoccerEventType eventType = SoccerEventType.AutoDisable;
        private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;


        public EventTutorialRelations()
            : base(eventId, eventStyle, eventType, eventChoice)
        {
        }

        protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
        {
            requirements.ContentId = "PageRelationContent".GetHashCode();
            requirements.LocalPrefNotExists = "tutorial_relations_page";
        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
            // Titles and texts here come from LanguageKeys constants rather than literal key
            // strings.
            customization.SetPage(
                LanguageKeys.EventKeys.TutorialMenuUI.Relations.IntroTitle,
                LanguageKeys.EventKeys.TutorialMenuUI.Relations.IntroPage,
                "character_girl");

            customization.SetPage(
                LanguageKeys.EventKeys.TutorialMenuUI.Relations.CoachTitle,
                LanguageKeys.EventKeys.TutorialMenuUI.Relations.CoachPage,
                "character_girl");

            customization.SetPage(
                LanguageKeys.EventKeys.TutorialMenuUI.Relations.FansTitle,
                LanguageKeys.EventKeys.TutorialMenuUI.Relations.FansPage,
                "character_girl");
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
            // Uses the same key as SetRequirements and Reset; once it is written,
            // LocalPrefNotExists fails.
            choiceInfo.CreateLocalPref = "tutorial_relations_page";
            this.enabled = false;
        }

        public override void Reset()
        {
            LifeEventModifiers.DeletePlayerPref("tutorial_relations_page");
        }
    }
}
