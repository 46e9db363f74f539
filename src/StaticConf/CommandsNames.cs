/*
 * String names for game, schema and simulation commands, where each value repeats its constant
 * name exactly, so the name found in data is also the name to search for in code.
 */
namespace StaticConf {
    public static class CommandsNames {
        // Game Commands
        public const string SelectDirection = "SelectDirection";
        public const string StartMinigame = "StartMinigame";
        public const string DetectTouch = "DetectTouch";
        public const string CalculateShoot = "CalculateShoot";
        public const string ApplyForces = "ApplyForces";

        // Schema Commands
        // load and instantiate serialized schemas
        public const string SchemaLoaderCommand = "SchemaLoaderCommand";
        public const string SchemaInstantiateCommand = "SchemaInstantiateCommand";
        public const string EndGame = "EndGame";
        // disable and dispose existent schemas
        public const string SchemaClearCommand = "SchemaClearCommand";

        public const string SelectBallTargetCommand = "SelectBallTargetCommand";
        public const string CheckBallPositionCommand = "CheckBallPositionCommand";
        public const string FlushBufferCommand = "FlushBufferCommand";

        /// <summary>
        /// These simulation names carry a Command suffix, so SimulationBeginCommand differs from
        /// CommandBatchName.SimulationBegin and a batch name never equals a command name; load and
        /// init have no batch counterpart.
        /// </summary>
        public const string SimulationLoadCommand = "SimulationLoadCommand";
        public const string SimulationInitCommand = "SimulationInitCommand";
        public const string SimulationBeginCommand = "SimulationBeginCommand";
        public const string SimulationRunCommand = "SimulationRunCommand";
        public const string SimulationEndCommand = "SimulationEndCommand";

        public const string StartSchema = "StartSchema";
        /// <summary>
        /// Same "Noop" string as CommandBatchName.NOOP and CommandsParamNames.Noop.
        /// </summary>
        public const string Noop = "Noop";
    }
}
