/*
 * Registers with the setup factory under its hashed class-name ID but does nothing in Init or
 * Deinit, so adding it to a setup run has no effect.
 */
namespace SetupComponents {
    public class InGameBuyChanceSetup : GameSetupComponent {
        /// <summary>
        /// The ID is the hash of the class-name string, and it is the key this component's Create
        /// is registered under.
        /// </summary>
        private static readonly int id = "InGameBuyChanceSetup".GetHashCode();

        private InGameBuyChanceSetup() {
        }

        public static int ID {
            get {
                return id;
            }
        }

        public static InGameBuyChanceSetup Create() {
            return new InGameBuyChanceSetup();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents) {
        }

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents) {
        }
    }
}
