/*
 * Enums for animation direction, movement direction, playback state and animation manager state.
 */
namespace UIAnimations {
    public enum ANIMATION_DIRECTION { FORWARD, REVERSE, DEFAULT };
    public enum ANIMATION_MOVEMENT_DIRECTION { LEFT_TO_RIGHT, RIGHT_TO_LEFT, UP_TO_DOWN, DOWN_TO_UP};

    public enum ANIMATION_STATES{PAUSE, PLAY, FINISHED };
    /// <summary>
    /// Internal, so only its own assembly can use it.
    /// </summary>
    internal enum ANIMATION_MANAGER_STATE{ANIMATION_STATE_INITIAL, ANIMATION_STATE_SIMULTANEOUS, ANIMATION_STATE_SEQUENTIAL, ANIMATION_STATE_FINISHED};
}
