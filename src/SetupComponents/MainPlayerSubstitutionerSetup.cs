/*
 * Creates a MainPlayerSubstitutioner from setupData.matchData, stores it as setupData.coach and
 * subscribes it to player events; Deinit unsubscribes it and clears the field.
 */
namespace SetupComponents {
    using UnityEngine;

    public class MainPlayerSubstitutionerSetup : GameSetupComponent {
        private static readonly int id = "MainPlayerSubstitutionerSetup".GetHashCode();

        private MainPlayerSubstitutionerSetup() {
        }

        public static int ID {
            get {
                return id;
            }
        }

        public static MainPlayerSubstitutionerSetup Create() {
            return new MainPlayerSubstitutionerSetup();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents) {
            // Needs setupData.matchData from MatchDataSetup; InGameEnergySetup and
            // MatchObserversSetup later use the coach stored here.
            setupData.coach = new MainPlayerSubstitutioner(setupData.matchData);
            setupData.coach.SubscribeOnPlayerEvents();
        }

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents) {
            setupData.coach.UnsubscribeOnPlayerEvents();
            setupData.coach = null;
        }
    }
}
