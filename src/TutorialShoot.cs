/*
 * Single-shot tutorial action built on ActionShoot. A minigame program initializes the game, sets
 * up the environment and a regular shot, then plays it. A postgame program runs the post-game
 * batch and cleans the environment, and it is also the interrupt target. Starting switches the FSM
 * to action; EndingAction is empty, so the FSM state is not changed on ending.
 */
using StaticConf;

public class TutorialShoot : ActionShoot
{
    private const int _PROGRAM_MINIGAME = 0;
    private const int _PROGRAM_POSTGAME = 1;

    public TutorialShoot() :
    base(ActionHandlers.TutorialShoot)
    {
    }

    public static TutorialShoot Create()
    {
        return new TutorialShoot();
    }

    public override void ConfigureBatchPrograms()
    {
        batchPrograms.AddProgram(_PROGRAM_MINIGAME);
        batchPrograms.AddProgram(_PROGRAM_POSTGAME);

        batchPrograms.AddBatch(_PROGRAM_MINIGAME, BatchID.InitGame, null);
        batchPrograms.AddBatch(_PROGRAM_MINIGAME, BatchID.SetupEnvironment, InitBatch_SetupEnvironment);
        batchPrograms.AddBatch(_PROGRAM_MINIGAME, BatchID.SetupRegularShoot, InitBatch_Shoot);
        batchPrograms.AddBatch(_PROGRAM_MINIGAME, BatchID.RegularShoot, null);

        batchPrograms.AddBatch(_PROGRAM_POSTGAME, BatchID.PostGame, null);
        batchPrograms.AddBatch(_PROGRAM_POSTGAME, BatchID.CleanEnvironment, null);

        interruptProgramIndex = _PROGRAM_POSTGAME;
    }

    public override void DisposeBatchPrograms()
    {
    }

    /// <summary>
    /// Both initializers copy load info, schema type and schema logic type from inOutParam into the
    /// batch parameters, which must be of the cast type or the cast throws.
    /// </summary>
    private void InitBatch_SetupEnvironment(BaseCommandsBatch batch)
    {
        var param = (SetupEnvironmentParam)batch.parameters;
        param.schemaLoadInfo = inOutParam.schemaLoadInfo;
        param.schemaType = inOutParam.schemaBindInfo.schemaType;
        param.schemaLogicType = inOutParam.schemaBindInfo.schemaLogicType;
    }

    private void InitBatch_Shoot(BaseCommandsBatch batch)
    {
        var param = (ShootParam)batch.parameters;
        param.schemaLoadInfo = inOutParam.schemaLoadInfo;
        param.schemaType = inOutParam.schemaBindInfo.schemaType;
        param.schemaLogicType = inOutParam.schemaBindInfo.schemaLogicType;
    }

    public override void StartingAction()
    {
        FSM.Instance.ChangeState("action");
    }

    public override void EndingAction()
    {
    }
}
