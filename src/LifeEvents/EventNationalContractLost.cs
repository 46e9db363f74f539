/*
 * Single-choice notice enabled when the main player's contract is cancelled by a contractor of the
 * national macro type. Subscriptions are handled as in the national contract get event. The
 * constructor tracks main-player changes, Init hooks the current player's contract updates and
 * disables the event, and Dispose unhooks both.
 */
namespace LifeEvents
{
    using FootballManagement;

    public class EventNationalContractLost : SoccerLifeEvent
    {
        public const string eventId = "EventNationalContractLost";
        const LifeEventStyle eventStyle = LifeEventStyle.Default;
        const SoccerEventType eventType = SoccerEventType.AutoDisable;
        const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

        public EventNationalContractLost()
            : base(eventId, eventStyle, eventType, eventChoice)
        {
            ManagementDataManager.GetInstance().OnMainPlayerChange += HandleOnMainPlayerChange;
        }

        void HandleOnMainPlayerChange()
        {
            Init();
        }

        protected override void Init()
        {
            // Player national contracts events
            ManagementDataManager.GetInstance().MainPlayer.OnContractUpdate += HandleOnContractUpdate;
            enabled = false;
        }

        void HandleOnContractUpdate(PlayerData.ContractChangeType changeType, PlayerContract contract)
        {
            // Only CancelledByContractor is considered. Every other change type, including
            // signing, leaves enabled unchanged.
            if (changeType == PlayerData.ContractChangeType.CancelledByContractor)
            {
                var team = contract.Contractor;

                if (team.Data.MacroType == TeamMacroType.National)
                {
                    enabled = true;
                }
            }
        }

        public override void Dispose()
        {
            ManagementDataManager.GetInstance().OnMainPlayerChange -= HandleOnMainPlayerChange;
            ManagementDataManager.GetInstance().MainPlayer.OnContractUpdate -= HandleOnContractUpdate;
        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
            customization.SetPage("eventNationalContractLostTitle", "eventNationalContractLost");
        }
    }
}
