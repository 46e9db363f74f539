/*
 * Registers seven tutorial events: first match, lost and won first match, wind, injury, energy and
 * negotiation. Each passes 0 as the second argument.
 */
namespace LifeEvents
{
	public class LifeEventsTutorialConfigurator : LifeEventsConfigurator
	{
		protected override void Configure()
		{
            RegisterEvent(new EventTutorialFirstMatch(), 0);

            RegisterEvent(new EventTutorialLostFirstMatch(), 0);
            RegisterEvent(new EventTutorialWonFirstMatch(), 0);

            RegisterEvent(new EventTutorialWind(), 0);
            RegisterEvent(new EventTutorialInjuried(), 0);
            RegisterEvent(new EventTutorialEnergy(), 0);

            RegisterEvent(new EventTutorialNegotiation(), 0);
        }
    }
}
