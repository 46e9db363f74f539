using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using FootballManagement;
using GameModes;
using MatchSimulator;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The human's actions: a phase of the main player runs the action its schema bind names, whose programs (the Game
// scene's batches) play, and the game event that ends the action goes back to the simulator as the phase's outcome.
// The Game scene is the player's, loaded by the game mode as the player's boot launches it from the main menu.
public class ActionsTests
{
	GameSetupData setup;
	int began;
	bool ended;

	SimulatorMatchData Played
	{
		get { return (SimulatorMatchData)setup.simulator.MatchData; }
	}

	// Runs the calling test again in a fresh load of the engine, the game, the player and these tests, on a fresh data
	// folder (the test data folder's initializer): the boot meets no other test's statics, as in a process of its own.
	static bool Fresh([CallerMemberName] string test = "")
	{
		if (AssemblyLoadContext.GetLoadContext(typeof(ActionsTests).Assembly) != AssemblyLoadContext.Default)
			return false;
		string saved = Environment.GetEnvironmentVariable("UNITY_STANDIN_DATA");
		BootTests.BootContext context = new BootTests.BootContext();
		try
		{
			Type type = context.LoadFromAssemblyName(new AssemblyName("Game.Tests")).GetType("ActionsTests");
			type.GetMethod(test).Invoke(Activator.CreateInstance(type), null);
		}
		catch (TargetInvocationException e)
		{
			ExceptionDispatchInfo.Capture(e.InnerException).Throw();
		}
		finally
		{
			context.Unload();
			Environment.SetEnvironmentVariable("UNITY_STANDIN_DATA", saved);
		}
		return true;
	}

