/*
 * Shows a notice when a nations cup has gone out of scope for the main player. The handler on the
 * player's out-of-scope event sets the available flag only for nations cups. IsAvailable also
 * needs the club base requirements, and SetOk disables the end-competition extractor and clears
 * the flag. A main-player change attaches the handler to the new player and clears the flag, and
 * Dispose detaches both handlers.
 */
using UnityEngine;
using LifeEvents;
using static StaticConf.LifeEvents;
using FootballManagement;

namespace LifeEvents
{
    public class EventNationalCompetitionOutOfScope : SoccerLifeEvent
    {
        public const string eventId = "EventNationalCompetitionOutOfScope";

        private const LifeEventStyle eventStyle = LifeEventStyle.Default;
        private const SoccerEventType eventType = SoccerEventType.Default;
        private const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

        private bool available;

        public EventNationalCompetitionOutOfScope() : base(eventId, eventStyle, eventType, eventChoice)
        {
            ManagementDataManager.GetInstance().OnMainPlayerChange += HandleOnMainPlayerChange;
            ManagementDataManager.GetInstance().MainPlayer.OnCompetitionOutOfScope += HandleOnCompetitionOutOfScope;
            available = false;
        }

        private void HandleOnMainPlayerChange()
        {
            ManagementDataManager.GetInstance().MainPlayer.OnCompetitionOutOfScope += HandleOnCompetitionOutOfScope;
            available = false;
        }

        private void HandleOnCompetitionOutOfScope(CompetitionData competition, int year)
        {
            // Other macro types are ignored, and the year argument is not used.
            if (competition.MacroType == CompetitionMacroType.NationsCup)
            {
                available = true;
            }
        }

        protected override void SetRequirements(ref LifeEventDefaultRequirements requirements)
        {
            LifeEventsUtils.SetClubBaseRequirements(ref requirements);
            
        }

        public override bool IsAvailable()
        {
            // The flag stays set while the club requirements fail, so the notice shows at the
            // first later check where they hold.
            return available && base.IsAvailable();
        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
            customization.SetPage("eventNationalCompetitionOutOfScopeTitle", "eventNationalCompetitionOutOfScope");
        }

        protected override void SetOk(ref EventCustomization customization, ref LifeEventChoiceInfo choiceInfo)
        {
            choiceInfo.DisableExtractor(ExtractorId.EndCompetition);
            available = false;
        }

        public override void Dispose()
        {
            ManagementDataManager.GetInstance().OnMainPlayerChange -= HandleOnMainPlayerChange;
            ManagementDataManager.GetInstance().MainPlayer.OnCompetitionOutOfScope -= HandleOnCompetitionOutOfScope;
            base.Dispose();
        }
    }
}
