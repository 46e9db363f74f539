/*
 * Drives the dribbling mini-game as four batch programs: dribbling setup and run, the follow-up
 * shot, cleanup after a failed dribble, and the post-game after the shot. ConfigureBatchPrograms
 * registers the programs and hooks the dribbling director, whose success starts the shot program
 * and whose intercept starts the dribbling cleanup. The end of either post-game program ends the
 * action, and an end condition during the shot program jumps to the shot post-game.
 */
using UnityEngine;

public class DribblingQTE : ActionShoot {

    /// <summary>
    /// Program IDs handed to AddProgram and also used as positions into GetOrderedProgramsID
    /// whenever a program is run or compared.
    /// </summary>
    private const int _PROGRAM_MINIGAME_DRIBBLING = 0;
    private const int _PROGRAM_MINIGAME_SHOT = 1;
    private const int _PROGRAM_POSTGAME_DRIBBLING = 2;
    private const int _PROGRAM_POSTGAME_SHOT = 3;

    public DribblingQTE() : base(StaticConf.ActionHandlers.DribblingQTE) { }

    public static DribblingQTE Create() {
        return new DribblingQTE();
    }

    public override void ConfigureBatchPrograms() {

        batchPrograms.AddProgram(_PROGRAM_MINIGAME_DRIBBLING);
        batchPrograms.AddProgram(_PROGRAM_MINIGAME_SHOT);
        batchPrograms.AddProgram(_PROGRAM_POSTGAME_DRIBBLING);
        batchPrograms.AddProgram(_PROGRAM_POSTGAME_SHOT);

        // Only the setup batches get an init callback, which copies schema data from inOutParam
        // into their parameters.
        batchPrograms.AddBatch(_PROGRAM_MINIGAME_DRIBBLING, StaticConf.BatchID.InitGame);
        batchPrograms.AddBatch(_PROGRAM_MINIGAME_DRIBBLING, StaticConf.BatchID.SetupDribblingQTEEnvironment, InitBatch_SetupEnvironment);
        batchPrograms.AddBatch(_PROGRAM_MINIGAME_DRIBBLING, StaticConf.BatchID.SetupDribblingQTE, InitBatch_Dribbling);
        batchPrograms.AddBatch(_PROGRAM_MINIGAME_DRIBBLING, StaticConf.BatchID.DribblingQTE);
        
        batchPrograms.AddBatch(_PROGRAM_POSTGAME_DRIBBLING, StaticConf.BatchID.CleanDribblingQTEEnvironment);
        
        batchPrograms.AddBatch(_PROGRAM_MINIGAME_SHOT, StaticConf.BatchID.SetupDribblingShotEnvironment, InitBatch_SetupEnvironmentShot);
        batchPrograms.AddBatch(_PROGRAM_MINIGAME_SHOT, StaticConf.BatchID.SetupRegularShootDribbling, InitBatch_Shot);
        batchPrograms.AddBatch(_PROGRAM_MINIGAME_SHOT, StaticConf.BatchID.DribblingShootBatch);
        
        batchPrograms.AddBatch(_PROGRAM_POSTGAME_SHOT, StaticConf.BatchID.PostGame);
        batchPrograms.AddBatch(_PROGRAM_POSTGAME_SHOT, StaticConf.BatchID.CleanEnvironment);

        // Replaces any callbacks the director already had; the director invokes them without null
        // checks when a dribble completes or is intercepted.
        DribblingDirector dribblingDirector = GameplayComponents.Instance.GetObjectComponent<DribblingDirector>(StaticConf.GameComponentsID.DribblingDirector);
        dribblingDirector.OnDribblingOccur = OnDribblingSuccess;
        dribblingDirector.OnInterceptOccur = OnDribblingFailed;

        interruptProgramIndex = _PROGRAM_POSTGAME_SHOT;
    }

    public override void DisposeBatchPrograms() { }

    public override void InterruptAction(System.Action<BaseActionParam> actionCallback, BaseActionParam inOutParam) {
        Debug.Log("Mi stai chiamando interrupt PD");
    }