	// The player's boot to the main menu, the career, then the mode's loading into the Game scene.
	void Launch(GameMode mode, Action career)
	{
		Boot boot = new Boot(line => { });
		boot.Start();
		boot.Run(300);
		career();
		ZenmeLorGameModeLauncher.Instance.BeginMode(mode);
		Assert.True(Host.RunUntil(() => GameObject.Find("GameInitializer") != null, 600), "" + Host.LastException);
		setup = (GameSetupData)typeof(GameInitializer).GetField("setupData", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(GameObject.Find("GameInitializer").GetComponent<GameInitializer>());
		ActionController actions = GameplayComponents.Instance.GetObjectComponent<ActionController>(StaticConf.GameComponentsID.ActionController);
		actions.OnActionBegin += (id, param) => began = id;
		actions.OnActionEnd += (id, param) => ended = true;
	}

	// The next league match of a career with a club, from its start page's Play; the coach gives the main player a
	// last chance in the phase category and phase given, and the action with the handler begins. His team's id.
	int PlayLastChance(SoccerPhaseCategory category, int phase, int handler, Action<ManagementDataManager> setUp = null)
	{
		Launch(GameMode.SingleplayerMatch, () =>
		{
			ManagementDataManager data = ManagementTests.StartCareer();
			MainPlayerGeneration.MainPlayerFirstContract(ManagementTests.ItalianClub(data, "ITA_1"));
			Scheduler.Instance.ScheduleCompetitionsAndMatches();
			ManagementScheduler.HandleDataOnPrePlayMatch();
			setUp?.Invoke(data);
		});
		Assert.True(Host.RunUntil(() => FSM.Instance.CurrentStateHash == "match_start".GetHashCode(), 600), "" + Host.LastException);
		GameObject.Find("UI Root").GetComponentsInChildren<UIMenu.PageMatchStartContent>()[0].SendMessage("OnPlay", (GameObject)null);
		new PlayLastChanceCommand(setup.simulator, setup.matchData.GetLocalHumanPlayer().ID, (int)category, phase, true).Execute();
		Begin(handler);
		return setup.matchData.GetLocalHumanTeam().ID;
	}

	// Frames until the action with the handler begins.
	void Begin(int handler)
	{
		Assert.True(Host.RunUntil(() => began == handler, 1200), "" + Host.LastException);
		ended = false;
	}

	// Frames until the action's last program has played to its end, without a script's exception.
	void End()
	{
		Assert.True(Host.RunUntil(() => ended, 600), "" + Host.LastException);
		Assert.Null(Host.LastException);
	}

	// The tutorial's program starts with a tutorial shot of the main player: its bind starts the tutorial shot action,
	// and the ball in the goal (the scene's position checks, which the shot's setup turns on) ends it with the main
	// player's team's goal.
	[Fact]
	public void TutorialMatchStartsWithTheMainPlayersShotAndItsGoalIsScored()
	{
		if (Fresh())
			return;
		Launch(GameMode.Tutorial, () =>
		{
			ManagementGameInitializer.NewGame(0);
			ScheduledTutorial.Instance.ScheduleTutorial(0);
		});
		Begin(StaticConf.ActionHandlers.TutorialShoot);
		PositionAndVelocityController checks = GameplayComponents.Instance.GetObjectComponent<PositionAndVelocityController>(StaticConf.GameComponentsID.PositionAndVelocityController);
		Assert.True(Host.RunUntil(() => checks.enabled, 300));
		// Behind the north goal's line, 22 m past the ball that the shot's schema places.
		MatchResourcesManager.Instance.GetAllObjectsByTag("Ball")[0].transform.position = new Vector3(53f, 1f, 0f);
		End();
		Assert.Equal(1, Played.TeamGoals[Played.Team1]);
	}

	// The power shot chosen on the selector that the main player's shot shows before the aim (his bar full, his power feat
	// trained): once aimed and struck, its gauge page shows as his foot meets the ball, and the gauge stopped by a tap
	// scales the shot's direction by one plus its fill, before the ball goes.
	[Fact]
	public void PowerShotChosenBeforeTheAimShowsItsGaugeAndScalesTheShot()
	{
		if (Fresh())
			return;
		PlayLastChance(SoccerPhaseCategory.Attack, MatchSimulator.StaticConf.ID.Phase.shoot, StaticConf.ActionHandlers.RegularShoot, data =>
			data.MainPlayer.Data.SkillsTrainLevel[(int)Utils.SkillType.POWER_FEAT] = 5);
		GameplayComponents.Instance.GetObjectComponent<PowerUpBarLogic>(StaticConf.GameComponentsID.PowerUpBarLogic).Value01 = 1f;
		UIMenu.PagePowerUpSelectorContent selector = UIController.Menu.GetMenuContent<UIMenu.PagePowerUpSelectorContent>("PagePowerUpSelectorContent".GetHashCode());
		Assert.True(Host.RunUntil(() => selector.IsActive, 300), "" + Host.LastException);
		selector.SendMessage("OnPowerPress");
		GameObject ball = MatchResourcesManager.Instance.GetAllObjectsByTag("Ball")[0];
		Program.Swipe(Camera.main.WorldToScreenPoint(ball.transform.position), new Vector2(0f, -150f), 10, n => Host.RunUntil(() => false, n));
		Host.RunUntil(() => false, 60);
		Program.Swipe(Camera.main.WorldToScreenPoint(ball.transform.position), Vector2.zero, 1, n => Host.RunUntil(() => false, n));
		UIMenu.PagePowerShootEventContent gauge = UIController.Menu.GetMenuContent<UIMenu.PagePowerShootEventContent>("PagePowerShootEventContent".GetHashCode());
		Assert.True(Host.RunUntil(() => gauge.IsActive, 600), "" + Host.LastException);
		ShootParam shot = Resources.Load<ShootParam>("Scenes/Batches/Params/Shoot");
		Vector3 aimed = shot.out_direction;
		Host.RunUntil(() => false, 20);
		gauge.SendMessage("ButtonGamePressed");
		float fill = ((GameObject)GameplayComponents.Instance.GetComponent(StaticConf.GameComponentsID.GaugePower)).GetComponent<Gauge3D>().Sprite.fillAmount;
		Assert.True(Host.RunUntil(() => !gauge.IsActive, 300), "" + Host.LastException);
		Assert.True(fill > 0f);
		Assert.Equal(aimed * (1f + fill), shot.out_direction);
		Assert.Equal(ShootPowerUp.PowerShoot, shot.powerUpSelected);
		End();
	}

	// The last chance the coach gives the main player is a shot of his: its bind starts the regular shot, and the
	// keeper's save that ends it gives the ball to the other team.
	[Fact]
	public void MainPlayersLastChanceShotRunsTheRegularShotAndASaveLosesTheBall()
	{
		if (Fresh())
			return;
		int his = PlayLastChance(SoccerPhaseCategory.Attack, MatchSimulator.StaticConf.ID.Phase.shoot, StaticConf.ActionHandlers.RegularShoot);
		Assert.Equal(his, Played.BallPossession);

		Host.RunUntil(() => false, 30);
		GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents).NotifyEvent(GameEvent.Save);
		End();
		Assert.NotEqual(his, Played.BallPossession);
		Assert.Equal(0, Played.TeamGoals[his]);
	}

