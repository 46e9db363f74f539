/*
 * Minimum and maximum speed constants for animation, 4 and 14.
 */
namespace StaticConf
{
    public static class AnimationTimingAndConstant
    {
        public const float MaxSpeed = 14.0f;
        public const float MinSpeed = 4.0f;
    }
}
