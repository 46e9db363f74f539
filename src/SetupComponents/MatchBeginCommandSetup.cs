/*
 * Game-init step for a match: the inherited Init registers, under CommandID.GameInit, a
 * MatchInitCommand that also carries the command putting the local human player on or off the
 * field at the start.
 */
using UnityEngine;
using FootballManagement;
using GameModes;
using GameLogic;

namespace SetupComponents
{
    public class MatchBeginCommandSetup : GameBeginCommandSetup
    {
        private MatchBeginCommandSetup()
        {
        }

        private static readonly int id = "MatchBeginCommandSetup".GetHashCode();
        public static int ID { get { return id; } }

        public static MatchBeginCommandSetup Create()
        {
            return new MatchBeginCommandSetup();
        }

        protected override GameCommand CreateInitCommand(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            // Picks ActivatePlayer when the coach reports the main player as Playing, and
            // DeactivatePlayer otherwise. Both are registered by MatchCommandsSetup, so that step
            // has to come earlier in the sequence.
            GameCommand sendInitialPlayerToField = setupData.coach.MainPlayerStatusInMatch == PlayerStatusInMatch.Playing ?
                setupData.commadsRepository.GetCommand(CommandID.ActivatePlayer) : setupData.commadsRepository.GetCommand(CommandID.DeactivatePlayer);
            return new MatchInitCommand(setupData.simulator, setupComponents.gameLoop, setupComponents.gamePluginMatchTiming,
                setupData.inGameEnergy, sendInitialPlayerToField, setupData.matchData.GetLocalHumanPlayer().ID);
        }
    }
}
