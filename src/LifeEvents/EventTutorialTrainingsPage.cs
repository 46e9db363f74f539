/*
 * Shows a three-page indicator tutorial on the training content while the
 * tutorial_trainings_page_ui preference is absent. Its pages are built from the
 * TrainingsBlackBoard language keys and follow the Intro, Skills, Feats order of PageIdx. The
 * PageIdx overloads cast to int before reaching the base indicator methods. SetOk writes the
 * preference and disables the event, and Reset deletes it so the tutorial can show again.
 */
using System;


namespace LifeEvents
{
    public class EventTutorialTrainingsPage : EventWithIndicator
    {
        /// <summary>
        /// Skills is 1 and Feats is 2, the indices of the second and third SetPage calls; COUNT is
        /// 3.
        /// </summary>
        public enum PageIdx
        {
            Intro,
            Skills,
            Feats,
            COUNT
        }

        private const string eventId = "EventTutorialTrainingsPage";
        private const LifeEventStyle eventStyle = LifeEventStyle.IndicatorAndStory;
        private const SoccerEventType eventType = SoccerEventType.AutoDisable;
        private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

        public EventTutorialTrainingsPage()
            : base(eventId, eventStyle, eventType, eventChoice)
        {
        }

        protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
        {
            requirements.ContentId = "PageTrainingContent".GetHashCode();
            requirements.LocalPrefNotExists = "tutorial_trainings_page_ui";
        }

        /// <summary>
        /// The call order fixes the page indices, so keep it in step with PageIdx.
        /// </summary>
        protected override void SetCustomization(ref EventCustomization customization)
        {
            customization.SetPage(
                LanguageKeys.EventKeys.TutorialMenuUI.TrainingsBlackBoard.IntroTitle,
                LanguageKeys.EventKeys.TutorialMenuUI.TrainingsBlackBoard.IntroPage,
                "character_girl");

            customization.SetPage(
                LanguageKeys.EventKeys.TutorialMenuUI.TrainingsBlackBoard.SkillsTitle,
                LanguageKeys.EventKeys.TutorialMenuUI.TrainingsBlackBoard.SkillsPage,
                "character_girl");

            customization.SetPage(
                LanguageKeys.EventKeys.TutorialMenuUI.TrainingsBlackBoard.FeatsTitle,
                LanguageKeys.EventKeys.TutorialMenuUI.TrainingsBlackBoard.FeatsPage,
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
            // This is the same string as LocalPrefNotExists in SetRequirements, which is what
            // hides the tutorial once it is confirmed.
            choiceInfo.CreateLocalPref = "tutorial_trainings_page_ui";
            this.enabled = false;
        }

        public override void Reset()
        {
            LifeEventModifiers.DeletePlayerPref("tutorial_trainings_page_ui");
        }
    }
}
