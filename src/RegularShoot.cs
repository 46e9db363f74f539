
// Executes the players action - goal kick - (standing ball of flying ball).
public class RegularShoot : ActionShoot
{
	/// <summary>
	/// Program indices: the minigame program sets up and plays the shot; the postgame program runs
	/// post-game, replay and cleanup.
	/// </summary>
	const int _PROGRAM_MINIGAME	= 0;
	const int _PROGRAM_POSTGAME	= 1;
	
	public RegularShoot() : base(StaticConf.ActionHandlers.RegularShoot)
	{
	}
	
	public static RegularShoot Create()
	{
		return new RegularShoot();
	}

	/// <summary>
	/// Only the two setup batches get init callbacks, which copy the schema load info, type and
	/// logic type from inOutParam into their parameters.
	/// </summary>
	public override void ConfigureBatchPrograms()
	{
		batchPrograms.AddProgram(_PROGRAM_MINIGAME);
		batchPrograms.AddProgram(_PROGRAM_POSTGAME);

		batchPrograms.AddBatch(_PROGRAM_MINIGAME, 	StaticConf.BatchID.InitGame					);
		batchPrograms.AddBatch(_PROGRAM_MINIGAME, 	StaticConf.BatchID.SetupEnvironment, 		InitBatch_SetupEnvironment		);
		batchPrograms.AddBatch(_PROGRAM_MINIGAME, 	StaticConf.BatchID.SetupRegularShoot, 		InitBatch_Shoot					);
		batchPrograms.AddBatch(_PROGRAM_MINIGAME, 	StaticConf.BatchID.RegularShoot				);
		
		batchPrograms.AddBatch(_PROGRAM_POSTGAME, 	StaticConf.BatchID.PostGame					);
		batchPrograms.AddBatch(_PROGRAM_POSTGAME, 	StaticConf.BatchID.Replay					);
		batchPrograms.AddBatch(_PROGRAM_POSTGAME, 	StaticConf.BatchID.CleanEnvironment			);

		interruptProgramIndex = _PROGRAM_POSTGAME;
	}

	public override void DisposeBatchPrograms()
	{
	}
	
	void InitBatch_SetupEnvironment(BaseCommandsBatch batch)
	{
		// The cast expects the batch parameters to be a SetupEnvironmentParam; any other type
		// throws InvalidCastException.
		SetupEnvironmentParam p = (SetupEnvironmentParam)batch.parameters;
		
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
	/// Moves the global state machine to "action" when the shot starts; EndingAction moves it to
	/// "commentary".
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
