/*
 * A single-choice event that shows the current ticket quest from the singleton quest manager when
 * the match-start page is showing. It counts as available only when the base checks pass and the
 * manager can generate a quest.
 */
using FootballManagement;
using UIMenu;
using UnityEngine;

namespace LifeEvents
{
    public class TicketQuestEvent : SoccerLifeEvent
    {
        public const string eventId = "EventTicketQuest";
        private const LifeEventStyle eventStyle = LifeEventStyle.TicketQuest;
        private const SoccerEventType eventType = SoccerEventType.Default;
        private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

        public TicketQuestEvent() :
            base(eventId, eventStyle, eventType, eventChoice)
        {
        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
            TicketQuest.TicketQuestEventManager ticketQuestManager = TicketQuest.TicketQuestEventManager.GetInstance();
            // A new quest is generated each time the event info is built, and this must happen
            // before the title and description are read, because those getters report the current
            // quest.
            ticketQuestManager.GenerateTicketQuest();
            string title = ticketQuestManager.GetCurrentQuestTitle();
            string description = ticketQuestManager.GetCurrentQuestDescription();
            customization.SetPage("character_agent", description, "character_agent", string.Empty, title);
        }

        protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
        {
            // The content id is the string's hash, so it must match the hash used to register that
            // page.
            requirements.ContentId = "PageMatchStartContent".GetHashCode();
            requirements.CheckPlayedMatch();
        }

        public override bool IsAvailable()
        {
            return base.IsAvailable() && TicketQuest.TicketQuestEventManager.GetInstance().CanGenerateTicketQuest();
        }

        protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
            // Choosing Ok turns off the after-match events for this choice.
            choiceInfo.DisableAfterMatchEvents();
        }
    }
}
