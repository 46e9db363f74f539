/*
 * Configure is empty, so this internal configurator registers no events.
 */
namespace LifeEvents
{
    class LifeEventsMatchConfigurator : LifeEventsConfigurator
    {
        protected override void Configure()
        {
        }
    }
}
