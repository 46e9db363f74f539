/*
 * String names for command parameters; Noop shares its "Noop" value with the command and batch
 * names.
 */
namespace StaticConf {
    public static class CommandsParamNames {
        public const string Shoot = "Shoot";
        public const string Simulation = "Simulation";
        public const string Schema = "Schema";
        public const string Noop = "Noop";
    }
}
