/*
 * Game-init step for regular training: the inherited Init registers a TrainInitCommand, built from
 * the shared simulator, game loop, match timing plugin and in-game energy, under
 * CommandID.GameInit.
 */
using UnityEngine;
using GameModes;
using GameLogic;

namespace SetupComponents
{
    public class TrainBeginCommandSetup : GameBeginCommandSetup
    {
        private TrainBeginCommandSetup()
        {
        }

        private static readonly int id = "TrainBeginCommandSetup".GetHashCode();
        public static int ID { get { return id; } }

        public static TrainBeginCommandSetup Create()
        {
            return new TrainBeginCommandSetup();
        }

        protected override GameCommand CreateInitCommand(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            return new TrainInitCommand(setupData.simulator, setupComponents.gameLoop, setupComponents.gamePluginMatchTiming, setupData.inGameEnergy);
        }
    }
}
