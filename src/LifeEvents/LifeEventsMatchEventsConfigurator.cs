/*
 * Registers the intro tutorial match sequence: a begin event, two events for each of steps 0 to 4,
 * and an end event, twelve in all. The constructor stores the id, and Configure passes it on to
 * ConfigureEventsById.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace LifeEvents
{
	public class LifeEventsMatchEventsConfigurator : LifeEventsConfigurator
	{
        /// <summary>
        /// Starts at 0 and is overwritten by the only constructor.
        /// </summary>
        private int id=0;
        public LifeEventsMatchEventsConfigurator(int id)
        {
            this.id = id;
        }

        protected override void Configure()
		{
            ConfigureEventsById(id);
        }

        private void ConfigureEventsById(int id)
        {
            RegisterEvent(new TutorialIntroEvents.TutorialIntroEvent_Begin(), 0);

            RegisterEvent(new TutorialIntroEvents.TutorialIntroEventStep0_0(), 0);
            RegisterEvent(new TutorialIntroEvents.TutorialIntroEventStep0_1(), 0);

            RegisterEvent(new TutorialIntroEvents.TutorialIntroEventStep1_0(), 0);
            RegisterEvent(new TutorialIntroEvents.TutorialIntroEventStep1_1(), 0);

            RegisterEvent(new TutorialIntroEvents.TutorialIntroEventStep2_0(), 0);
            RegisterEvent(new TutorialIntroEvents.TutorialIntroEventStep2_1(), 0);

            RegisterEvent(new TutorialIntroEvents.TutorialIntroEventStep3_0(), 0);
            RegisterEvent(new TutorialIntroEvents.TutorialIntroEventStep3_1(), 0);

            RegisterEvent(new TutorialIntroEvents.TutorialIntroEventStep4_0(), 0);
            RegisterEvent(new TutorialIntroEvents.TutorialIntroEventStep4_1(), 0);

            RegisterEvent(new TutorialIntroEvents.TutorialIntroEvent_End(), 0);
        }
    }
}