	// The main player's pass is his regular shot on the Pass schema: the teammate's Receive after his kick ends it and
	// keeps the ball for his team, and counts as one pass however many actions of his follow.
	[Fact]
	public void MainPlayersPassReceivedKeepsTheBallAndCountsOnce()
	{
		if (Fresh())
			return;
		int his = PlayLastChance(SoccerPhaseCategory.Attack, MatchSimulator.StaticConf.ID.Phase.pass, StaticConf.ActionHandlers.RegularShoot);
		FootballGameEvents events = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
		Assert.True(Host.RunUntil(() => GameplayComponents.Instance.GetObjectComponent<InputDirectionViewer>(StaticConf.GameComponentsID.InputDirection).enabled, 600));
		events.NotifyEventAsHuman(GameEvent.Kick);
		events.NotifyEventAsCPU(GameEvent.Receive);
		End();
		Assert.Equal(his, Played.BallPossession);
		began = 0;
		new PlayLastChanceCommand(setup.simulator, setup.matchData.GetLocalHumanPlayer().ID, (int)SoccerPhaseCategory.Attack, MatchSimulator.StaticConf.ID.Phase.shoot, true).Execute();
		Begin(StaticConf.ActionHandlers.RegularShoot);
		Host.RunUntil(() => false, 30);
		events.NotifyEvent(GameEvent.Save);
		End();
		Assert.Equal(1, setup.matchData.GetLocalHumanPlayer().Performance.successfulPass);
	}

	// The main player's received pass is told on the message page (its event and distance), and the action ends once the
	// message has ended and released its lock on the game's components.
	[Fact]
	public void MainPlayersReceivedPassIsToldAndItsMessageEndsBeforeTheAction()
	{
		if (Fresh())
			return;
		PlayLastChance(SoccerPhaseCategory.Attack, MatchSimulator.StaticConf.ID.Phase.pass, StaticConf.ActionHandlers.RegularShoot);
		FootballGameEvents events = GameplayComponents.Instance.GetObjectComponent<FootballGameEvents>(StaticConf.GameComponentsID.FootballGameEvents);
		Assert.True(Host.RunUntil(() => GameplayComponents.Instance.GetObjectComponent<InputDirectionViewer>(StaticConf.GameComponentsID.InputDirection).enabled, 600));
		events.NotifyEventAsHuman(GameEvent.Kick);
		events.NotifyEventAsCPU(GameEvent.Receive);
		Assert.True(Host.RunUntil(() => LockComponents.Instance.IsAlreadyLockedBy(MessagesDisplayer.MESSAGE_DISPLAYER_ID), 30));
		UIMenu.InGameMessageContent page = UIController.Menu.GetMenuContent<UIMenu.InGameMessageContent>("InGameMessageContent".GetHashCode());
		Transform message = page.IngameMessageManager.transform.Find("message0");
		Assert.True(page.IsActive);
		Assert.Equal("RECEIVE", message.Find("labelInfo").GetComponent<UILabel>().text);
		Assert.Matches(@"^\d+(\.\d)?m$", message.Find("labelValue").GetComponent<UILabel>().text);
		End();
		Assert.False(LockComponents.Instance.IsAlreadyLockedBy(MessagesDisplayer.MESSAGE_DISPLAYER_ID));
	}

	// An intercept the main player lets run out (no tap) ends with its schema's two opponents put away, so that none
	// of them is on the pitch to meet the ball of his next action.
	[Fact]
	public void MainPlayersInterceptLeavesNoOpponentOnThePitch()
	{
		if (Fresh())
			return;
		PlayLastChance(SoccerPhaseCategory.Defense, MatchSimulator.StaticConf.ID.Phase.intercept, StaticConf.ActionHandlers.InterceptQTE);
		Assert.True(Host.RunUntil(() => MatchResourcesManager.Instance.GetActiveObjectsByTag("Opponent").Count == 2, 300));
		Assert.True(Host.RunUntil(() => ended, 3000), "" + Host.LastException);
		Assert.Empty(MatchResourcesManager.Instance.GetActiveObjectsByTag("Opponent"));
	}

	// A tackle the main player is sent to make is played by his team without the ball: its bind starts the tackle
	// QTE, and his tackle (a tap on the QTE's ball once it is seen) wins the ball.
	[Fact]
	public void MainPlayersTackleRunsTheTackleQteAndWinsTheBall()
	{
		if (Fresh())
			return;
		int his = PlayLastChance(SoccerPhaseCategory.Defense, MatchSimulator.StaticConf.ID.Phase.tackle, StaticConf.ActionHandlers.TackleQTE);
		Assert.NotEqual(his, Played.BallPossession);

		TackleQTETouch qte = null;
		Assert.True(Host.RunUntil(() => (qte = GameObject.Find("tackleQTETouchDetector")?.GetComponent<TackleQTETouch>()) != null && qte.enabled && qte.targetToCheck.renderer.isVisible, 300));
		Host.Touches.Add(new Touch { position = Camera.main.WorldToScreenPoint(qte.targetToCheck.transform.position), phase = TouchPhase.Began });
		Host.MouseButtonsHeld.Add(0);
		Host.Frame();
		Host.Touches.Clear();
		Host.MouseButtonsHeld.Clear();
		End();
		Assert.Equal(his, Played.BallPossession);
	}
}
