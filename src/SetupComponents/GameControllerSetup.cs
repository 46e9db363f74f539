/*
 * Base for steps that create the session's GameController. Init creates the controller, lets the
 * subclass register plugins, hands it to the game loop, then has the subclass name the loop's
 * states. Deinit disposes the controller and clears the shared field.
 */
using GameModes;
using GameLogic;

namespace SetupComponents
{
    public abstract class GameControllerSetup : GameSetupComponent
    {
        protected GameControllerSetup()
        {

        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            setupData.gameController = new GameController();
            RegisterPlugins(setupData, setupComponents);
            setupComponents.gameLoop.SetGameController(setupData.gameController);
            SetGameLoopStates(setupData, setupComponents);
        }

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            // Throws if gameController is null, for example when Init never ran for this data.
            setupData.gameController.Dispose();
            setupData.gameController = null;
        }

        protected virtual void RegisterPlugins(GameSetupData setupData, GameSetupComponents setupComponents)
        {

        }

        protected abstract void SetGameLoopStates(GameSetupData setupData, GameSetupComponents setupComponents);
    }
}
