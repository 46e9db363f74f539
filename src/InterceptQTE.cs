/// <summary>
/// Drives the intercept action through three scheduler programs in order: setup, the minigame, then
/// post-game cleanup. When setup ends, the state machine switches to "action" and the minigame
/// starts. An end condition during the minigame flushes any running batch and starts post-game, and
/// the end of post-game finishes the action.
/// </summary>
public class InterceptQTE : ActionShoot
{
	private const int _PROGRAM_SETUP   = 0;
	private const int _PROGRAM_MINIGAME = 1;
	private const int _PROGRAM_POSTGAME = 2;
	
	public InterceptQTE () : base (StaticConf.ActionHandlers.InterceptQTE)
	{}
	
	public static InterceptQTE Create()
	{
		return new InterceptQTE();
	}
	
	public override void ConfigureBatchPrograms()
	{
		batchPrograms.AddProgram(_PROGRAM_SETUP);
		
		batchPrograms.AddProgram(_PROGRAM_MINIGAME);

		batchPrograms.AddProgram(_PROGRAM_POSTGAME);
		
		// The two callbacks copy the schema load info and schema type from inOutParam into their
		// batch's parameters.
		batchPrograms.AddBatch(_PROGRAM_SETUP, StaticConf.BatchID.InitGame, null);
		batchPrograms.AddBatch(_PROGRAM_SETUP, StaticConf.BatchID.SetupInterceptQTEEnvironmentBatch, InitBatch_SetupEnvironment);
		batchPrograms.AddBatch(_PROGRAM_SETUP, StaticConf.BatchID.SetupIterceptQTEBatch, InitBatch_Shoot);

		batchPrograms.AddBatch(_PROGRAM_MINIGAME, StaticConf.BatchID.InterceptQTEBatch, null);
		
		batchPrograms.AddBatch(_PROGRAM_POSTGAME, StaticConf.BatchID.PostGame, null);
		batchPrograms.AddBatch(_PROGRAM_POSTGAME, StaticConf.BatchID.CleanInterceptQTEEnvironmentBatch, null);
		
		interruptProgramIndex = _PROGRAM_POSTGAME;
	}
	
	public override void DisposeBatchPrograms()
	{

	}
	
	protected override void OnSchedulerProgramEnd (int programId)
	{
		// The minigame's own end is not handled here; post-game starts from EndConditionReceived.
		switch (programId)
		{
		case _PROGRAM_SETUP:
			{
				FSM.Instance.ChangeState("action");
				batchPrograms.RunProgram(_PROGRAM_MINIGAME, scheduler);
				break;
			}
		case _PROGRAM_POSTGAME:
			{
				EndAction();
				break;
			}
		default:
			break;
		}
	}

	protected override void EndConditionReceived ()
	{
		// End conditions that arrive during setup or post-game are ignored.
		if(batchPrograms.CurrentProgram == _PROGRAM_MINIGAME)
		{
			if(scheduler.IsProcessingCommand())
				scheduler.FlushCurrentBatch(true);

			batchPrograms.RunProgram(_PROGRAM_POSTGAME, scheduler);
		}
	}
	
	#region Init batch implementations
	
	void InitBatch_SetupEnvironment (BaseCommandsBatch batch)
	{
		// The cast throws InvalidCastException if the batch carries another parameter type.
		SetupEnvironmentParam param = (SetupEnvironmentParam)batch.parameters;
		
		param.schemaLoadInfo 	= inOutParam.schemaLoadInfo;
		param.schemaType 		= inOutParam.schemaBindInfo.schemaType;
	}

	void InitBatch_Shoot (BaseCommandsBatch batch)
	{
		ShootParam param = (ShootParam)batch.parameters;
		
		param.schemaLoadInfo 	= inOutParam.schemaLoadInfo;
		param.schemaType 		= inOutParam.schemaBindInfo.schemaType;
	}
	
	#endregion
	
	#region ISoccerActionBehavior implementation
	public override void StartingAction ()
	{

	}
	
	public override void EndingAction ()
	{

	}
	#endregion
}
