/*
 * Configure has an empty body, so this configurator registers no events.
 */
namespace LifeEvents
{
	public class LifeEventsRepositoryConfigurator : LifeEventsConfigurator
	{
        protected override void Configure()
        {  
           
        }
    }
}
