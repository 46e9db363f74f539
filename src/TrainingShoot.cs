/*
 * Repeating training shot action. Five batch programs run as a chain driven by
 * OnSchedulerProgramEnd: a one-time environment setup, a per-round shoot setup, the minigame, a
 * post-game step and a final cleanup. After each post-game the round restarts from the shoot setup
 * until ScheduledEnhancedTraining reports both extra kicks and extra time complete; only then does
 * cleanup run and the action end. The training info menu button is locked while a round is
 * playing.
 */
using StaticConf;

public class TrainingShoot : ActionShoot
{
    private const int _PROGRAM_ONETIMESETUP = 0;
    private const int _PROGRAM_ALLTIMESETUP = 1;
    private const int _PROGRAM_MINIGAME = 2;
    private const int _PROGRAM_POSTGAME = 3;
    private const int _PROGRAM_CLEANGAME = 4;
    /// <summary>
    /// Delay in seconds before a new round starts, used when WaitUtils is available.
    /// </summary>
    private float waitRestartTime = 0.5f;

    public TrainingShoot() :
    base(ActionHandlers.TrainingShoot)
    {
    }

    public static TrainingShoot Create()
    {
        return new TrainingShoot();
    }

    public override void ConfigureBatchPrograms()
    {
        batchPrograms.AddProgram(_PROGRAM_ONETIMESETUP);
        batchPrograms.AddProgram(_PROGRAM_ALLTIMESETUP);
        batchPrograms.AddProgram(_PROGRAM_MINIGAME);
        batchPrograms.AddProgram(_PROGRAM_POSTGAME);
        batchPrograms.AddProgram(_PROGRAM_CLEANGAME);

        batchPrograms.AddBatch(_PROGRAM_ONETIMESETUP, BatchID.InitGame, null);
        batchPrograms.AddBatch(_PROGRAM_ONETIMESETUP, BatchID.SetupTrainingEnvironment, InitBatch_SetupEnvironment);

        batchPrograms.AddBatch(_PROGRAM_ALLTIMESETUP, BatchID.SetupTrainingShoot, InitBatch_Shoot);

        batchPrograms.AddBatch(_PROGRAM_MINIGAME, BatchID.TrainingShoot, null);

        batchPrograms.AddBatch(_PROGRAM_POSTGAME, BatchID.PostGame, null);
        batchPrograms.AddBatch(_PROGRAM_CLEANGAME, BatchID.CleanTrainingEnvironment, null);

        // Interruption goes to the cleanup program.
        interruptProgramIndex = _PROGRAM_CLEANGAME;
    }

    public override void DisposeBatchPrograms()
    {
    }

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
        param.schemaType = inOutParam.schemaBindInfo.schemaType;
        param.schemaLogicType = inOutParam.schemaBindInfo.schemaLogicType;
    }

    public override void StartingAction()
    {
        FSM.Instance.ChangeState("action");
        UIMenu.TrainingInfoMenuContent trainingInfoContent = UIController.Menu.GetMenuContent<UIMenu.TrainingInfoMenuContent>( "TrainingInfoMenuContent".GetHashCode() );
        trainingInfoContent.LockButton = true;
    }

    public override void EndingAction()
    {
        FSM.Instance.ChangeState("train_running");
    }

    /// <summary>
    /// Clears endConditionReceived and reruns the program at position 1, so each new round repeats
    /// the shoot setup and the minigame but not the one-time environment setup.
    /// </summary>
    private void Restart()
    {
        endConditionReceived = false;
        batchPrograms.RunProgram(batchPrograms.GetOrderedProgramsID()[1], scheduler);
    }

    protected override void OnSchedulerProgramEnd(int programId)
    {
        // Programs are matched by their position in GetOrderedProgramsID rather than by the
        // _PROGRAM constants. The chain runs from 0 to 1 to 2, and the end of 3 either restarts
        // the round or moves on to 4.
        if (programId == batchPrograms.GetOrderedProgramsID()[0])
        {
            batchPrograms.RunProgram(batchPrograms.GetOrderedProgramsID()[1], scheduler);
        }
        else if (programId == batchPrograms.GetOrderedProgramsID()[1])
        {
            batchPrograms.RunProgram(batchPrograms.GetOrderedProgramsID()[2], scheduler);
        }
        else if (programId == batchPrograms.GetOrderedProgramsID()[2])
        {
            UIMenu.TrainingInfoMenuContent trainingInfoContent = UIController.Menu.GetMenuContent<UIMenu.TrainingInfoMenuContent>( "TrainingInfoMenuContent".GetHashCode() );
            trainingInfoContent.LockButton = false;
        }
        else if (programId == batchPrograms.GetOrderedProgramsID()[3])
        {
            // For example, if extra kicks are done but extra time is not, the button is locked and
            // the round restarts after waitRestartTime; once both report complete, the cleanup
            // program runs instead.
            if (!ScheduledEnhancedTraining.Instance.ExtraKicksComplete() ||
                !ScheduledEnhancedTraining.Instance.ExtraTimeComplete())
            {
                UIMenu.TrainingInfoMenuContent trainingInfoContent = UIController.Menu.GetMenuContent<UIMenu.TrainingInfoMenuContent>( "TrainingInfoMenuContent".GetHashCode() );
                trainingInfoContent.LockButton = true;
                WaitUtils waitUtils = GameplayComponents.Instance.GetObjectComponent<WaitUtils>(GameComponentsID.WaitUtils);
                if (waitUtils != null)
                {
                    waitUtils.StartCoroutine(waitUtils.Wait(waitRestartTime, Restart));
                }
                else
                {
                    // Without a WaitUtils component the restart happens at once, with no delay.
                    Restart();
                }
            }
            else
            {
                batchPrograms.RunProgram(batchPrograms.GetOrderedProgramsID()[4], scheduler);
            }
        }
        else if (programId == batchPrograms.GetOrderedProgramsID()[4])
        {
            EndAction();
        }
    }

    protected override void EndConditionReceived()
    {
        // End conditions count only while the minigame program is current; any batch still
        // processing is flushed before the post-game program starts.
        if (batchPrograms.CurrentProgram == batchPrograms.GetOrderedProgramsID()[2])
        {
            if (scheduler.IsProcessingCommand())
            {
                scheduler.FlushCurrentBatch(true);
            }

            batchPrograms.RunProgram(batchPrograms.GetOrderedProgramsID()[3], scheduler);
        }
    }
}
