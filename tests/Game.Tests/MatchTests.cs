using System;
using Commentary;
using MatchDataConverter;
using MatchSimulator;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;
using OutcomeID = MatchSimulator.StaticConf.ID.Outcome;

public class MatchTests
{
	// Watches the simulator as the commentary engine does: after each played action it reads the
	// line the shipped commentary holds for the action's phase and outcome, at half and full time
	// the line of the match status.
	class Watcher : IObserver<Simulator>
	{
		public int Lines, Goals, Whistles;
		public void OnNext(Simulator simulator)
		{
			CommentaryUtils commentary = CommentaryUtils.GetInstance();
			int status = simulator.MatchData.Status;
			if (status == StaticConf.MatchStatus.regular_pause || status == StaticConf.MatchStatus.final_time)
				Whistles += commentary.sentences[commentary.MatchStatus[status].GetHashCode()].GetTextByRandom() != string.Empty ? 1 : 0;
			SoccerResponseData response = (SoccerResponseData)simulator.SimulationData.ResponseData;
			if (simulator.DirectorStatus != DirectorInternalStatus.NoWaitingActor || status != StaticConf.MatchStatus.regular_time)
				return;
			SoccerRequestData request = (SoccerRequestData)simulator.SimulationData.RequestData;
			if (commentary.sentences[request.PhaseUid].GetTextByRandom(response.OutcomeId, false, false) != string.Empty)
				Lines++;
			if (response.Goal || response.Assist)
				Goals++;
		}
		public void OnError(Exception error) { }
		public void OnCompleted() { }
	}

	static FootballTeamData Team(int id, string name)
	{
		FootballTeamData team = new FootballTeamData();
		team.ID = id;
		team.Name = name;
		team.FirstLegGoals = -1;
		team.Skill.Attack = team.Skill.Defense = team.Skill.Midfield = 12;
		FootballPlayerData player = new FootballPlayerData();
		player.ID = id * 10;
		player.Type = FootballPlayerType.CPU;
		team.Players.Add(player);
		return team;
	}

	// A regular match as the match start sets it up (SimulatorSetup, the CPU action handler, the
	// match timing plugin, the GameController stepping frame by frame) plays two halves to the
	// final whistle; every action and both whistles have a commentary line and the score counts
	// the goals scored.
	[Fact]
	public void SimulatedMatchPlaysBothHalvesToTheFinalWhistle()
	{
		SimulatorConfiguration.Instance.Load();
		GameSetupData setup = new GameSetupData();
		setup.matchData = new FootballMatchData();
		setup.matchData.Teams = new[] { Team(1, "Home"), Team(2, "Away") };
		setup.matchData.matchType = FootballMatchType.RegularMatch;
		GameSetupComponents scene = new GameSetupComponents();
		scene.actionController = new GameObject("actions").AddComponent<ActionController>();
		scene.gamePluginMatchTiming = new GameObject("timing").AddComponent<GamePluginMatchTiming>();
		Host.Frame();
		scene.actionController.AddAction(StaticConf.ActionHandlers.ActionCPU, ActionCPU.Create());
		SetupComponents.SimulatorSetup.Create().Init(setup, scene);

		Watcher watcher = new Watcher();
		setup.simulator.Subscribe(watcher);
		setup.simulator.Subscribe(scene.gamePluginMatchTiming);
		GameController controller = new GameController();
		controller.RegisterPlugin(scene.gamePluginMatchTiming);
		bool ended = false;
		controller.Start(setup.simulator, () => ended = true);
		for (int frame = 0; frame < 5000 && !ended; frame++)
		{
			controller.Update();
			Host.Frame();
		}

		SimulatorMatchData match = (SimulatorMatchData)setup.simulator.MatchData;
		Assert.True(ended);
		Assert.Equal(StaticConf.MatchStatus.final_time, match.Status);
		Assert.Equal(90f, match.MatchTime);
		Assert.Equal(2, watcher.Whistles);
		Assert.Equal(90, watcher.Lines);
		Assert.Equal(watcher.Goals, match.TeamGoals[1] + match.TeamGoals[2]);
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

	// The commentary of a shot that ends in a goal comes from the shipped data with the scorer's
	// name filled in, and its line flashes; an outcome the phase does not know says nothing.
	[Fact]
	public void GoalCommentaryNamesTheScorerAndFlashes()
	{
		CommentaryUtils utils = CommentaryUtils.GetInstance();
		utils.ParserRep_SetPlayer("Rossi");
		utils.ParserRep_SetPlayerTeam("Home");
		utils.ParserRep_SetOpponentGoalkeeper("Bianchi");

		PhaseToOutcome shoot = utils.sentences["shoot_1".GetHashCode()];
		string line = utils.Pars.Replace(shoot.GetTextByRandom(OutcomeID.goal, false, false));
		Assert.Contains("Rossi", line);
		Assert.DoesNotContain("<", line);
		Assert.Equal(string.Empty, shoot.GetTextByRandom("no_such_outcome".GetHashCode(), false, false));

		CommentaryEngineToStream stream = new CommentaryEngineToStream(line, Color.white);
		stream.SetEventEnum(utils.OutcomeToEnum[OutcomeID.goal]);
		Assert.NotNull(stream.FXParam);
	}
}
