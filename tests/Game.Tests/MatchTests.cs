using Commentary;
using UnityEngine;
using Xunit;
using OutcomeID = MatchSimulator.StaticConf.ID.Outcome;

public class MatchTests
{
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
