/*
 * Registers one TutorialTraining event per training name: endurance, vision, power, technique, the
 * two feat variants, and the bonus stage. The bonus stage name comes from
 * StaticConf.Management.Training.BonusStageSchema instead of a literal.
 */
using UnityEngine;

namespace LifeEvents
{
	public class LifeEventsTrainingEventsConfigurator : LifeEventsConfigurator
	{
        protected override void Configure()
        {

           
            RegisterEvent(new TutorialTrainingsEvents.TutorialTraining("endurance"), 0);
            RegisterEvent(new TutorialTrainingsEvents.TutorialTraining("vision"), 0);

            RegisterEvent(new TutorialTrainingsEvents.TutorialTraining("power"), 0);
            RegisterEvent(new TutorialTrainingsEvents.TutorialTraining("technique"), 0);

            RegisterEvent(new TutorialTrainingsEvents.TutorialTraining("powerFeat"), 0);
            RegisterEvent(new TutorialTrainingsEvents.TutorialTraining("techniqueFeat"), 0);

            RegisterEvent(new TutorialTrainingsEvents.TutorialTraining(StaticConf.Management.Training.BonusStageSchema), 0);
        }
    }
}
