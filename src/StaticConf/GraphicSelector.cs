/*
 * Scale factors for selector graphics: 0.1 for mates, 0.3 for training.
 */
namespace StaticConf {

    public static class GraphicSelector {
        public const float mateSelectorScale = 0.1f;
        public const float trainingSelectorScale = 0.3f;
    }
}
