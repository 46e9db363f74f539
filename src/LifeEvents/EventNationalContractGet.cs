/*
 * Single-choice notice that switches itself on when the main player signs a national-team
 * contract. The constructor follows main-player changes. Init hooks the current player's contract
 * updates and resets enabled to false. The handler sets enabled to true for Signed or
 * NewAutoSigned contracts whose contractor has the national macro type. Dispose removes both
 * subscriptions.
 */
namespace LifeEvents
{
    using FootballManagement;

    public class EventNationalContractGet : SoccerLifeEvent
    {
        public const string eventId = "EventNationalContractGet";
        const LifeEventStyle eventStyle = LifeEventStyle.Default;
        const SoccerEventType eventType = SoccerEventType.AutoDisable;
        const SoccerEventChoice eventChoice = SoccerEventChoice.Single;

        public EventNationalContractGet()
            : base(eventId, eventStyle, eventType, eventChoice)
        {
            // Each main-player change calls Init again, which adds the contract hook to the new
            // main player.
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
            // The event starts disabled, and only a matching contract update enables it.
            enabled = false;
        }

        void HandleOnContractUpdate(PlayerData.ContractChangeType changeType, PlayerContract contract)
        {
            if (changeType == PlayerData.ContractChangeType.Signed || changeType == PlayerData.ContractChangeType.NewAutoSigned)
            {
                var team = contract.Contractor;

                if (team.Data.MacroType == TeamMacroType.National)
                {
                    // Both Signed and NewAutoSigned enable the event, but only for teams of the
                    // national macro type.
                    enabled = true;
                }
            }
        }

        public override void Dispose()
        {
            ManagementDataManager.GetInstance().OnMainPlayerChange -= HandleOnMainPlayerChange;
            // Unsubscribes from whichever player is the main player when Dispose runs.
            ManagementDataManager.GetInstance().MainPlayer.OnContractUpdate -= HandleOnContractUpdate;
        }

        protected override void SetCustomization(ref EventCustomization customization)
        {
            customization.SetPage("eventNationalContractGetTitle", "eventNationalContractGet");
        }
    }
}
