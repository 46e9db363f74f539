/*
 * Registers the commentary tutorial and the last-chance tutorial events.
 */
namespace LifeEvents
{
	public class MenuEventCommentaryConfigurator : LifeEventsConfigurator
	{
        protected override void Configure()
        {
            RegisterEvent(new EventTutorialCommentary(), 0);
            RegisterEvent(new LastChanceTutorial(), 0);
        }
    }
}
