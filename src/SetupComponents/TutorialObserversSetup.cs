/*
 * Observer setup for the tutorial: runs the base ObserversSetup Init, then subscribes only the
 * match timing plugin to the simulator already stored in setupData, passing the subscription to
 * AddUnsubscriber.
 */
using System;


namespace SetupComponents
{
    public class TutorialObserversSetup : ObserversSetup
    {
        private static readonly int id = "TutorialObserversSetup".GetHashCode();
        public static int ID { get { return id; } }

        private TutorialObserversSetup()
        { }

        public static TutorialObserversSetup Create()
        {
            return new TutorialObserversSetup();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            base.Init(setupData, setupComponents);

            AddUnsubscriber(setupData.simulator.Subscribe(setupComponents.gamePluginMatchTiming));
        }
    }
}
