/*
 * Adds the scheduled tutorial's life-events extractor and creates the match-events plugin, which
 * is registered with the game controller and subscribed to the simulator. Deinit reverses this: it
 * ends the simulator subscription, unregisters and disposes the plugin, and removes the extractor
 * under the same PluginTutorial ID.
 */
using System;

namespace SetupComponents {
    public class PluginMatchEventsSetup : GameSetupComponent {
        private IDisposable simUnsubscriber;
        private static readonly int id = "PluginMatchEventsSetup".GetHashCode();
        private PluginMatchEventsSetup() {
        }

        public static int ID {
            get {
                return id;
            }
        }

        public static PluginMatchEventsSetup Create() {
            return new PluginMatchEventsSetup();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents) {
            // Setup LifeEvents tutorial
            var tutorialContext = new LifeEvents.LifeEventsExtractor(ScheduledTutorial.Instance.Tutorial.eventsConfigurator,
                1f,
                LifeEvents.ExtractorType.SingleExtractor,
                LifeEvents.RegroupType.RegroupPriority);

            LifeEvents.LifeEventsManager.Instance.AddExtractor(StaticConf.LifeEvents.ExtractorId.PluginTutorial, 0, tutorialContext, true);

            // The plugin is stored on setupData so that Deinit and other components reach the same
            // instance.
            setupData.matchEvents = new GamePluginMatchEvents();
            setupData.gameController.RegisterPlugin(setupData.matchEvents);
            this.simUnsubscriber = setupData.simulator.Subscribe(setupData.matchEvents);
        }

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents) {
            // The null check skips the dispose when no subscription handle is held.
            if (simUnsubscriber != null) {
                simUnsubscriber.Dispose();
                simUnsubscriber = null;
            }
            setupData.gameController.UnregisterPlugin(setupData.matchEvents);
            setupData.matchEvents.Dispose();
            setupData.matchEvents = null;

            LifeEvents.LifeEventsManager.Instance.RemoveExtractor(StaticConf.LifeEvents.ExtractorId.PluginTutorial);
        }
    }
}
