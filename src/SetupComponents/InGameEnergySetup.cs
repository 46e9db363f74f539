/*
 * Creates the in-game energy tracker for a session and subscribes it to the simulator and to the
 * main player's status changes. The tracker starts active only if that player is currently
 * playing. Deinit detaches both links and clears setupData.inGameEnergy.
 */
using System;

namespace SetupComponents {
    using UnityEngine;

    public class InGameEnergySetup : GameSetupComponent {
        private IDisposable disposableGameEnergy;

        private static readonly int id = "InGameEnergySetup".GetHashCode();

        private InGameEnergySetup() {
        }

        public static int ID {
            get {
                return id;
            }
        }

        public static InGameEnergySetup Create() {
            return new InGameEnergySetup();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents) {
            setupData.inGameEnergy = new GameLogic.InGameEnergy();
            disposableGameEnergy = setupData.simulator.Subscribe(setupData.inGameEnergy);
            // This needs setupData.coach, which MainPlayerSubstitutionerSetup sets. The handler
            // tracks later status changes, while the branch below sets the starting state.
            setupData.coach.mainPlayerInMatch.OnStatusChanged += setupData.inGameEnergy.HandleOnPlayerStatusChanged;
            if (setupData.coach.MainPlayerStatusInMatch == FootballManagement.PlayerStatusInMatch.Playing) {
                setupData.inGameEnergy.Activate();
            }
            else {
                setupData.inGameEnergy.Deactivate();
            }
        }

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents) {
            // The handler is removed before setupData.inGameEnergy is nulled, because the same
            // instance's method is needed to unsubscribe.
            setupData.coach.mainPlayerInMatch.OnStatusChanged -= setupData.inGameEnergy.HandleOnPlayerStatusChanged;
            if (disposableGameEnergy != null) {
                disposableGameEnergy.Dispose();
            }
            setupData.inGameEnergy = null;
        }
    }
}
