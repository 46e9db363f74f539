/*
 * Layer names for the ball and for the slot machine lever and button, as exact strings.
 */
namespace StaticConf {
    public static class InputManager {
        public const string BallLayerName = "Ball";
        public const string SlotMachineLeverLayerName = "SlotMachineLever";
        public const string SlotMachineButtonLayerName = "SlotMachineButton";
    }
}
