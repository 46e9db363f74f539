/*
 * Publishes the MatchAudioDirector singleton on setupData and subscribes it to the simulator for
 * the session; Deinit disposes that subscription and clears both references.
 */
using System;

namespace SetupComponents {
    public class MatchAudioDirectorSetup : GameSetupComponent {
        private IDisposable matchAudioDirectorUnsubscriber;
        private static readonly int id = "MatchAudioDirectorSetup".GetHashCode();
        private MatchAudioDirectorSetup() {
        }

        public static int ID {
            get {
                return id;
            }
        }

        public static MatchAudioDirectorSetup Create() {
            return new MatchAudioDirectorSetup();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents) {
            setupData.matchAudioDirector = MatchAudioDirector.Instance;
            // Only the subscription handle is owned and ended here; the director instance itself
            // is not disposed.
            matchAudioDirectorUnsubscriber = setupData.simulator.Subscribe(setupData.matchAudioDirector);
        }

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents) {
            matchAudioDirectorUnsubscriber.Dispose();
            matchAudioDirectorUnsubscriber = null;
            setupData.matchAudioDirector = null;
        }
    }
}
