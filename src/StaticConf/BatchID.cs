/*
 * Names each batch by an enum value assigned from 0 in declaration order, so SetupEnvironment is
 * 0, InitGame is 26 and SetupIterceptQTEBatch is 31.
 */
namespace StaticConf {
    public enum BatchID {
        SetupEnvironment,
        SetupTrainingEnvironment,
        SetupTackleQTEEnvironment,
        SetupRegularShoot,
        SetupTrainingShoot,
        SetupTackleQTE,
        RegularShoot,
        PenaltyShoot,
        TrainingShoot,
        TackleQTE,
        CleanEnvironment,
        CleanTrainingEnvironment,
        CleanTackleQTEEnvironment,
        PostGame,
        Replay,
        SetupChallengeTrainingShoot,
        ChallengeTrainingShoot,
        SetupDribblingQTEEnvironment,
        SetupDribblingQTE,
        DribblingQTE,
        CleanDribblingQTEEnvironment,
        WonChampsCutScene,
        SetupDribblingShotEnvironment,
        SetupChallengeTrainingEnvironment,
        CleanChallengeTrainingEnvironment,
        SetupRegularShootDribbling,
        InitGame,
        DribblingShootBatch,
        CleanInterceptQTEEnvironmentBatch,
        SetupInterceptQTEEnvironmentBatch,
        InterceptQTEBatch,
        /// <summary>
        /// Add new members after this one, because inserting or reordering shifts the values of all
        /// later members and changes any value already stored or compared as a number.
        /// </summary>
        SetupIterceptQTEBatch,
    }
}
