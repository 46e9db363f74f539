/*
 * Registers with the setup factory under its hashed class-name ID, but Init and Deinit are empty,
 * so it adds or removes nothing.
 */
namespace SetupComponents {
    public class InGameTicketQuestSetup : GameSetupComponent {
        /// <summary>
        /// The ID is the hash of the class-name string, and it is the key for Create.
        /// </summary>
        private static readonly int id = "InGameTicketQuestSetup".GetHashCode();

        private InGameTicketQuestSetup() {
        }

        public static int ID {
            get {
                return id;
            }
        }

        public static InGameTicketQuestSetup Create() {
            return new InGameTicketQuestSetup();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents) {
        }

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents) {
        }
    }
}
