/*
 * Creates the PlayersInMatch tracker for a session, registers it with GameplayComponents and
 * subscribes it to every actor the simulator reports, keeping each handle. Deinit disposes the
 * handles, removes the registration if it is still present and clears setupData.playersInMatch.
 */
using System.Collections.Generic;
using System;

namespace SetupComponents {
    public class PlayersInMatchSetup : GameSetupComponent {
        private static readonly int id = "PlayersInMatchSetup".GetHashCode();

        private List<IDisposable> actorTeamsUnsubscribers;

        private PlayersInMatchSetup() {
        }

        public static int ID {
            get {
                return id;
            }
        }

        public static PlayersInMatchSetup Create() {
            return new PlayersInMatchSetup();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents) {
            setupData.playersInMatch = new PlayersInMatch();
            GameplayComponents.Instance.AddComponent(StaticConf.GameComponentsID.PlayersInMatch, setupData.playersInMatch);
            // There is one subscription per returned actor; with no actors the list stays empty
            // and the tracker gets no actor events.
            MatchSimulator.Actor[] teams = setupData.simulator.GetAllActors();
            actorTeamsUnsubscribers = new List<IDisposable>();
            for (int i = 0; i < teams.Length; ++i) {
                actorTeamsUnsubscribers.Add(teams[i].Subscribe(setupData.playersInMatch));
            }
        }

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents) {
            for (int i = 0; i < actorTeamsUnsubscribers.Count; ++i) {
                actorTeamsUnsubscribers[i].Dispose();
            }
            actorTeamsUnsubscribers = null;
            // The Contains check turns removal into a no-op when the component is already gone.
            if (GameplayComponents.Instance.Contains(StaticConf.GameComponentsID.PlayersInMatch)) {
                GameplayComponents.Instance.RemoveComponent(StaticConf.GameComponentsID.PlayersInMatch);
            }
            setupData.playersInMatch = null;
        }
    }
}
