/*
 * Builds the lookup tables that map configuration IDs to creation methods. There are four:
 * gameplay commands keyed by CommandsID, command parameters keyed by CommandParamID, action
 * handlers keyed by int constants, and training setups keyed by int constants. Each GetFactory
 * call creates and fills a new ObjectFactory, so two calls give two independent tables and each
 * call repeats all the registrations. Callers look up an ID in the returned table to get the
 * matching creator.
 */
using StaticConf;

namespace Factories
{
	public static class Commands
	{
		/// <summary>
		/// Registers the creators for gameplay commands. Some IDs share one creator, so the ID does
		/// not always choose a distinct class.
		/// </summary>
		public static ObjectFactory<CommandsID, BaseCommand> GetFactory ()
		{
			ObjectFactory<CommandsID, BaseCommand> factory = new ObjectFactory<CommandsID, BaseCommand> ();
			factory.Register (CommandsID.SetupStadium, SetupStadiumCommand.Create);
			factory.Register (CommandsID.SetupSchema, SetupSchemaCommand.Create);
			factory.Register (CommandsID.SetCameraMode, SetCameraModeCommand.Create);
			factory.Register (CommandsID.EnableTimeout, EnableTimeoutCommand.Create);
			factory.Register (CommandsID.ShootDirectionInput, ShootDirectionInputCommand.Create);
			factory.Register (CommandsID.BallEntrance, BallEntranceCommand.Create);
			factory.Register (CommandsID.ShootTouchInput, ShootTouchInputCommand.Create);			
			factory.Register (CommandsID.ShootBall, ShootBallCommand.Create);
			factory.Register (CommandsID.WaitComponents, WaitComponentsCommand.Create);
			factory.Register (CommandsID.CleanSchema, CleanSchemaCommand.Create);
			factory.Register (CommandsID.CleanTackleQTE, CleanTackleQTECommand.Create);
			factory.Register (CommandsID.StopBall, StopBallCommand.Create);

			factory.Register (CommandsID.StopAI, StopAICommand.Create);
			factory.Register (CommandsID.StopAIAnimationsTimeline, StopAIAnimationsTimelineCommand.Create);


			factory.Register (CommandsID.SetupGameAction, SetupGameActionCommand.Create);
			factory.Register (CommandsID.StartActionMonitor, StartActionMonitorCommand.Create);
			factory.Register (CommandsID.StopActionMonitor, StopActionMonitorCommand.Create);
			// Shooting parameters have separate creators for regular and training setup, and
			// tackle QTE parameters have their own.
			factory.Register (CommandsID.SetupShootParams, SetupShootParam.Create);
			factory.Register (CommandsID.SetupTrainingShootParams, SetupTrainingShootParam.Create);
			factory.Register (CommandsID.SetupTackleQTEParams, SetupTackleQTEParam.Create);
			factory.Register (CommandsID.InitialSituationAICommand, InitialSituationAICommand.Create);
			factory.Register (CommandsID.AnalizeReplay, AnalizeReplayCommand.Create);

			factory.Register (CommandsID.ActionBeforeKickAICommand, ActionBeforeKickAICommand.Create);
			factory.Register (CommandsID.SetupTrainingStart, SetupTrainingStartCommand.Create);
			factory.Register (CommandsID.ResetManagedObject, ResetManagedObjectsCommand.Create);
			factory.Register (CommandsID.ResetTrainSetup, ResetTrainSetupCommand.Create);
			
			factory.Register (CommandsID.SetTrainingCameraActionView, SetTrainingCameraActionViewCommand.Create);
			// WaitForTrainingInput and StopBallController, registered just below, both map to
			// WaitForInputCommand.Create, so both IDs yield the same command type.
			factory.Register (CommandsID.WaitForTrainingInput, WaitForInputCommand.Create);

			factory.Register (CommandsID.StopBallController, WaitForInputCommand.Create);		
			factory.Register (CommandsID.SetCameraKickView, SetCameraKickViewCommand.Create);
			// BallHighlighterActivate and BallHighlighterDeactivate share
			// CameraButtonActivateCommand.Create, so the class alone does not tell the two IDs
			// apart.
			factory.Register (CommandsID.BallHighlighterActivate, CameraButtonActivateCommand.Create);
			factory.Register (CommandsID.BallHighlighterDeactivate, CameraButtonActivateCommand.Create);

			factory.Register (CommandsID.CleanStuffForRetry, CleanStuffForRetryCommand.Create);
			factory.Register (CommandsID.SetTackleQTECamera, SetTackleQTECameraCommand.Create);
			factory.Register (CommandsID.StartTackleQTEAnimation, StartTackleQTEAnimationCommand.Create);
			factory.Register (CommandsID.SetupTrainingReplayableObjects, SetupTrainingReplayableObjectsCommand.Create);
			factory.Register (CommandsID.BeginEvent, BeginEventCommand.Create);
			factory.Register (CommandsID.ResetActionMonitor, ResetActionMonitorCommand.Create);
			return factory;
		}
	}

