/*
 * Builds a lookup that turns an integer setup-component ID into a new GameSetupComponent instance.
 * Each registration pairs a component class's static ID, which is the hash of its own class name,
 * with its parameterless static Create method. A caller holding an ID can therefore get a fresh
 * component without knowing its type. The components share state through the GameSetupData and
 * GameSetupComponents objects passed to Init and Deinit, and several read fields that others
 * assign, so whatever runs them must respect those dependencies.
 */
namespace Factories {
    public static class SetupSequence {
        /// <summary>
        /// A new factory is built on every call, so callers never share one registration table;
        /// every entry is added before the factory is returned.
        /// </summary>
        public static ObjectFactory<int, SetupComponents.GameSetupComponent> GetFactory() {
            ObjectFactory<int, SetupComponents.GameSetupComponent> factory = new ObjectFactory<int, SetupComponents.GameSetupComponent>();
            // Match, train, tutorial and challenge-training variants are all registered side by
            // side, so this list alone does not pick a game mode.
            factory.Register(SetupComponents.MatchBeginCommandSetup.ID, SetupComponents.MatchBeginCommandSetup.Create);
            factory.Register(SetupComponents.TrainBeginCommandSetup.ID, SetupComponents.TrainBeginCommandSetup.Create);
            factory.Register(SetupComponents.TutorialBeginCommandSetup.ID, SetupComponents.TutorialBeginCommandSetup.Create);
            factory.Register(SetupComponents.ChallengeTrainingBeginCommandSetup.ID, SetupComponents.ChallengeTrainingBeginCommandSetup.Create);

            // MatchDataSetup fills setupData.matchData, which MainPlayerSubstitutionerSetup and
            // SelectStadiumSetup read in their own Init, so it must be initialised before them.
            factory.Register(SetupComponents.MatchDataSetup.ID, SetupComponents.MatchDataSetup.Create);
            factory.Register(SetupComponents.SimulatorSetup.ID, SetupComponents.SimulatorSetup.Create);
            factory.Register(SetupComponents.CommentaryEngineSetup.ID, SetupComponents.CommentaryEngineSetup.Create);
            factory.Register(SetupComponents.ActionControllerSetup.ID, SetupComponents.ActionControllerSetup.Create);
            factory.Register(SetupComponents.AISetup.ID, SetupComponents.AISetup.Create);
            factory.Register(SetupComponents.LodSetup.ID, SetupComponents.LodSetup.Create);
            factory.Register(SetupComponents.BallSetup.ID, SetupComponents.BallSetup.Create);
            factory.Register(SetupComponents.ShadingSetup.ID, SetupComponents.ShadingSetup.Create);
            factory.Register(SetupComponents.MatchControllerSetup.ID, SetupComponents.MatchControllerSetup.Create);
            factory.Register(SetupComponents.TrainControllerSetup.ID, SetupComponents.TrainControllerSetup.Create);
            factory.Register(SetupComponents.ChallengeTrainingControllerSetup.ID, SetupComponents.ChallengeTrainingControllerSetup.Create);
            factory.Register(SetupComponents.TutorialControllerSetup.ID, SetupComponents.TutorialControllerSetup.Create);
            factory.Register(SetupComponents.MultiplayerTrainControllerSetup.ID, SetupComponents.MultiplayerTrainControllerSetup.Create);
            factory.Register(SetupComponents.MultiplayerMatchControllerSetup.ID, SetupComponents.MultiplayerMatchControllerSetup.Create);
            factory.Register(SetupComponents.MatchObserversSetup.ID, SetupComponents.MatchObserversSetup.Create);
            factory.Register(SetupComponents.TrainObserversSetup.ID, SetupComponents.TrainObserversSetup.Create);
            factory.Register(SetupComponents.TutorialObserversSetup.ID, SetupComponents.TutorialObserversSetup.Create);
            factory.Register(SetupComponents.ChallengeTrainingObserversSetup.ID, SetupComponents.ChallengeTrainingObserversSetup.Create);
            // InGameEnergySetup reads setupData.coach in Init, so MainPlayerSubstitutionerSetup
            // must be initialised before it.
            factory.Register(SetupComponents.InGameEnergySetup.ID, SetupComponents.InGameEnergySetup.Create);
            factory.Register(SetupComponents.StatusBarSetup.ID, SetupComponents.StatusBarSetup.Create);
            // InGameBuyChanceSetup, InGameTicketQuestSetup and InGameInventorySetup have empty
            // Init and Deinit, so running them changes no state.
            factory.Register(SetupComponents.InGameBuyChanceSetup.ID, SetupComponents.InGameBuyChanceSetup.Create);
            factory.Register(SetupComponents.InGameTicketQuestSetup.ID, SetupComponents.InGameTicketQuestSetup.Create);
            factory.Register(SetupComponents.GenericMatchSetup.ID, SetupComponents.GenericMatchSetup.Create);
            factory.Register(SetupComponents.GenericTrainSetup.ID, SetupComponents.GenericTrainSetup.Create);
            factory.Register(SetupComponents.GenericTutorialSetup.ID, SetupComponents.GenericTutorialSetup.Create);
            factory.Register(SetupComponents.CommonCommandsSetup.ID, SetupComponents.CommonCommandsSetup.Create);
            factory.Register(SetupComponents.MatchCommandsSetup.ID, SetupComponents.MatchCommandsSetup.Create);
            factory.Register(SetupComponents.TrainCommandsSetup.ID, SetupComponents.TrainCommandsSetup.Create);
            factory.Register(SetupComponents.TutorialCommandsSetup.ID, SetupComponents.TutorialCommandsSetup.Create);
            factory.Register(SetupComponents.ChallengeTrainingCommandsSetup.ID, SetupComponents.ChallengeTrainingCommandsSetup.Create);
            factory.Register(SetupComponents.MultiplayerTrainCommandsSetup.ID, SetupComponents.MultiplayerTrainCommandsSetup.Create);
            factory.Register(SetupComponents.SceneEffectsSetup.ID, SetupComponents.SceneEffectsSetup.Create);
            // PlayersInMatchSetup and MainPlayerSubstitutionerSetup supply
            // setupData.playersInMatch and setupData.coach, both of which MatchObserversSetup
            // subscribes to the simulator.
            factory.Register(SetupComponents.PlayersInMatchSetup.ID, SetupComponents.PlayersInMatchSetup.Create);
            factory.Register(SetupComponents.MainPlayerSubstitutionerSetup.ID, SetupComponents.MainPlayerSubstitutionerSetup.Create);
            factory.Register(SetupComponents.MatchAudioDirectorSetup.ID, SetupComponents.MatchAudioDirectorSetup.Create);

            // SelectStadiumSetup selects and shows the stadium; GenericMatchSetup and
            // SceneEffectsSetup read it back through GetActiveStadium.
            factory.Register(SetupComponents.SelectStadiumSetup.ID, SetupComponents.SelectStadiumSetup.Create);
            factory.Register(SetupComponents.StadiumCustomizationSetup.ID, SetupComponents.StadiumCustomizationSetup.Create);

            factory.Register(SetupComponents.PluginMatchEventsSetup.ID, SetupComponents.PluginMatchEventsSetup.Create);
            factory.Register(SetupComponents.TrainingEventsSetup.ID, SetupComponents.TrainingEventsSetup.Create);
            factory.Register(SetupComponents.TutorialSetupCamera.ID, SetupComponents.TutorialSetupCamera.Create);
            factory.Register(SetupComponents.AchievementsMatch.ID, SetupComponents.AchievementsMatch.Create);
            factory.Register(SetupComponents.InGameInventorySetup.ID, SetupComponents.InGameInventorySetup.Create);
            return factory;
        }
    }
}
