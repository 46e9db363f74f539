/*
 * Registers the action tutorial events in order. First come seven intro tutorial steps for arrow,
 * ball, pass, pass tap, long pass, long pass tap and effect tap. Then come the tackle, dribbling
 * and dribbling-shoot tutorials, each with 0 as the second argument.
 */
namespace LifeEvents
{
	public class LifeEventsActionEventsConfigurator : LifeEventsConfigurator
	{
        protected override void Configure()
		{
            RegisterEvent(new TutorialIntroEvents.TutorialIntroEventActionArrow(), 0);
            RegisterEvent(new TutorialIntroEvents.TutorialIntroEventActionBall(), 0);
            RegisterEvent(new TutorialIntroEvents.TutorialIntroEventActionPass(), 0);
            RegisterEvent(new TutorialIntroEvents.TutorialIntroEventActionPassTap(), 0);
            RegisterEvent(new TutorialIntroEvents.TutorialIntroEventActionLongPass(), 0);
            RegisterEvent(new TutorialIntroEvents.TutorialIntroEventActionLongPassTap(), 0);
            RegisterEvent(new TutorialIntroEvents.TutorialIntroEventActionEffectTap(), 0);

            // These tutorials are outside the TutorialIntroEvents namespace and follow the intro
            // steps.
            RegisterEvent(new EventTackleTutorial(), 0);
            RegisterEvent(new EventDribblingTutorial(), 0);
            RegisterEvent(new EventDribblingShootTutorial(), 0);
        }
    }
}
