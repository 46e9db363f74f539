/*
 * Runs one challenge-training shot as five command programs in a row: one-time environment setup,
 * per-shot setup, the minigame, post-game and cleanup. ConfigureBatchPrograms registers the
 * programs and their batches, and the two InitBatch methods copy schema data from inOutParam into
 * the parameters of the setup batches. OnSchedulerProgramEnd starts each next program when the one
 * before it finishes. The minigame program does not chain on by itself: only EndConditionReceived
 * moves it on to post-game. The end of the cleanup program calls EndAction.
 */
using UnityEngine;
using UIMenu;

/**
	Programmi:
	0: setup_challengetraining
	1: setup_shoot
	2: main
	3: postgame
	4: clean
*/
public class ChallengeTrainingShoot : ActionShoot {

	//PRIVATE - MEMBER

	//PROGRAMMI DI COMANDI
	private const int _PROGRAM_ONETIMESETUP = 0;
	/// <summary>
	/// These constants are passed to AddProgram and also used as indexes into
	/// GetOrderedProgramsID(), so the values 0 to 4 must keep matching the order in which the
	/// programs are added.
	/// </summary>
	private const int _PROGRAM_ALLTIMESETUP = 1;
	private const int _PROGRAM_MINIGAME = 2;
	private const int _PROGRAM_POSTGAME = 3;
	private const int _PROGRAM_CLEANGAME = 4;

	public ChallengeTrainingShoot() : base(StaticConf.ActionHandlers.ChallengeTrainingShoot) {}
	public static ChallengeTrainingShoot Create()
	{
		return new ChallengeTrainingShoot();
	}

	//IMPLEMENTAZIONE UNITASK
	
	/**
	* Configura i programmi di comandi, e i rispettivi batch. Da overridare nel caso si voglia configurare una timeline diversa dal default ActionShoot
	*/
	public override void ConfigureBatchPrograms(){

		//Configura le fasi di ActionShoot
		batchPrograms.AddProgram(_PROGRAM_ONETIMESETUP);
		batchPrograms.AddProgram(_PROGRAM_ALLTIMESETUP);
		batchPrograms.AddProgram(_PROGRAM_MINIGAME);
		batchPrograms.AddProgram(_PROGRAM_POSTGAME);
		batchPrograms.AddProgram(_PROGRAM_CLEANGAME);

		//PROGRAM 0
		batchPrograms.AddBatch(_PROGRAM_ONETIMESETUP, StaticConf.BatchID.InitGame);
		// InitGame is added with no init callback; only the environment batch gets its parameters
		// filled, by InitBatch_SetupEnvironment.
		batchPrograms.AddBatch(_PROGRAM_ONETIMESETUP, StaticConf.BatchID.SetupChallengeTrainingEnvironment, InitBatch_SetupEnvironment);

		//PROGRAM 1
		batchPrograms.AddBatch(_PROGRAM_ALLTIMESETUP, StaticConf.BatchID.SetupChallengeTrainingShoot, InitBatch_Shoot);

		//PROGRAM 2
		batchPrograms.AddBatch(_PROGRAM_MINIGAME, StaticConf.BatchID.ChallengeTrainingShoot);

		//PROGRAM 3
		batchPrograms.AddBatch(_PROGRAM_POSTGAME, StaticConf.BatchID.PostGame); 

		//PROGRAM 4
		batchPrograms.AddBatch(_PROGRAM_CLEANGAME, StaticConf.BatchID.CleanChallengeTrainingEnvironment);

		interruptProgramIndex = _PROGRAM_CLEANGAME;
	}

	public override void DisposeBatchPrograms(){}


