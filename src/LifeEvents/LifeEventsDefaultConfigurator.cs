/*
 * Configure has an empty body, so this configurator registers no events.
 */
namespace LifeEvents
{
	public class LifeEventsDefaultConfigurator : LifeEventsConfigurator
    {
        protected override void Configure()
        {                  
        }
    }
}
