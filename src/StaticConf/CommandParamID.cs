/*
 * Command parameter kinds, numbered from an explicit 0 through DribblingQTE at 6.
 */
namespace StaticConf {
    public enum CommandParamID {
        SetupEnvironment = 0,
        Shoot,
        TackleQTE,
        Training,
        Minigame,
        ShootTouchInput,
        DribblingQTE,
    }
}
