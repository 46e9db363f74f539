/*
 * Registers thirteen events: contracts, sponsor, national contract get and lost, injury, two coach
 * relations, shop shipping, discount, low energy, both negotiation timing events and the daily
 * notice. Every registration passes 0 as the second argument.
 */
namespace LifeEvents
{
    public class LifeEventsMandatoryConfigurator : LifeEventsConfigurator
    {
        protected override void Configure()
        {
            RegisterEvent(new EventAddedContracts(), 0);
            RegisterEvent(new EventUpdateSponsor(), 0);

            RegisterEvent(new EventNationalContractGet(), 0);
            RegisterEvent(new EventNationalContractLost(), 0);

            RegisterEvent(new EventInjury(), 0);
            // One EventCoachRelation instance is registered per macro type, so club and national
            // relations run as separate events.
            RegisterEvent(new EventCoachRelation(SpecificTeamMacroType.Club), 0);
            RegisterEvent(new EventCoachRelation(SpecificTeamMacroType.National), 0);

            RegisterEvent(new ShopItemShippingFinished(), 0);

            RegisterEvent(new DiscountEvent(), 0);

            RegisterEvent(new EventLowEnergy(), 0);
            RegisterEvent(new EventNearNegotiationTime(), 0);
            RegisterEvent(new EventEndNegotiation(), 0);

            RegisterEvent(new EventNotifyFreeDaily(), 0);
        }
    }
}
