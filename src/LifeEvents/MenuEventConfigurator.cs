/*
 * Registers the menu tutorial events for relations, pre-match and the trainings page.
 */
namespace LifeEvents
{
	public class MenuEventConfigurator : LifeEventsConfigurator
	{
        protected override void Configure()
        {
            RegisterEvent(new EventTutorialRelations(), 0);
            RegisterEvent(new EventTutorialPreMatch(), 0);
            RegisterEvent(new EventTutorialTrainingsPage(), 0);
        }
    }
}
