/*
 * Observer setup for training. After the base ObserversSetup work, it subscribes the match timing
 * plugin, the training score checker, the players watcher and the end-of-training watcher to the
 * simulator, handing each returned subscription to AddUnsubscriber.
 */
using System;


namespace SetupComponents
{
    public class TrainObserversSetup : ObserversSetup
    {
        private static readonly int id = "TrainObserversSetup".GetHashCode();
        public static int ID { get { return id; } }

        private TrainObserversSetup()
        { }

        public static TrainObserversSetup Create()
        {
            return new TrainObserversSetup();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            base.Init(setupData, setupComponents);

            // Needs setupData.simulator to exist already, which SimulatorSetup.Init provides.
            AddUnsubscriber(setupData.simulator.Subscribe(setupComponents.gamePluginMatchTiming));
            AddUnsubscriber(setupData.simulator.Subscribe(setupComponents.trainingPluginScoreChecker));
            AddUnsubscriber(setupData.simulator.Subscribe(setupComponents.playersWatcher));
            AddUnsubscriber(setupData.simulator.Subscribe(setupComponents.endTrainWatcher));
        }
    }
}
