/*
 * Tackle quick-time-event action built on ActionShoot. A minigame program initializes the game,
 * sets up the tackle environment and the tackle, then runs it. A postgame program runs the
 * post-game batch and cleans the environment. Entering the action switches the FSM to action, and
 * leaving it switches to commentary.
 */
using StaticConf;

public class TackleQTE : ActionShoot
{
    private const int _PROGRAM_MINIGAME = 0;
    private const int _PROGRAM_POSTGAME = 1;

    public TackleQTE() :
    base(ActionHandlers.TackleQTE)
    {
    }

    public static TackleQTE Create()
    {
        return new TackleQTE();
    }

    public override void ConfigureBatchPrograms()
    {
        batchPrograms.AddProgram(_PROGRAM_MINIGAME);
        batchPrograms.AddProgram(_PROGRAM_POSTGAME);

        batchPrograms.AddBatch(_PROGRAM_MINIGAME, BatchID.InitGame, null);
        batchPrograms.AddBatch(_PROGRAM_MINIGAME, BatchID.SetupTackleQTEEnvironment, InitBatch_SetupEnvironment);
        batchPrograms.AddBatch(_PROGRAM_MINIGAME, BatchID.SetupTackleQTE, InitBatch_Shoot);
        batchPrograms.AddBatch(_PROGRAM_MINIGAME, BatchID.TackleQTE, null);

        batchPrograms.AddBatch(_PROGRAM_POSTGAME, BatchID.PostGame, null);
        batchPrograms.AddBatch(_PROGRAM_POSTGAME, BatchID.CleanTackleQTEEnvironment, null);

        // The postgame program is the one marked for interruptions.
        interruptProgramIndex = _PROGRAM_POSTGAME;
    }

    public override void DisposeBatchPrograms()
    {
    }

    private void InitBatch_SetupEnvironment(BaseCommandsBatch batch)
    {
        // Both initializers copy the schema load info and schema type from inOutParam into the
        // batch parameters; the cast throws if the batch carries another parameter type.
        var param = (SetupEnvironmentParam)batch.parameters;
        param.schemaLoadInfo = inOutParam.schemaLoadInfo;
        param.schemaType = inOutParam.schemaBindInfo.schemaType;
    }

    private void InitBatch_Shoot(BaseCommandsBatch batch)
    {
        var param = (ShootParam)batch.parameters;
        param.schemaLoadInfo = inOutParam.schemaLoadInfo;
        param.schemaType = inOutParam.schemaBindInfo.schemaType;
    }

    public override void StartingAction()
    {
        FSM.Instance.ChangeState("action");
    }

    public override void EndingAction()
    {
        FSM.Instance.ChangeState("commentary");
    }
}