    /// <summary>
    /// The cast throws if the batch holds another parameter type. The shot variants also copy
    /// schemaLogicType, which the dribbling ones leave unset.
    /// </summary>
    private void InitBatch_SetupEnvironmentShot(BaseCommandsBatch batch) {
        SetupEnvironmentParam param = (SetupEnvironmentParam)batch.parameters;
        param.schemaLoadInfo = inOutParam.schemaLoadInfo;
        param.schemaType = inOutParam.schemaBindInfo.schemaType;
        param.schemaLogicType = inOutParam.schemaBindInfo.schemaLogicType;
    }

    private void InitBatch_SetupEnvironment(BaseCommandsBatch batch) {
        SetupEnvironmentParam param = (SetupEnvironmentParam)batch.parameters;
        param.schemaLoadInfo = inOutParam.schemaLoadInfo;
        param.schemaType = inOutParam.schemaBindInfo.schemaType;
    }

    private void InitBatch_Dribbling(BaseCommandsBatch batch) {
        ShootParam param = (ShootParam)batch.parameters;
        param.schemaLoadInfo = inOutParam.schemaLoadInfo;
        param.schemaType = inOutParam.schemaBindInfo.schemaType;
    }

    private void InitBatch_Shot(BaseCommandsBatch batch) {
        ShootParam param = (ShootParam)batch.parameters;
        param.schemaLoadInfo = inOutParam.schemaLoadInfo;
        param.schemaType = inOutParam.schemaBindInfo.schemaType;
        param.schemaLogicType = inOutParam.schemaBindInfo.schemaLogicType;
    }

    public override void StartingAction() {
        FSM.Instance.ChangeState("action");
    }

    public override void EndingAction() {
        FSM.Instance.ChangeState("commentary");
    }

    /// <summary>
    /// Both cleanup programs are terminal: whichever one ends, the action ends.
    /// </summary>
    protected override void OnSchedulerProgramEnd(int programId) {
        if(programId == batchPrograms.GetOrderedProgramsID()[_PROGRAM_POSTGAME_DRIBBLING] || programId == batchPrograms.GetOrderedProgramsID()[_PROGRAM_POSTGAME_SHOT])
            EndAction();
    }

    /// <summary>
    /// Called when the director's SUCCESS_CONTINUE phase finishes; clears game-event notifications
    /// and the end-condition flag, then starts the shot program.
    /// </summary>
    private void OnDribblingSuccess() {
        footballGameEvents.ResetNotificationCounter();
        endConditionReceived = false;
        batchPrograms.RunProgram(batchPrograms.GetOrderedProgramsID()[_PROGRAM_MINIGAME_SHOT], scheduler);
    }

    private void OnRestartDribbling() {
        footballGameEvents.ResetNotificationCounter();
        endConditionReceived = false;
        batchPrograms.RunProgram(batchPrograms.GetOrderedProgramsID()[_PROGRAM_MINIGAME_DRIBBLING], scheduler);
    }

    /// <summary>
    /// Called when the director's FALL phase finishes; the cleanup program then ends the action
    /// through OnSchedulerProgramEnd.
    /// </summary>
    private void OnDribblingFailed() {
        batchPrograms.RunProgram(batchPrograms.GetOrderedProgramsID()[_PROGRAM_POSTGAME_DRIBBLING], scheduler);
    }

    /// <summary>
    /// A batch still in progress is flushed first; only during the shot program does the end
    /// condition start the shot post-game.
    /// </summary>
    protected override void EndConditionReceived() {
        if(scheduler.IsProcessingCommand())
            scheduler.FlushCurrentBatch(true);

        if(batchPrograms.CurrentProgram == batchPrograms.GetOrderedProgramsID()[_PROGRAM_MINIGAME_SHOT])
            batchPrograms.RunProgram(batchPrograms.GetOrderedProgramsID()[_PROGRAM_POSTGAME_SHOT], scheduler);
    }

}