	public static class CommandsParam
	{
		/// <summary>
		/// Builds the table of parameter-object creators, kept apart from the commands and keyed by
		/// CommandParamID, with five kinds registered.
		/// </summary>
		public static ObjectFactory<CommandParamID,BaseCommandParam> GetFactory() 
		{
			ObjectFactory<CommandParamID, BaseCommandParam> factory = new ObjectFactory<CommandParamID, BaseCommandParam> ();
			factory.Register (CommandParamID.SetupEnvironment, SetupEnvironmentParam.Create);
			factory.Register (CommandParamID.Shoot, ShootParam.Create);			
			factory.Register (CommandParamID.TackleQTE, TackleQTEParam.Create);
			factory.Register (CommandParamID.Minigame, MinigameParam.Create);
			factory.Register (CommandParamID.ShootTouchInput, ShootTouchInputParam.Create);
			return factory;
		}
	}

    public static class ActionHandler
	{
		/// <summary>
		/// Builds the table of action-handler creators keyed by the int constants in
		/// StaticConf.ActionHandlers. Shooting, QTE, human and CPU handlers each get their own
		/// creator.
		/// </summary>
		public static ObjectFactory<int, BaseActionHandler> GetFactory() 
		{
			ObjectFactory<int, BaseActionHandler> factory = new ObjectFactory<int, BaseActionHandler>();
			factory.Register(StaticConf.ActionHandlers.ActionCPU, ActionCPU.Create);
			factory.Register(StaticConf.ActionHandlers.ActionHuman, ActionHuman.Create);
			factory.Register(StaticConf.ActionHandlers.RegularShoot, RegularShoot.Create);
			factory.Register(StaticConf.ActionHandlers.PenaltyShoot, PenaltyShoot.Create);
			factory.Register(StaticConf.ActionHandlers.TrainingShoot, TrainingShoot.Create);
			factory.Register(StaticConf.ActionHandlers.TackleQTE, TackleQTE.Create);
			factory.Register(StaticConf.ActionHandlers.InterceptQTE, InterceptQTE.Create);
			factory.Register(StaticConf.ActionHandlers.TutorialShoot, TutorialShoot.Create);
			factory.Register(StaticConf.ActionHandlers.ChallengeTrainingShoot, ChallengeTrainingShoot.Create);
			factory.Register(StaticConf.ActionHandlers.DribblingQTE, DribblingQTE.Create);


			return factory;
		}
	}
	
	public static class TrainingsSetups
	{
		/// <summary>
		/// Builds the table of training-setup creators keyed by StaticConf.Training.SetupsNames.
		/// The Crossboard name maps to CrossbarTrainingSetup.
		/// </summary>
		public static ObjectFactory<int,InGameTrainingSetup> GetFactory() 
		{
			ObjectFactory<int, InGameTrainingSetup> factory = new ObjectFactory<int, InGameTrainingSetup>();
			factory.Register(StaticConf.Training.SetupsNames.Dummy, DummyTrainingSetup.Create);
			factory.Register(StaticConf.Training.SetupsNames.Standard, StandardTrainingSetup.Create);
			factory.Register(StaticConf.Training.SetupsNames.Basket, BasketTrainingSetup.Create);
			factory.Register(StaticConf.Training.SetupsNames.Crossboard, CrossbarTrainingSetup.Create);
			factory.Register(StaticConf.Training.SetupsNames.Power, PowerTrainingSetup.Create);
			factory.Register(StaticConf.Training.SetupsNames.Control, ControlTrainingSetup.Create);
			return factory;
		}
	}
}
