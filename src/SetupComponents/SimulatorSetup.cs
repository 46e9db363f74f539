/*
 * Prepares the match simulator for a setup run. Init pushes the action controller and the schema
 * extract index range into the shared SimulatorConfiguration, then builds setupData.simulator in a
 * way chosen by the match type. Other setup steps read setupData.simulator, so this Init must run
 * before any of them subscribe to it. Deinit removes the four phase properties Init set and clears
 * the simulator reference.
 */
using MatchSimulator;
using GraphicsEffects;

namespace SetupComponents
{
    public class SimulatorSetup : GameSetupComponent
    {
        private static readonly int id = "SimulatorSetup".GetHashCode();
        public static int ID { get { return id; } }

        private SimulatorSetup()
        { }

        public static SimulatorSetup Create()
        {
            return new SimulatorSetup();
        }

        public override void Init(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            // locate controller and initialize
            SimulatorConfiguration.Instance.SetPhasesCustomProp(PhaseCustomProp.ActionCtrl, setupComponents.actionController);
            // The min and max extract indices come from the match's SpecialRules in every match
            // type, even though only the non-regular branches pass SpecialRules to
            // CreateSimulator.
            SimulatorConfiguration.Instance.SetPhasesCustomProp(PhaseCustomProp.SchemaExtractMinIndexRange, setupData.matchData.SpecialRules.minSchemaExtractIndex);
            SimulatorConfiguration.Instance.SetPhasesCustomProp(PhaseCustomProp.SchemaExtractMaxIndexRange, setupData.matchData.SpecialRules.maxSchemaExtractIndex);
            // init simulation
            if (setupData.matchData.matchType == MatchDataConverter.FootballMatchType.RegularMatch)
            {
                setupData.simulator = SimulatorTools.CreateSimulator(setupData.matchData);
                // Regular matches get 120 for FrameBeforeAction and specular schema binding;
                // training, challenge and tutorial below get 1 with specular off.
                SimulatorConfiguration.Instance.SetPhasesCustomProp(PhaseCustomProp.FrameBeforeAction, 120);
                SchemaBindManager.SpecularEnabled = true;
            }
            else if (setupData.matchData.matchType == MatchDataConverter.FootballMatchType.Training ||
                    setupData.matchData.matchType == MatchDataConverter.FootballMatchType.Challenge)
            {
                 setupData.simulator = SimulatorTools.CreateSimulator(setupData.matchData, setupData.matchData.SpecialRules);
                SimulatorConfiguration.Instance.SetPhasesCustomProp(PhaseCustomProp.FrameBeforeAction, 1);                
                // After specular is turned off, the director's pause and end thresholds are
                // overwritten with ascending values, pause before end for both regular time and
                // overtime; the cast requires DirectorData to be a SoccerDirectorData, otherwise
                // it throws InvalidCastException.
                SchemaBindManager.SpecularEnabled = false;

                ((SoccerDirectorData)setupData.simulator.DirectorData).RegularPauseTimeThreshold = 10000;
                ((SoccerDirectorData)setupData.simulator.DirectorData).RegularEndTimeThreshold = 10001;
                ((SoccerDirectorData)setupData.simulator.DirectorData).OvertimePauseTimeThreshold = 10002;
                ((SoccerDirectorData)setupData.simulator.DirectorData).OvertimeEndTimeThreshold = 10003;
            }
            else if (setupData.matchData.matchType == MatchDataConverter.FootballMatchType.Tutorial)
            {
                // Tutorial repeats the training setup exactly; match types outside these branches
                // create no simulator, and setupData.simulator keeps whatever it held before.
                setupData.simulator = SimulatorTools.CreateSimulator(setupData.matchData, setupData.matchData.SpecialRules);
                SimulatorConfiguration.Instance.SetPhasesCustomProp(PhaseCustomProp.FrameBeforeAction, 1);               
                SchemaBindManager.SpecularEnabled = false;

                ((SoccerDirectorData)setupData.simulator.DirectorData).RegularPauseTimeThreshold = 10000;
                ((SoccerDirectorData)setupData.simulator.DirectorData).RegularEndTimeThreshold = 10001;
                ((SoccerDirectorData)setupData.simulator.DirectorData).OvertimePauseTimeThreshold = 10002;
                ((SoccerDirectorData)setupData.simulator.DirectorData).OvertimeEndTimeThreshold = 10003;
            }
        }

        public override void Deinit(GameSetupData setupData, GameSetupComponents setupComponents)
        {
            SimulatorConfiguration.Instance.UnsetPhaseCustomProp(PhaseCustomProp.ActionCtrl);
            SimulatorConfiguration.Instance.UnsetPhaseCustomProp(PhaseCustomProp.SchemaExtractMinIndexRange);
            SimulatorConfiguration.Instance.UnsetPhaseCustomProp(PhaseCustomProp.SchemaExtractMaxIndexRange);
            SimulatorConfiguration.Instance.UnsetPhaseCustomProp(PhaseCustomProp.FrameBeforeAction);
            // SchemaBindManager.SpecularEnabled is not reset here and keeps the value Init chose.
            setupData.simulator = null;
        }
    }
}
