/*
 * Registers with the setup factory under its hashed class-name ID, while its Init and Deinit are
 * empty, so running it leaves the session state unchanged.
 */
namespace SetupComponents {
    using UnityEngine;

    public class InGameInventorySetup : GameSetupComponent {
        /// <summary>
        /// The ID is the hash of the class-name string, and the factory maps it to Create.
        /// </summary>
        private static readonly int id = "InGameInventorySetup".GetHashCode();

        private InGameInventorySetup() {
        }

        public static int ID {
            get {
                return id;
            }
        }

        public static InGameInventorySetup Create() {
            return new InGameInventorySetup();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents) {
        }

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents) {
        }
    }
}
