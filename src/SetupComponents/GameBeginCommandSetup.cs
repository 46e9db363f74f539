/*
 * Base for the steps that register a mode's game-start command. Init asks the subclass for the
 * command and stores it in the shared repository under CommandID.GameInit, and Deinit removes that
 * entry.
 */
namespace SetupComponents
{
    public abstract class GameBeginCommandSetup : GameSetupComponent
    {
        protected GameBeginCommandSetup()
        {
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            // Needs commadsRepository to exist already, because this class never creates it.
            GameCommand initCommand = CreateInitCommand(setupData, setupComponents);

            setupData.commadsRepository.AddCommand(CommandID.GameInit, initCommand);
        }

        protected abstract GameCommand CreateInitCommand(GameSetupData setupData, GameSetupComponents setupComponents);

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            setupData.commadsRepository.RemoveCommand(CommandID.GameInit);
        }
    }
}
