using FootballManagement;
using MatchDataConverter;
using MatchSimulator;
using SetupComponents;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The human's actions in a match: a phase of the main player runs the action its schema bind names,
// and the game event that ends the action goes back to the simulator as the phase's outcome.
public class ActionsTests : System.IDisposable
{
	static readonly int[] Services = { StaticConf.GameComponentsID.MatchData, StaticConf.GameComponentsID.ActionController, StaticConf.GameComponentsID.Scheduler,
		StaticConf.GameComponentsID.FootballGameEvents, StaticConf.GameComponentsID.WaitUtils, StaticConf.GameComponentsID.PostActionWait, StaticConf.GameComponentsID.ActionTimeout };
	GameSetupData setup = new GameSetupData();
	ActionController actions;
	FootballGameEvents events;
	int began;

	// The tutorial match as the tutorial game mode makes it, with the scene's services that the
	// shot actions look up and the handlers they are bound to.
	public ActionsTests()
	{
		ManagementGameInitializer.NewGame(0);
		ScheduledTutorial.Instance.ScheduleTutorial(0);
		FSM.Instance.Init();
		// The state machine from its first state, whichever one another test left: from intro the shot's
		// change to the action state, whose menus this scene has not, is refused.
		FSM.Instance.System.Init("intro", new FSMConsistencyCheck());
		Host.Frame();
		setup.matchData = DbToSimConverter.ConvertTutorialData(ScheduledTutorial.Instance.Tutorial);
		GameObject services = new GameObject("services");
		actions = services.AddComponent<ActionController>();
		services.AddComponent<CommandScheduler>().batchRepository = services.AddComponent<BatchRepository>();
		events = services.AddComponent<FootballGameEvents>();
		services.AddComponent<WaitUtils>();
		services.AddComponent<FakePostActionWait>();
		services.AddComponent<ActionTimeout>();
		// The registry as a new scene finds it: the last scene's configurator emptied it when it went.
		GameplayComponents.Instance.RemoveAll();
		foreach (int id in Services)
			GameplayComponents.Instance.AddComponent(id, id == StaticConf.GameComponentsID.MatchData ? setup.matchData : services);
		Host.Frame();

		GameSetupComponents scene = new GameSetupComponents();
		scene.actionController = actions;
		GameSetup steps = new GameSetup(setup, scene);
		steps.RegisterSetupComponent(Factories.SetupSequence.GetFactory().New(SimulatorSetup.ID));
		SimulatorConfiguration.Instance.Load();
		steps.InitAll();
		// The stadium's customization names its sub-schema folder; this stadium has none.
		SimulatorConfiguration.Instance.SetPhasesCustomProp(PhaseCustomProp.SchemaExtractSubSchema, string.Empty);
		actions.AddAction(StaticConf.ActionHandlers.TutorialShoot, TutorialShoot.Create());
		actions.AddAction(StaticConf.ActionHandlers.RegularShoot, RegularShoot.Create());
		actions.AddAction(StaticConf.ActionHandlers.TackleQTE, TackleQTE.Create());
		actions.OnActionBegin += (id, param) => began = id;
		setup.simulator.BeginSimulation();
	}

	public void Dispose()
	{
		foreach (int id in Services)
			GameplayComponents.Instance.RemoveComponent(id);
		ScheduledTutorial.Instance.ExitTutorial();
		ManagementGameInitializer.DeleteAllSaves(0);
		Host.Reset();
	}

	void Play()
	{
		setup.simulator.ContinueSimulation();
		for (int frame = 0; frame < 5 && began == 0; frame++)
			Host.Frame();
	}

	// The tutorial's program starts with a tutorial shot of the main player: its bind starts the
	// tutorial shot action, and the goal that ends it is the main player's team's goal.
	[Fact]
	public void TutorialMatchStartsWithTheMainPlayersShotAndItsGoalIsScored()
	{
		Play();
		Assert.Equal(StaticConf.ActionHandlers.TutorialShoot, began);

		events.NotifyEvent(GameEvent.Goal);
		SimulatorMatchData played = (SimulatorMatchData)setup.simulator.MatchData;
		Assert.Equal(1, played.TeamGoals[played.Team1]);
	}

	// The last chance the coach gives the main player is a shot of his: its bind starts the regular
	// shot, and the keeper's save that ends it gives the ball to the other team.
	[Fact]
	public void MainPlayersLastChanceShotRunsTheRegularShotAndASaveLosesTheBall()
	{
		SimulatorMatchData played = (SimulatorMatchData)setup.simulator.MatchData;
		new PlayLastChanceCommand(setup.simulator, setup.matchData.GetLocalHumanPlayer().ID, (int)SoccerPhaseCategory.Attack, MatchSimulator.StaticConf.ID.Phase.shoot, true).Execute();
		Play();
		Assert.Equal(StaticConf.ActionHandlers.RegularShoot, began);
		Assert.Equal(played.Team1, played.BallPossession);

		events.NotifyEvent(GameEvent.Save);
		Assert.Equal(played.Team2, played.BallPossession);
		Assert.Equal(0, played.TeamGoals[played.Team1]);
	}

	// A tackle the main player is sent to make is played by his team without the ball: its bind
	// starts the tackle QTE, and his tackle wins the ball.
	[Fact]
	public void MainPlayersTackleRunsTheTackleQteAndWinsTheBall()
	{
		SimulatorMatchData played = (SimulatorMatchData)setup.simulator.MatchData;
		new PlayLastChanceCommand(setup.simulator, setup.matchData.GetLocalHumanPlayer().ID, (int)SoccerPhaseCategory.Defense, MatchSimulator.StaticConf.ID.Phase.tackle, true).Execute();
		Play();
		Assert.Equal(StaticConf.ActionHandlers.TackleQTE, began);
		Assert.Equal(played.Team2, played.BallPossession);

		events.NotifyEvent(GameEvent.Tackle);
		Assert.Equal(played.Team1, played.BallPossession);
	}
}
