/*
 * Contract every setup step follows: Init sets up from the shared data and scene components, and
 * Deinit undoes it.
 */
namespace SetupComponents
{
    public abstract class GameSetupComponent
    {
        public abstract void Init(GameSetupData setupData, GameSetupComponents setupComponents);
        public abstract void Deinit(GameSetupData setupData, GameSetupComponents setupComponents);
    }
}
