/*
 * Builds setupData.matchData for the currently running game mode and registers it with
 * GameplayComponents under the MatchData ID; Deinit clears the setupData field.
 */
namespace SetupComponents {
    public class MatchDataSetup : GameSetupComponent {
        private MatchDataSetup() {
        }

        private static readonly int id = "MatchDataSetup".GetHashCode();

        public static int ID {
            get {
                return id;
            }
        }

        public static MatchDataSetup Create() {
            return new MatchDataSetup();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents) {
            // matchData is passed by ref so the launcher can assign an object straight into
            // setupData's field.
            GameModes.ZenmeLorGameModeLauncher.Instance.CreateMatchData(GameModes.ZenmeLorGameModeLauncher.Instance.RunningGameMode, ref setupData.matchData);
            GameplayComponents.Instance.AddComponent(StaticConf.GameComponentsID.MatchData, setupData.matchData);
        }

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents) {
            setupData.matchData = null;
        }
    }
}