	//FUNZIONI PARAMETRI DI INIT DEI BATCH
	void InitBatch_SetupEnvironment(BaseCommandsBatch batch)
	{
		// The cast assumes this batch carries a SetupEnvironmentParam; any other parameter type
		// throws InvalidCastException here.
		SetupEnvironmentParam param = (SetupEnvironmentParam)batch.parameters;
		param.schemaLoadInfo = inOutParam.schemaLoadInfo;
		
		param.schemaType = inOutParam.schemaBindInfo.schemaType;
		param.schemaLogicType = inOutParam.schemaBindInfo.schemaLogicType;
	}

	void InitBatch_Shoot(BaseCommandsBatch batch)
	{
		// Same rule as above: the SetupChallengeTrainingShoot batch must carry a ShootParam or the
		// cast throws.
		ShootParam param = (ShootParam)batch.parameters;

		param.schemaType = inOutParam.schemaBindInfo.schemaType;
		param.schemaLogicType = inOutParam.schemaBindInfo.schemaLogicType;
	}

	public override void StartingAction()
	{
		FSM.Instance.ChangeState("action");
		// Locks the training info menu button for the length of the shot; it is unlocked when the
		// minigame program ends. The menu content is looked up by the hash code of its name.
		UIController.Menu.GetMenuContent<TrainingInfoMenuContent>("TrainingInfoMenuContent".GetHashCode()).LockButton = true;
	}

	public override void EndingAction()
	{
		// Puts the FSM back into the challenge-training running state once the action is over.
		FSM.Instance.ChangeState("challengeTraining_running");
	}

	//OVERRIDE - FUNZIONI SCHEDULER PRINCIPALE (INTERCETTA IL SEGNALE DI FINE PROGRAMMA)
	protected override void OnSchedulerProgramEnd(int programId)
	{
		// Each branch compares the finished ID with the ID stored at that program's position. The
		// resulting chain is 0 to 1 to 2, and separately 3 to 4; the end of the minigame program
		// starts nothing.
		if(programId == batchPrograms.GetOrderedProgramsID()[_PROGRAM_ONETIMESETUP])
		{
			batchPrograms.RunProgram(batchPrograms.GetOrderedProgramsID()[_PROGRAM_ALLTIMESETUP], scheduler);
		}
		else if(programId == batchPrograms.GetOrderedProgramsID()[_PROGRAM_ALLTIMESETUP])
		{
			batchPrograms.RunProgram(batchPrograms.GetOrderedProgramsID()[_PROGRAM_MINIGAME], scheduler);
		}
		else if(programId == batchPrograms.GetOrderedProgramsID()[_PROGRAM_MINIGAME])
		{
			// Unlocks the button locked in StartingAction. Post-game is not started here but from
			// EndConditionReceived.
			UIController.Menu.GetMenuContent<TrainingInfoMenuContent>("TrainingInfoMenuContent".GetHashCode()).LockButton = false;
		}
		else if(programId == batchPrograms.GetOrderedProgramsID()[_PROGRAM_POSTGAME])
		{
			batchPrograms.RunProgram(batchPrograms.GetOrderedProgramsID()[_PROGRAM_CLEANGAME], scheduler);
		}
		else if(programId == batchPrograms.GetOrderedProgramsID()[_PROGRAM_CLEANGAME])
		{
			// The action ends only after cleanup has finished, which in turn calls EndingAction.
			EndAction();
		}
	}

	/// <summary>
	/// An end condition during setup, post-game or cleanup is ignored, so only a running minigame
	/// can be cut short.
	/// </summary>
	protected override void EndConditionReceived() {
		//Solo nella fase del main program
		if(batchPrograms.CurrentProgram == batchPrograms.GetOrderedProgramsID()[_PROGRAM_MINIGAME])
		{		
			//Se sta ancora processando un comando, azzera tutto
			if(scheduler.IsProcessingCommand())
				scheduler.FlushCurrentBatch(true);

			// Post-game is started straight from here, not through OnSchedulerProgramEnd.
			batchPrograms.RunProgram(batchPrograms.GetOrderedProgramsID()[_PROGRAM_POSTGAME], scheduler);
		}
	}
}
