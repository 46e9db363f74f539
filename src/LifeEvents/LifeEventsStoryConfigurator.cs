/*
 * Registers the story welcome event and the first three story intro steps, each with 0 as the
 * second argument.
 */
namespace LifeEvents
{
	public class LifeEventsStoryConfigurator : LifeEventsConfigurator
	{
        protected override void Configure()
        {
            RegisterEvent(new StoryGenericEvents.StoryWelcome(), 0);

            RegisterEvent(new StoryIntroEvents.StoryIntroStep1_0(), 0);
            RegisterEvent(new StoryIntroEvents.StoryIntroStep2_0(), 0);
            RegisterEvent(new StoryIntroEvents.StoryIntroStep3_0(), 0);
        }
    }
}
