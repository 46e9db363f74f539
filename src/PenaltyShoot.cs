
// Executes the players penalty kick: the regular shot set-up, then the penalty shot batch.
public class PenaltyShoot : ActionShoot
{
	/// <summary>
	/// Program indexes. ConfigureBatchPrograms registers these and then adds batches under the same
	/// values.
	/// </summary>
	const int _PROGRAM_MINIGAME	= 0;
	const int _PROGRAM_POSTGAME	= 1;
	
	public PenaltyShoot() : base(StaticConf.ActionHandlers.PenaltyShoot)
	{
	}
	
	public static PenaltyShoot Create()
	{
		return new PenaltyShoot();
	}

	public override void ConfigureBatchPrograms()
	{
		batchPrograms.AddProgram(_PROGRAM_MINIGAME);
		batchPrograms.AddProgram(_PROGRAM_POSTGAME);

		// Batches are added in order: init, environment set-up, regular shot set-up, then the
		// penalty shot. The two set-ups get an init callback that fills their parameters.
		batchPrograms.AddBatch(_PROGRAM_MINIGAME, 	StaticConf.BatchID.InitGame					);
		batchPrograms.AddBatch(_PROGRAM_MINIGAME, 	StaticConf.BatchID.SetupEnvironment, 		InitBatch_SetupEnvironment		);
		batchPrograms.AddBatch(_PROGRAM_MINIGAME, 	StaticConf.BatchID.SetupRegularShoot, 		InitBatch_Shoot					);
		batchPrograms.AddBatch(_PROGRAM_MINIGAME, 	StaticConf.BatchID.PenaltyShoot				);
		
		batchPrograms.AddBatch(_PROGRAM_POSTGAME, 	StaticConf.BatchID.PostGame					);
		batchPrograms.AddBatch(_PROGRAM_POSTGAME, 	StaticConf.BatchID.Replay					);
		batchPrograms.AddBatch(_PROGRAM_POSTGAME, 	StaticConf.BatchID.CleanEnvironment			);

		// The postgame program's index, 1, is handed to the base as interruptProgramIndex.
		interruptProgramIndex = _PROGRAM_POSTGAME;
	}

	public override void DisposeBatchPrograms()
	{
	}
	
	void InitBatch_SetupEnvironment(BaseCommandsBatch batch)
	{
		// The cast throws InvalidCastException if the batch carries another parameter type.
		SetupEnvironmentParam p = (SetupEnvironmentParam)batch.parameters;
		
		// Copies the schema load info and the bound schema and logic types from inOutParam.
		// InitBatch_Shoot copies the same three values into ShootParam.
		p.schemaLoadInfo = inOutParam.schemaLoadInfo;
		p.schemaType = inOutParam.schemaBindInfo.schemaType;
		p.schemaLogicType = inOutParam.schemaBindInfo.schemaLogicType;
	}

	void InitBatch_Shoot(BaseCommandsBatch batch)
	{
		ShootParam p = (ShootParam)batch.parameters;
		
		p.schemaLoadInfo = inOutParam.schemaLoadInfo;
		p.schemaType = inOutParam.schemaBindInfo.schemaType;
		p.schemaLogicType = inOutParam.schemaBindInfo.schemaLogicType;
	}

	/// <summary>
	/// Switches the FSM to "action" here, and EndingAction switches it to "commentary".
	/// </summary>
	public override void StartingAction()
	{
		FSM.Instance.ChangeState("action");
	}

	public override void EndingAction()
	{
		FSM.Instance.ChangeState("commentary");
	}
}
