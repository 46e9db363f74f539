/*
 * Configure is empty, so no events are registered here.
 */
namespace LifeEvents
{
	public class LifeEventsStreetConfigurator : LifeEventsConfigurator
	{
        protected override void Configure()
        {
        }
    }
}
