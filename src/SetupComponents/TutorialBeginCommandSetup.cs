/*
 * Game-init step for the tutorial: the inherited Init registers a TutorialInitCommand, built from
 * the shared simulator, game loop, match timing plugin and in-game energy, under
 * CommandID.GameInit.
 */
using UnityEngine;
using GameModes;
using GameLogic;

namespace SetupComponents
{
    public class TutorialBeginCommandSetup : GameBeginCommandSetup
    {
        private TutorialBeginCommandSetup()
        {
        }

        private static readonly int id = "TutorialBeginCommandSetup".GetHashCode();
        public static int ID { get { return id; } }

        public static TutorialBeginCommandSetup Create()
        {
            return new TutorialBeginCommandSetup();
        }

        protected override GameCommand CreateInitCommand(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            return new TutorialInitCommand(setupData.simulator, setupComponents.gameLoop, setupComponents.gamePluginMatchTiming, setupData.inGameEnergy);
        }
    }
}
