/*
 * Game-init step for challenge training: the inherited Init registers, under CommandID.GameInit, a
 * ChallengeTrainingInitCommand built from the shared simulator, game loop, match timing plugin and
 * in-game energy.
 */
using UnityEngine;
using GameModes;
using GameLogic;

namespace SetupComponents
{
    public class ChallengeTrainingBeginCommandSetup : GameBeginCommandSetup
    {
        private ChallengeTrainingBeginCommandSetup()
        {
        }

        /// <summary>
        /// Hash of the class-name string, computed once per process the same way the sequencer
        /// hashes sequence entries.
        /// </summary>
        private static readonly int id = "ChallengeTrainingBeginCommandSetup".GetHashCode();
        public static int ID { get { return id; } }

        public static ChallengeTrainingBeginCommandSetup Create()
        {
            return new ChallengeTrainingBeginCommandSetup();
        }

        protected override GameCommand CreateInitCommand(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            return new ChallengeTrainingInitCommand(setupData.simulator, setupComponents.gameLoop, setupComponents.gamePluginMatchTiming, setupData.inGameEnergy);
        }
    }
}
