using System;
using System.Collections.Generic;
using System.Reflection;
using FootballManagement;
using SetupComponents;
using Commentary;
using MatchDataConverter;
using MatchSimulator;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class MatchTests
{
	// Reads the commentary engine's lines as the commentary stream on the screen does.
	class Stream : IObserver<CommentaryEngineToStream>
	{
		public List<string> Lines = new List<string>();
		public void OnNext(CommentaryEngineToStream line) { Lines.Add(line.LabelText); }
		public void OnError(Exception error) { }
		public void OnCompleted() { }
	}

	// A career's match as the game plays it: new game, the first league match made ready, the match
	// scene's setup steps (match data of the single player mode, simulator, players in match,
	// commentary engine, CPU actions, end watchers) and the game controller stepping frame by frame.
	// The commentary engine says every action and both whistles, and at the final whistle the score
	// goes through EndOfMatch into the league's results.
	[Fact]
	public void CareerMatchIsCommentedToTheEndAndItsScoreReachesTheLeague()
	{
		ManagementGameInitializer.NewGame(0);
		ManagementDataManager data = ManagementDataManager.GetInstance();
		data.MainPlayer.Data.CompleteMainPlayerCreation(new MainPlayerCreationData { name = "Mario", surname = "Rossi", shirtNum = 9, countryId = "ITA".GetHashCode(),
			skinColor = "Skin_01", eyesType = "Eye_01", jawType = "Jaw_01", noseType = "Nose_01", hairStyle = "Hair_01", height = 180, muscles = "Zero_ID" });
		data.MainPlayer.InitReferences();
		MainPlayerGeneration.MainPlayerFirstContract(data.GetTeamById(new TeamId("ITA_1".GetHashCode(), "ITA".GetHashCode()), TeamNotFoundReaction.LoadTeamsAsset));
		Scheduler.Instance.ScheduleCompetitionsAndMatches();
		ManagementScheduler.HandleDataOnPrePlayMatch();
		Match match = MatchPlayer.GetInstance().ActiveMatchInPlay.match;

		// The footballers, as the boot loads them.
		Host.AssetProvider = Prefabs.Provide;
		Schema.TagBag tags = new GameObject("TagBag").AddComponent<Schema.TagBag>();
		tags.Load();
		// Pools that the field test filled under the same tags are emptied first.
		MatchResourcesManager.Instance.FlushGroup("field");
		MatchResourcesManager.Instance.SetTagBag(tags);
		MatchResourcesManager.Instance.LoadAll();
		// The player's Game scene (Boot's table) as a new scene finds the registry (the last scene's configurator emptied it
		// when it went): its configurator and the objects that the steps use wake, the others on the mode's loading (not run).
		GameplayComponents.Instance.RemoveAll();
		List<GameObject> roots = new Boot(line => { }).BuildRoots("Game");
		foreach (GameObject root in roots)
			root.SetActive(Array.IndexOf(new[] { "GameComponentsConfigurator", "ActionMonitor", "ActionController", "MatchTiming", "EndMatchWatcher" }, root.name) >= 0);
		GameSetupComponents scene = roots.Find(root => root.name == "GameInitializer").GetComponent<GameInitializer>().setupComponents;
		// The match data as MatchDataSetup has the single player match mode make it.
		GameSetupData setup = new GameSetupData();
		setup.matchData = DbToSimConverter.ConvertManagementData(MatchPlayer.GetInstance().ActiveMatchInPlay);
		GameplayComponents.Instance.AddComponent(StaticConf.GameComponentsID.MatchData, setup.matchData);
		GameSetup steps = new GameSetup(setup, scene);
		foreach (int step in new[] { SimulatorSetup.ID, PlayersInMatchSetup.ID, ActionControllerSetup.ID })
			steps.RegisterSetupComponent(Factories.SetupSequence.GetFactory().New(step));
		SimulatorConfiguration.Instance.Load();
		steps.InitAll();
		// The coach's command sends the main player to the bench: the CPU plays the whole match.
		new DeactivatePlayerCommand(setup.simulator, new GameLogic.InGameEnergy(), setup.matchData.GetLocalHumanPlayer().ID).Execute();
		// The commentary engine as CommentaryEngineSetup makes it, the stream read here.
		setup.commEngine = new CommentaryEngine();
		setup.commEngine.Init();
		Stream stream = new Stream();
		setup.commEngine.Subscribe(stream);
		new ManagementEndMatchWatcher(scene.endMatchWatcher);
		Host.Frame();

		setup.simulator.Subscribe(scene.gamePluginMatchTiming);
		setup.simulator.Subscribe(setup.commEngine);
		setup.simulator.Subscribe(scene.endMatchWatcher);
		setup.simulator.Subscribe(setup.playersInMatch);
		GameController controller = new GameController();
		controller.RegisterPlugin(scene.gamePluginMatchTiming);
		controller.RegisterPlugin(setup.commEngine);
		bool ended = false;
		controller.Start(setup.simulator, () => ended = true);
		for (int frame = 0; frame < 20000 && !ended; frame++)
		{
			controller.Update();
			Host.Frame();
		}
		// Nothing of the match is left to other tests: the footballers, the scene, the career's saves.
		MatchResourcesManager.Instance.FlushGroup("");
		Host.Reset();
		Host.AssetProvider = null;
		ManagementGameInitializer.DeleteAllSaves(0);

		SimulatorMatchData played = (SimulatorMatchData)setup.simulator.MatchData;
		Assert.True(ended);
		Assert.Equal(StaticConf.MatchStatus.final_time, played.Status);
		// A line a minute (an injury of a CPU player goes unsaid), the names filled in, both whistles.
		Assert.InRange(stream.Lines.Count, 85, 92);
		Assert.DoesNotContain(stream.Lines, line => line.Contains("<") || line == string.Empty);
		Assert.Single(stream.Lines, line => line.StartsWith("Half time"));
		Assert.Equal("Full time!", stream.Lines[stream.Lines.Count - 1]);
		MatchData result = match.competition.GetPhase(1).groups[0].matches.Find(m => m.homeTeamId == match.matchData.homeTeamId && m.awayTeamId == match.matchData.awayTeamId);
		Assert.False(result.open);
		Assert.Equal(played.TeamGoals[played.Team1], result.goalsHomeTeam);
		Assert.Equal(played.TeamGoals[played.Team2], result.goalsAwayTeam);
	}

	// A bind's events that set the action's timeout (to 2.5 s) or multiply it (with no multiplier given, so by 1), read
	// on a device whose locale writes decimals with a comma and groups digits with a period.
	[Fact]
	public void SchemaBindTimeoutsReadTheSameUnderACommaLocale()
	{
		string resources = Host.ResourcesPath;
		string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
		System.IO.Directory.CreateDirectory(folder);
		System.IO.File.Copy(System.IO.Path.Combine(resources, "MatchSimulator", "schema_groups.json"), System.IO.Path.Combine(folder, "groups.json"));
		System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "binds.json"), "{ \"schema_binds\": [ { \"id\": \"shoot\", \"action\": \"RegularShoot\", \"schema\": \"Shoot\", \"type\": \"Shoot\", \"events\": [ "
			+ "{ \"id\": \"Block\", \"timeout_set\": true, \"timeout_set_val\": 2.5 }, { \"id\": \"Save\", \"timeout_mul\": true } ] } ] }");
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		var comma = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		comma.NumberFormat.NumberGroupSeparator = ".";
		System.Globalization.CultureInfo.CurrentCulture = comma;
		Host.ResourcesPath = folder;
		try
		{
			SchemaBind.SchemaBindInfo shoot = new SchemaBind("binds", "groups").GetSchemaBindInfo("shoot".GetHashCode());
			float set = 0f, mul = 0f;
			Assert.True(shoot.GetTimeoutSetValue(GameEvent.Block, ref set));
			Assert.True(shoot.GetTimeoutMulValue(GameEvent.Save, ref mul));
			Assert.Equal(2.5f, set);
			Assert.Equal(1f, mul);
		}
		finally
		{
			Host.ResourcesPath = resources;
			System.Globalization.CultureInfo.CurrentCulture = culture;
			System.IO.Directory.Delete(folder, true);
		}
	}

	// Schema binds unloaded and then collected: the finalizer finds the lists already released and throws nothing.
	[Fact]
	public void SchemaBindUnloadedThenFinalizedThrowsNothing()
	{
		SchemaBind bind = new SchemaBind("MatchSimulator/schema_binds", "MatchSimulator/schema_groups");
		bind.Unload();
		typeof(SchemaBind).GetMethod("Finalize", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(bind, null);
		Assert.False(bind.IsInitialized());
	}

	// The time director: half time at the pause threshold and back, the final whistle at the end
	// threshold, extra time instead when a cup match is drawn.
	[Fact]
	public void TimeDirectorCallsHalfTimeFullTimeAndExtraTimeOnADraw()
	{
		SoccerTimeDirector director = new SoccerTimeDirector(45f, 90f, 105f, 120f);
		SimulatorMatchData match = new SimulatorMatchData(1, new SimulatorTeamData(), 2, new SimulatorTeamData());
		int Next(bool overtime) { return director.GetNextMatchStatus(match, overtime, false, -1, -1, 0, 0); }

		match.MatchTime = 45f;
		Assert.Equal(StaticConf.MatchStatus.regular_pause, Next(false));
		match.Status = StaticConf.MatchStatus.regular_pause;
		Assert.Equal(StaticConf.MatchStatus.regular_time, Next(false));
		match.Status = StaticConf.MatchStatus.regular_time;
		match.MatchTime = 90f;
		Assert.Equal(StaticConf.MatchStatus.warm_up_regular_extra_time, Next(true));
		match.TeamGoals[2]++;
		Assert.Equal(StaticConf.MatchStatus.final_time, Next(true));
		Assert.True(director.IsChangeFieldRequired(StaticConf.MatchStatus.regular_time, StaticConf.MatchStatus.regular_pause));
	}

	// A skip cuts the main player's rating by the part of the first half still to play at the minute he skips (up to
	// 80%), so a skip at kickoff (minute 0) cuts the most, and a match that he does not skip (skipTime -1) keeps it.
	[Fact]
	public void SkippingAtKickoffCutsTheRatingTheMost()
	{
		FootballPlayerMatchPerformance performance = new FootballPlayerMatchPerformance();
		Assert.Equal(5f, Utils.Game.GetMatchScore(performance));
		performance.skipTime = 9f;
		Assert.Equal(1.8f, Utils.Game.GetMatchScore(performance), 3);
		performance.skipTime = 0f;
		Assert.Equal(1f, Utils.Game.GetMatchScore(performance), 3);
	}

	// The field AI's run to the ball: nothing before the move delay, then the player speeds up
	// along the acceleration curve (here 0 to full speed in 1 s) and runs on at full speed.
	[Fact]
	public void FieldPlayerRunAcceleratesAfterItsDelay()
	{
		SteeringBehaviors steering = new GameObject("player").AddComponent<SteeringBehaviors>();
		steering.Delay = 0.5f;
		steering.AccelerationCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
		steering.CalculateSpaceDisplace();

		float maxSpeed = AI.PlayerStatistics.conf.MaxSpeed;
		Assert.Equal(0f, steering.GetIntegratedSpeed(0.5f));
		Assert.InRange(steering.GetIntegratedSpeed(1.5f), 0.45f * maxSpeed, 0.55f * maxSpeed);
		Assert.InRange(steering.GetIntegratedSpeed(2.5f) - steering.GetIntegratedSpeed(1.5f), 0.97f * maxSpeed, 1.03f * maxSpeed);
	}

	// The dribbling shot's aim outside a match: rank 0 of the goal error table, whose first entry is 0,
	// plus the player's level over the divider (100 / 1 * 2 with the defaults), so the level widens
	// the goal error as it speeds the arrow.
	[Fact]
	public void DribblingShotGoalErrorCountsThePlayersLevel()
	{
		TrainingTests.MainPlayer();
		GameLogic.GameInfo.SetMainPlayer();
		object[] results = new object[2];
		typeof(DribblingShootDirection).GetMethod("CalculateTackleDifficulty", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(DribblingShootDirection.Create(), results);

		Assert.Equal(GameLogic.GameInfo.PlayerLevel / 200f, (float)results[1], 5);
	}
}
